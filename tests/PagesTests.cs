/*
 * Walks the menus of the example scene with typed commands: clicks and waits go through
 * Play.Commands, and the printed page dump is searched for page names and text values. Gate and
 * Locked read the zone page's gate items directly. Complete imitates a map's finish so that the
 * result popup's buttons can be tried.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu, the intros, the zone page, the level's end and the pause,
/// through the example's scene.
/// </summary>
public class PagesTests
{
    /// <summary>
    /// Zone and gate indices count from 0 while button names count from 1, so Gate(0, 1) is the
    /// item clicked as Gate1_2. Inactive items are included so the index stays fixed.
    /// </summary>
    static GateItem Gate(int zone, int n) => Scene.Pages.ZonePage.Progress.transform.GetChild(zone).GetComponentsInChildren<GateItem>(true)[n];

    /// <summary>
    /// A gate is locked when its Lock child is active.
    /// </summary>
    static bool Locked(int zone, int n) => Gate(zone, n).transform.Find("Lock").gameObject.activeSelf;

    /// <summary>
    /// From the menu, with the tutorial done, starts the level of gate Gate{zone}_{n}.
    /// </summary>
    static string StartFromZonePage(string gate)
    {
        Play.Start();
        GameData.FinishTutorial = true;
        // The look before the gate click records the zone page while it is still shown.
        return Play.Commands("click Start", "wait 1", "look", "click " + gate, "wait 1.5");
    }

    /// <summary>
    /// Ends the level the way a map's finish does.
    /// </summary>
    static string Complete(params string[] then)
    {
        Scene.Pages.GamePopup.SetGameComlete();
        GameController.UnlockLevel();
        return Play.Commands(then);
    }

    [Fact]
    public void MainMenuEntersAndOpensItsPages()
    {
        Play.Start("wait 1");
        var menu = Scene.Pages.StartPage.transform;
        // One second in, the menu's entry animation has settled the title, Start and Credit at
        // these spots.
        Assert.Equal(-109, ((RectTransform)menu.Find("Title")).anchoredPosition.y, 3);
        Assert.Equal(162, ((RectTransform)menu.Find("Start")).anchoredPosition.y, 3);
        Assert.Equal(1, menu.Find("Credit").localScale.x, 3);
        // Rate opens the store page, and Credit replaces the menu with the setting page.
        var o = Play.Commands("click Rate", "click Credit", "wait 1", "look");
        Assert.Contains("open url: https://play.google.com/store/apps/details?id=", o);
        Assert.Contains("page SettingPage", o);
        Assert.DoesNotContain("page StartPage", o);
        o = Play.Commands("click Back", "click Start", "wait 1", "look");
        Assert.Contains("page Intro1", o);
        Assert.DoesNotContain("page StartPage", o);
        // Saved progress outlives a restart: Start then skips the intros.
        GameData.FinishTutorial = true;
        GameData.AddNumSouls(5);
        GameData.Instance.ZonePageDt.UnlockGate(0, 1);
        // restart rebuilds the scene without clearing PlayerPrefs, so the finished tutorial, the
        // souls and the unlocked gate survive it.
        o = Play.Commands("restart", "click Start", "wait 1", "look");
        Assert.Contains("page ZonePage", o);
        Assert.DoesNotContain("page Intro1", o);
        Assert.False(Locked(0, 1));
        Assert.Equal(5, GameData.NumSoul);
    }

    [Fact]
    public void IntrosStepStartTheTutorialAndEndIt()
    {
        Play.Start("click Start", "wait 1", "tap", "tap");
        var intro = Scene.Pages.Intro1;
        Assert.Equal("2", intro.GetComponent<Animator>().CurrentState);
        Play.Commands("tap", "tap", "tap");
        // Five taps step the intro animator to state 4, and 1.5 seconds later the tutorial level,
        // level_2_0, has started and the intro is destroyed.
        Assert.Equal("4", intro.GetComponent<Animator>().CurrentState);
        Assert.Contains("analytics: level playing level_2_0", Play.Commands("wait 1.5"));
        Assert.True(intro == null);
        // The tutorial's arena, then its boss brought to 0 HP.
        Scene.Player.transform.position = new Vector3(27, 0);
        Play.Commands("wait 1.5");
        SceneInforObj.CurScene.KillWave();
        Play.Commands("wait 1");
        // 2000 damage brings the boss to 0 HP.
        SceneInforObj.CurScene.Enemies[0].HitDam(2000);
        var o = Play.Commands("wait 8", "click Skip", "look");
        Assert.Contains("page Intro3", o);
        // On Intro3 the tutorial is still unfinished; only its Skip sets FinishTutorial and goes
        // to the zone page.
        Assert.False(GameData.FinishTutorial);
        o = Play.Commands("click Skip", "look");
        Assert.True(GameData.FinishTutorial);
        Assert.Contains("page ZonePage", o);
        Assert.DoesNotContain("page GamePage", o);

        var four = Scene.Ui("Intro", Scene.Canvas.transform, typeof(Animator)).AddComponent<Intro1>();
        // An intro of type 4, set through its private _type field, ends the level instead: its
        // Skip shows the completion popup.
        Scene.Set(four, "_type", 4);
        four.OnButtonSkipClick();
        Assert.True(Scene.Pages.GamePopup.PopupGameComplete.activeInHierarchy);
    }

    [Fact]
    public void ZonePageLocksGatesAndStartsTheUnlockedOnes()
    {
        var o = StartFromZonePage("Gate1_2");
        Assert.Contains("page ZonePage", o);
        Assert.Equal("1", Gate(0, 0).TxtLevel.text);
        Assert.True(Locked(0, 1) && Gate(0, 1).TxtLevel.text == "");
        Assert.True(Locked(1, 0) && Gate(1, 0).TxtLevel.text == "");
        o = Play.Commands("click Gate2_1", "wait 1.5", "look");
        // Clicking a locked gate starts nothing, so no analytics line is printed.
        Assert.DoesNotContain("analytics", o);
        o = Play.Commands("click Gate1_1", "wait 1.5", "look");
        Assert.Contains("analytics: level playing level_1_1", o);
        Assert.Contains("page GamePage", o);
        Assert.DoesNotContain("page ZonePage", o);
        // The gate that was played keeps the selected background.
        Assert.Equal(Scene.Pages.ZonePage.GateItemSelectSprite, Gate(0, 0).ImgBg.sprite);
    }

    [Fact]
    public void LevelEndShowsTheResultAndItsButtonsWork()
    {
        StartFromZonePage("Gate1_1");
        GameController.NumSoul = 7;
        GameController.Score = 100;
        HitControl.MaxHit = 3;
        // X2Souls is clicked twice, yet souls go only from 7 to 27, a single +20 reward, with no
        // tv_reward line.
        var o = Complete("look", "click X2Souls", "click X2Souls", "wait 1.1");
        Assert.DoesNotContain("tv_reward", o);
        foreach (var s in new[] { "TxtLevel: Level 1 - 1", "TxtScore: 100", "TxtMaxCombo: 3", "TxtSoul: 7", "TxtDoubleSoul: +20" })
        {
            Assert.Contains(s, o);
        }
        Assert.Equal(27, GameData.NumSoul);
        // Completing 1-1 unlocked the second gate, which now shows its number.
        Assert.Equal("2", Gate(0, 1).TxtLevel.text);
        Assert.Contains("level playing level_1_2", Play.Commands("click Next", "wait 1.5"));
        o = Complete("click Upgrade", "look", "click Back", "look");
        Assert.Contains("page UpGradePage", o);
        // The text before the first TxtLevel dump ends with the zone page, so Back from the
        // upgrade page returns there.
        Assert.EndsWith("page ZonePage", o.Substring(0, o.IndexOf("  TxtLevel")).Trim());
    }

    [Fact]
    public void NextAfterAZonesLastLevelPlaysTheNextZonesFirst()
    {
        Play.Start();
        // Each gate of the first zone is opened, so its last one, Gate1_10, can be started.
        GameData.Instance.ZonePageDt.ZoneData[0].Gates.ForEach(g => g.GateState = 1);
        GameData.FinishTutorial = true;
        Play.Commands("click Start", "wait 1", "click Gate1_10", "wait 1.5");
        Assert.Contains("level playing level_2_1", Complete("click Next", "wait 1.5"));
        Assert.Equal("1", Gate(1, 0).TxtLevel.text);
        Complete();
        // Completing 2-1 unlocks the second gate of zone 2.
        Assert.False(Locked(1, 1));
    }

    [Fact]
    public void PauseStopsTimeUntilContinue()
    {
        StartFromZonePage("Gate1_1");
        var o = Play.Commands("click Pause", "hold left 0.5", "look");
        // While paused, time stands still, so holding left leaves the player at (0, 0).
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("player (0, 0) hp 300/300 anim Idle", o);
        Assert.Contains("TxtLevel: Level 1 - 1", o);
        Assert.DoesNotContain("page ControlPage", o);
        o = Play.Commands("click Continue", "look");
        // Continue restores normal time and brings back the controls.
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("page ControlPage", o);
        Assert.DoesNotContain("page GamePopup", o);
        Assert.Contains("level playing level_1_1", Play.Commands("click Pause", "click Replay", "wait 1.5"));
        Assert.Contains("page ZonePage", Play.Commands("click Pause", "click Menu", "wait 1", "look"));
    }
}
