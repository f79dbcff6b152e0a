/*
 * Holds the game's pages, reached through the static Instance set in Awake, and switches between
 * them in map play. The pages and effect objects are assigned in the inspector. ShowBossDieEffect
 * runs as a coroutine on this object, so it stops if the object is deactivated.
 */
using System;
using System.Collections;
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
    public GameObject BossDieEffect;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Map mode: the zone page gives way to the game page.
    /// </summary>
    public void StartGame()
    {
        ZonePage.Hide();
        GamePage.Show();
    }

    public void StopGame()
    {
        GamePage.Hide();
    }

    /// <summary>
    /// Plays the boss-death overlay, then onDone.
    /// </summary>
    public void ShowBossDieEffect(Action onDone)
    {
        StartCoroutine(BossDie(onDone));
    }

    IEnumerator BossDie(Action onDone)
    {
        BossDieEffect.SetActive(true);
        // onDone runs only after the overlay is hidden again.
        yield return new WaitForSeconds(1f);
        BossDieEffect.SetActive(false);
        onDone();
    }
}
