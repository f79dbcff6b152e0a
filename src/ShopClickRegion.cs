/*
 * Plays the parent's shop animations as colliders enter and leave this trigger, and opens the
 * in-game shop page on click while at least one collider is inside.
 */
using UnityEngine;

public class ShopClickRegion : MonoBehaviour {

    private Animator _ani;
    private bool isActive = false;
    /// <summary>
    /// A count of colliders inside, so the shop switches off only when the last one leaves: two
    /// enter and one leaves keeps it active. Any collider counts, because there is no tag check.
    /// </summary>
    private int _inside;
    void Awake()
    {
        _ani = transform.parent.GetComponent<Animator>();
    }
    void OnEnable()
    {
        _ani.Play("NormalShop");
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
        _ani.Play("ActiveShop");
        isActive = true;
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (--_inside > 0)
        {
            return;
        }
        _ani.Play("DeactiveShop");
        isActive = false;
    }
}
