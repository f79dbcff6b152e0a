/*
 * Base for pages: Show and Hide toggle the GameObject's active state, and subclasses add
 * behaviour.
 */
using UnityEngine;

public class PageBase : MonoBehaviour
{
    [SerializeField] private bool _showWithAni;

    public virtual void Awake()
    {
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
