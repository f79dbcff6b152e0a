/*
 * While shown, the in-game shop page hides the control page and the soul background and shows the
 * coin counter; Hide restores them.
 */
using Data.PlayerPref;
using UnityEngine;

public class ShopInGamePage : PageBase
{
    public override void Show()
    {
        base.Show();
        PageManager.Instance.ControlPage.Hide();
        PageManager.Instance.NumberCoinObj.SetActive(true);
        PageManager.Instance.GamePage.SoulBg.SetActive(false);
    }

    public override void Hide()
    {
        // Hide undoes Show in reverse order, so the coin counter is hidden before the base hide
        // runs.
        PageManager.Instance.NumberCoinObj.SetActive(false);
        base.Hide();
        PageManager.Instance.ControlPage.Show();
        PageManager.Instance.GamePage.SoulBg.SetActive(true);
    }
    

    #region Event

    public void OnButtonBackClick()
    {
        SoundController.Instance.SoundButtonClick();
        // Going through Hide, not base.Hide, brings back the controls and background.
        Hide();
    }

    public void OnButtonHp1Click()
    {
        
    }

    public void OnButtonHp2Click()
    {
        
    }

    #endregion

    
}
