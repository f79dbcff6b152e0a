/*
 * Main menu page. On Start it plays entrance tweens. The start button goes to the zone page or the
 * first intro, depending on GameData.FinishTutorial, and another button opens settings.
 */
using DG.Tweening;
using UnityEngine;

public class MainMenuPage : PageBase
{
    [SerializeField] private RectTransform _title;
    [SerializeField] private RectTransform _txtTabToStart;
    [SerializeField] private RectTransform _tabToStartButton;
    [SerializeField] private RectTransform _btnSetting;

    private void Start()
    {
        ShowAnimation();
    }

    private void ShowAnimation()
    {
        // Each element is set to its start state before tweening. The title slides from y 200 to
        // -109, and the rest follow in 0.3-second tweens delayed 0.2, 0.3 and 0.5 seconds.
        _title.anchoredPosition = new Vector2(0, 200f);
        _title.DOAnchorPosY(-109, 0.3f);

        _txtTabToStart.localScale = Vector3.zero;
        _txtTabToStart.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.3f);

        _tabToStartButton.anchoredPosition = new Vector2(0, -200);
        _tabToStartButton.DOAnchorPosY(162f, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f);

        _btnSetting.localScale = Vector3.zero;
        _btnSetting.DOScale(1, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
    }

    public void OnButtonStartClick()
    {
        // The page switch runs inside the loading callback, and the banner is hidden first. An
        // unfinished tutorial sends the player to Intro1 instead of the zone page.
        BlackLoading.Instance.Loading(() =>
        {
            API.HideBanner();
            if (GameData.FinishTutorial)
            {
                Hide();
                PageManager.Instance.ZonePage.Show();
                SoundController.Instance.SoundButtonClick();
            }
            else
            {
                Hide();
                PageManager.Instance.Intro1.gameObject.SetActive(true);
                SoundController.Instance.SoundButtonClick();
            }
        });
    }

    public void OnButtonStart2Click()
    {
        OnButtonStartClick();
    }

    public void OnButtonCreditClick()
    {
        SoundController.Instance.SoundButtonClick();
        // Settings open in the loading callback and receive this page as their argument.
        BlackLoading.Instance.Loading(() =>
        {
            PageManager.Instance.SettingPage.OpenSetting(this);
        });
    }

    public void OnButtonRateClick()
    {
        // Opens the store listing built from this app's identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
}
