/*
 * Base shop panel that shows or hides itself by toggling its game object; subclasses may override
 * these methods.
 */
using System.Collections.Generic;
using Data.PlayerPref;
using DG.Tweening;
using UnityEngine;

public class ShopGroup : MonoBehaviour
{
    public virtual void OnEnable()
    {
        // Resetting the scale to zero makes every enable, including one from Shop, replay the
        // 0.3-second grow-in tween.
        transform.localScale = Vector3.zero;
        transform.DOScale(1, 0.3f);
    }
    
    public virtual void Shop()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    

    public void ShowItemWithAnimation(List<Transform> lst)
    {
    }
}
