using System;
using UnityEngine;

public class PageManager : MonoBehaviour
{
    public static PageManager Instance;
    public PageBase StartPage, ControlPage;
    public GamePage GamePage;
    public GamePopup GamePopup;
    public ZonePage ZonePage;
    public LoadingPage LoadingPage;
    public UpGradePage UpGradePage;
    public SettingPage SettingPage;
    public NotEnoughCoinPopup NotEnoughCoin;
    public ShopInGamePage ShopInGamePage;
    public Intro1 Intro1, Intro3, Intro4;
    public GameObject EndLessPrefab;
    public GameObject NumberCoinObj;

    void Awake()
    {
        Instance = this;
    }

    public void StartGame()
    {
        throw new System.NotImplementedException();
    }

    public void StopGame()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Plays the boss-death overlay, then onDone.
    /// </summary>
    public void ShowBossDieEffect(Action onDone)
    {
        throw new System.NotImplementedException();
    }
}
