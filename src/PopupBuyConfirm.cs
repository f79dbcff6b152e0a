/*
 * Keeps the purchase action passed to OpenPopup, runs it only on Yes, and destroys the popup after
 * either button.
 */
using System;
using UnityEngine;

public class PopupBuyConfirm : MonoBehaviour
{
    private Action _callBack;
    
    public void OpenPopup(Action callback)
    {
        _callBack = callback;
    }
    
    public void OnButtonNoClick()
    {
        SoundController.Instance.RunSound();
        Destroy(gameObject);
    }
    
    public void OnButtonYesClick()
    {
        // OpenPopup must be called first, since the stored action is invoked with no null check.
        _callBack();
        SoundController.Instance.RunSound();
        Destroy(gameObject);
    }
}
