/*
 * Drives the in-game popups: revive offer, pause, game over, level complete and endless result.
 * Each entry point first calls ResetPopup to turn every panel off and then turns one on, so only
 * one panel shows at a time. ShowRevive starts a countdown coroutine, and if the player does not
 * revive before it ends, the countdown falls through to SetGameover. Every revive button goes
 * through SetContinue, which stops that countdown, revives the player and resumes play. The soul
 * price of a revive is Fibonacci(CountReviveBySoul), a static counter that goes up with each soul
 * revive and is reset on level complete or when returning to the menu.
 */
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GamePopup : PageBase
{
    public int CountGameover;
    /// <summary>
    /// Counts level completes that skipped the ad path in SetGameComlete, and is set back to 0
    /// inside the ad callback.
    /// </summary>
    public int CountWin;
    /// <summary>
    /// Counts revive offers that skipped the ad path in ShowRevive, and is set back to 0 inside the
    /// ad callback.
    /// </summary>
    public int ReviveCount;

    public GameObject GameFinish;
    public GameObject PopupGameover;
    public GameObject PopupGameComplete;
    public GameObject PopupPause;
    public GameObject PopupEndlessResult;
    public GameObject PopupRevive;
    [SerializeField] private Text _txtSoul;
    [SerializeField] private Text _txtLevelPause;
    [SerializeField] private Text _txtLevelWin;
    [SerializeField] private Text _txtScore;
    [SerializeField] private Text _txtMaxCombo;
    [SerializeField] private Text _txtDoubleSoul;
    [SerializeField] private Text _txtReviveCountDown;
    [SerializeField] private Text _txtReviveCoin;
    [SerializeField] private Button _btnX2Souls;
    [SerializeField] private Button _btnReviveVideo;
    /// <summary>
    /// ShowRevive enables the video button only while this is true and a video is available. A
    /// video revive sets it to false, so a second video revive is blocked until a soul revive, a
    /// game over or a level complete sets it again.
    /// </summary>
    bool _canUseVideoRevive = false;

    /// <summary>
    /// Static, so the revive price keeps rising across every revive in a level, whichever instance
    /// handles it.
    /// </summary>
    public static int CountReviveBySoul = 0;
    public int NumSoulToRevive;

    [Header("Animation Reference")]
    [SerializeField] private RectTransform _topRect;
    [SerializeField] private RectTransform _bottomRect;

    private Coroutine _coroutineReviveCountDown;

    /// <summary>
    /// Set when the player leaves the revive offer to the not-enough-souls popup, so that OnEnable
    /// restarts the countdown when this object becomes active again.
    /// </summary>
    public bool _isBack;

    private void OnEnable()
    {
        // Clears the flag before restarting, so a later enable does not start a second countdown.
        if (_isBack)
        {
            _isBack = false;
            _coroutineReviveCountDown = StartCoroutine(ReviveCountDown());
        }
    }

    /// <summary>
    /// Besides activating the page, this hides the control page and shows a banner.
    /// </summary>
    public override void Show()
    {
        base.Show();
        PageManager.Instance.ControlPage.Hide();
        API.ShowBanner();
    }
    /// <summary>
    /// The price is read before the panel opens. For example, CountReviveBySoul 0 gives 50, 2 gives
    /// 150 and 3 gives 250.
    /// </summary>
    public void ShowRevive()
    {
        _btnReviveVideo.interactable = _canUseVideoRevive && API.CheckHasVideo();

        NumSoulToRevive = Fibonacci(CountReviveBySoul);
        _txtReviveCoin.text = NumSoulToRevive.ToString();

        if (ReviveCount >= 2 && CheckLevelCondition())
        {
            // In this branch the popup opens only in the full-screen ad callback, so nothing shows
            // until the ad finishes.
            API.ShowFull(() =>
            {
                ReviveCount = 0;
                Show();
                ResetPopup();
                PopupRevive.SetActive(true);
                _coroutineReviveCountDown = StartCoroutine(ReviveCountDown());
            });
        }
        else
        {
            ReviveCount++;
            Show();
            ResetPopup();
            PopupRevive.SetActive(true);
            _coroutineReviveCountDown = StartCoroutine(ReviveCountDown());
        }
    }

    /// <summary>
    /// Shows 5 down to 0 at one-second steps, six seconds in all, then hides the revive panel and
    /// shows game over. WaitForSeconds uses scaled time, so the count stalls while Time.timeScale
    /// is 0.
    /// </summary>
    IEnumerator ReviveCountDown()
    {
        WaitForSeconds delay = new WaitForSeconds(1f);
        for (int i = 5; i >= 0; i--)
        {
            _txtReviveCountDown.text = i.ToString();
            yield return delay;
        }
        _txtReviveCountDown.text = string.Empty;
        PopupRevive.SetActive(false);
        SetGameover();
    }

    /// <summary>
    /// The handle may point at a coroutine that has already finished; stopping it before a revive
    /// keeps it from calling SetGameover after play resumes.
    /// </summary>
    private void StopReviveCountDown()
    {
        if (_coroutineReviveCountDown != null)
        {
            StopCoroutine(_coroutineReviveCountDown);
        }
    }

    /// <summary>
    /// Re-enables video revive and the double-souls button, and resets the soul revive price back
    /// to 50 for the next level.
    /// </summary>
    public void SetGameComlete()
    {
        _canUseVideoRevive = true;
        _btnX2Souls.interactable = true;
        CountReviveBySoul = 0;

        if (CountWin >= 2 && CheckLevelCondition())
        {
            API.ShowFull(() =>
            {
                CountWin = 0;
                ResetPopup();
                GameFinish.SetActive(true);
                PopupGameComplete.SetActive(true);
                ShowResult();
            });
        }
        else
        {
            CountWin++;
            ResetPopup();
            GameFinish.SetActive(true);
            PopupGameComplete.SetActive(true);
            ShowResult();
        }
        // Levels are logged 1-based, for example Zone 2 with Level 0 logs "level2_1".
        FirebaseAnalytics.LogEvent("level_complete", "level" + GameController.Zone + "_" + (GameController.Level + 1), 1);
    }

    public void SetGamePause()
    {
        // Freezes scaled time; ButtonContinueClick, ButtonReplayClick, ButtonNextClick and
        // ButtonMenuClick set it back to 1.
        Time.timeScale = 0f;
        ResetPopup();
        PopupPause.SetActive(true);
        Show();
        _txtLevelPause.text = string.Format("Level {0} - {1}", GameController.Zone, GameController.Level + 1);
    }

    /// <summary>
    /// Returns false, so every branch guarded by it takes the path without a full-screen ad.
    /// </summary>
    bool CheckLevelCondition()
    {
        return false;
    }

    public void SetGameover()
    {
        _canUseVideoRevive = true;
        ResetPopup();
        GameFinish.SetActive(true);
        PopupGameover.SetActive(true);
        ShowResult();
    }

    /// <summary>
    /// The field only carries the MethodButton attribute that names TestFibonasi.
    /// </summary>
    [MethodButton("TestFibonasi")]
    public int CallTestFibonasi;
    public void TestFibonasi()
    {
        for (int i = 0; i < 30; i++)
        {
            Debug.Log(Fibonacci(i));
        }
    }
    /// <summary>
    /// A Fibonacci sequence seeded with 50 and 100 that gives the soul price of each revive: 50,
    /// 100, 150, 250, 400 and so on.
    /// </summary>
    int Fibonacci(int n)
    {
        if (n == 0)
            return 50;
        if (n == 1)
            return 100;
        return Fibonacci(n - 1) + Fibonacci(n - 2);
    }

    /// <summary>
    /// Also turns off the GameFinish container, so game over and complete must turn it back on
    /// themselves.
    /// </summary>
    public void ResetPopup()
    {
        GameFinish.SetActive(false);
        PopupEndlessResult.SetActive(false);
        PopupGameover.SetActive(false);
        PopupGameComplete.SetActive(false);
        PopupPause.SetActive(false);
        PopupRevive.SetActive(false);
    }

    public void SetPopupEndLessResult()
    {
        ResetPopup();
        PopupEndlessResult.SetActive(true);
        // The soul text on the endless result shows the current revive price.
        NumSoulToRevive = Fibonacci(CountReviveBySoul);
        _txtSoul.text = NumSoulToRevive.ToString();
    }

    public void ButtonMenuClick()
    {
        // Leaving a level resets the revive price and unfreezes time. The page swap runs only in
        // the callback passed to BlackLoading.Loading.
        CountReviveBySoul = 0;
        Time.timeScale = 1f;
        SoundController.Instance.SoundButtonClick();
        SoundController.PlayBackgroundSound(SoundController.Instance.Menu, true);
        BlackLoading.Instance.Loading(() =>
        {
            GameController.Instance.StopGame();
            PageManager.Instance.GamePage.Hide();
            PageManager.Instance.ZonePage.Show();
            Hide();
            API.HideBanner();
        });


    }

    public void ButtonReplayClick()
    {
        Hide();
        SoundController.Instance.SoundButtonClick();
        Time.timeScale = 1f;
        // The current game is stopped before the same level is started again.
        GameController.Instance.StopGame();
        GameController.Instance.StartGame(false);
        FirebaseAnalytics.LogEvent("level", "level_replay", "level" + GameController.Zone + "_" + (GameController.Level + 1));
    }

    /// <summary>
    /// Resumes after a pause or a revive: sound, time scale, the control page and the IsPlaying
    /// flag.
    /// </summary>
    public void ButtonContinueClick()
    {
        SoundController.Instance.RunSound();
        Time.timeScale = 1f;
        Hide();
        PageManager.Instance.ControlPage.Show();
        GameController.IsPlaying = true;
    }

    public void ButtonNextClick()
    {
        // Each zone has levels 0 to 9. After level 9 play moves to level 0 of the next zone, or
        // returns to the menu once Zone reaches GameData.NumZone. For example, Zone 1 Level 9 with
        // NumZone 3 becomes Zone 2 Level 0.
        if (GameController.Level >= 9)
        {
            if (GameController.Zone >= GameData.NumZone)
            {
                ButtonMenuClick();
                return;
            }
            else
            {
                GameController.Zone++;
                GameController.Level = 0;
            }
        }
        else
        {
            GameController.Level++;
        }
        SoundController.Instance.SoundButtonClick();
        Time.timeScale = 1f;
        GameController.Instance.StopGame();
        GameController.Instance.StartGame(false);
        Hide();
    }

    public void ButtonUpgradeClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
        GameController.Instance.StopGame();
        PageManager.Instance.GamePage.Hide();
        PageManager.Instance.ZonePage.Hide();
        PageManager.Instance.UpGradePage.OpenPage(PageManager.Instance.ZonePage);
    }

    public void ButtonWatchVideoClick()
    {
        SoundController.Instance.SoundButtonClick();
        SetContinue();
    }

    public void ButtonContinueWithRewardVideo()
    {
        // Calls a static Java method through AndroidJavaClass, so this works only on Android. The
        // _isBack set below is cleared again by SetContinue.
        AndroidJavaClass jc = new AndroidJavaClass("com.brametro.musicgame.ShadowSti");
        jc.CallStatic("onShowVideo");
        SoundController.Instance.SoundButtonClick();
        _isBack = true;
        _canUseVideoRevive = false;
        SetContinue();
    }

    public void ButtonContinueWithSoul()
    {
        SoundController.Instance.SoundButtonClick();
        // A successful revive deducts the current price and raises the counter, so the next revive
        // costs more. If the player lacks souls, _isBack makes the countdown restart when this
        // popup is enabled again.
        if (GameData.NumSoul >= NumSoulToRevive)
        {
            GameData.AddNumSouls(-NumSoulToRevive);
            CountReviveBySoul++;
            SetContinue();
            FirebaseAnalytics.LogEvent("user_revive", "revive", "soul");
            _canUseVideoRevive = true;
        }
        else
        {
            _isBack = true;
            PageManager.Instance.NotEnoughCoin.OpenPopup(this);
        }
    }

    public void OnButtonX2CoinClick()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.brametro.musicgame.ShadowSti");
        jc.CallStatic("onShowVideo");
        // Grants a flat 20 souls, and disables the button until the next SetGameComlete.
        GameData.AddNumSouls(20);
        _btnX2Souls.interactable = false;
    }

    public void SetContinue()
    {
        // The countdown is stopped before the revive, so it cannot end the game after play
        // resumes.
        _isBack = false;
        StopReviveCountDown();
        PlayerController.Instance.Revive();
        ButtonContinueClick();
        GameController.IsPlaying = true;
    }
}
