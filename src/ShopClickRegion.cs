using UnityEngine;

/// <summary>
/// The shop opens on click only while some collider is inside this trigger; any collider counts,
/// with no tag check.
/// </summary>
public class ShopClickRegion : MonoBehaviour {

    private Animator _item;
    private bool isActive = false;
    private int _inside;
    void Awake()
    {
        // The Animator is on the parent object, so this must be a child of it.
        _item = transform.parent.GetComponent<Animator>();
    }
    void OnEnable()
    {
        _item.Play("NormalShop");
        isActive = false;
        _inside = 0;
    }

    void OnMouseDown()
    {
        if(isActive)
        {
            PageManager.Instance.ShopInGamePage.Show();
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        _inside++;
        _item.Play("ActiveShop");
        isActive = true;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (--_inside > 0)
        {
            return;
        }
        _item.Play("DeactiveShop");
        isActive = false;
    }
}
