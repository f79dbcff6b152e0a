// The pages' part of the scene: the page manager on the canvas with every page and popup it names
// (main menu, zone page with its gates, game page, loading, setting, upgrade, not-enough, in-game
// shop, the game popup, the three intros, the boss-death overlay) and the black fade.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static partial void BuildPages()
    {
        var c = Canvas.transform;
        Pages = Canvas.AddComponent<PageManager>();
        T Page<T>(string name) where T : PageBase
        {
            var p = Ui(name, c).AddComponent<T>();
            p.gameObject.SetActive(false);
            return p;
        }

        var menu = Ui("StartPage", c).AddComponent<MainMenuPage>();
        var m = menu.transform;
        Pages.StartPage = menu;
        Set(menu, "_title", Text(m, "Title", "MAIN MENU").transform);
        Set(menu, "_txtTabToStart", Text(m, "TxtTapToStart", "TAP TO START").transform);
        Set(menu, "_tabToStartButton", Button(m, "Start", menu.OnButtonStartClick).transform);
        Set(menu, "_btnSetting", Button(m, "Credit", menu.OnButtonCreditClick).transform);
        Button(m, "Rate", menu.OnButtonRateClick);

        // Gate{n} of Zone{z}: its zone is the sibling index of its parent's parent's parent.
        var zones = Pages.ZonePage = Page<ZonePage>("ZonePage");
        zones.GateItemSelectSprite = Sprite.Create("GateSelect");
        zones.GateItemDeselectSprite = Sprite.Create("GateDeselect");
        zones.GateItemSelectColor = Color.yellow;
        zones.GateItemDeselectColor = Color.white;
        zones.GateItemLockColor = new Color(0.4f, 0.4f, 0.4f, 1);
        zones.Progress = Ui("Zones", zones.transform).AddComponent<ZoneProgress>();
        for (var z = 1; z <= GameData.NumZone; z++)
        {
            var list = Ui("List", Ui("Content", Ui("Zone" + z, zones.Progress.transform).transform).transform).transform;
            for (var n = 1; n <= 10; n++)
            {
                var gate = Ui("Gate" + n, list).AddComponent<GateItem>();
                var g = gate.transform;
                Text(Ui("Lock", g, typeof(Image)).transform, "Lock", "LOCKED");
                gate.ImgBg = Ui("ImgBg", g).AddComponent<Image>();
                gate.TxtLevel = Text(g, "TxtLevel");
                gate.Connect = (RectTransform)Ui("Connect", g, typeof(Image)).transform;
                gate.Button = Button(g, "Gate" + z + "_" + n, gate.OnGateClick).transform;
                if (z == 1)
                {
                    zones.Items.Add(gate);
                }
            }
        }

        var game = Pages.GamePage = Page<GamePage>("GamePage");
        game.HpFill = Ui("Hp", game.transform).AddComponent<Image>();
        game.BossHp = Ui("BossHp", game.transform);
        game.BossHpFill = Ui("Fill", game.BossHp.transform).AddComponent<Image>();
        Text(game.BossHp.transform, "TxtBoss", "BOSS");
        game.BossHp.SetActive(false);
        game.SoulBg = Ui("SoulBg", game.transform);
        game.TxtSoul = Text(game.SoulBg.transform, "TxtSoul", "0");
        game.FightNotify = Ui("FightNotify", game.transform).AddComponent<FightNotify>();
        Text(game.FightNotify.transform, "TxtFight", "FIGHT");
        game.FightNotify.gameObject.SetActive(false);

        var popup = Pages.GamePopup = Page<GamePopup>("GamePopup");
        Transform Sub(string name, string title)
        {
            var s = Ui(name, popup.transform).transform;
            Text(s, "Title", title);
            return s;
        }
        var finish = Sub("GameFinish", "RESULT");
        popup.GameFinish = finish.gameObject;
        Set(popup, "_txtLevelWin", Text(finish, "TxtLevel"));
        Set(popup, "_txtScore", Text(finish, "TxtScore"));
        Set(popup, "_txtMaxCombo", Text(finish, "TxtMaxCombo"));
        Set(popup, "_txtSoul", Text(finish, "TxtSoul"));
        Button(finish, "Replay", popup.ButtonReplayClick);
        Button(finish, "Menu", popup.ButtonMenuClick);
        Button(finish, "Upgrade", popup.ButtonUpgradeClick);
        var complete = Sub("PopupGameComplete", "LEVEL COMPLETE");
        popup.PopupGameComplete = complete.gameObject;
        Set(popup, "_txtDoubleSoul", Text(complete, "TxtDoubleSoul"));
        Set(popup, "_btnX2Souls", Button(complete, "X2Souls", popup.OnButtonX2CoinClick));
        Button(complete, "Next", popup.ButtonNextClick);
        popup.PopupGameover = Sub("PopupGameover", "GAME OVER").gameObject;
        var pause = Sub("PopupPause", "PAUSE");
        popup.PopupPause = pause.gameObject;
        Set(popup, "_txtLevelPause", Text(pause, "TxtLevel"));
        Button(pause, "Continue", popup.ButtonContinueClick);
        Button(pause, "Replay", popup.ButtonReplayClick);
        Button(pause, "Menu", popup.ButtonMenuClick);
        var revive = Sub("PopupRevive", "REVIVE?");
        popup.PopupRevive = revive.gameObject;
        Set(popup, "_txtReviveCountDown", Text(revive, "TxtCountDown"));
        Set(popup, "_txtReviveCoin", Text(revive, "TxtReviveCost"));
        Set(popup, "_btnReviveVideo", Button(revive, "ReviveVideo", popup.ButtonContinueWithRewardVideo));
        Button(revive, "ReviveSoul", popup.ButtonContinueWithSoul);
        var endless = Sub("PopupEndlessResult", "RESULT");
        popup.PopupEndlessResult = endless.gameObject;
        Button(endless, "WatchVideo", popup.ButtonWatchVideoClick);
        Button(endless, "Replay", popup.ButtonReplayClick);
        Button(endless, "Menu", popup.ButtonMenuClick);

        Text((Pages.LoadingPage = Page<LoadingPage>("LoadingPage")).transform, "TxtLoading", "LOADING");
        Button((Pages.SettingPage = Page<SettingPage>("SettingPage")).transform, "Back", Pages.SettingPage.OnButtonBackClick);
        Button((Pages.UpGradePage = Page<UpGradePage>("UpGradePage")).transform, "Back", Pages.UpGradePage.OnButtonBackClick);
        var poor = Pages.NotEnoughCoin = Page<NotEnoughCoinPopup>("NotEnoughCoin");
        Text(poor.transform, "Title", "NOT ENOUGH SOULS");
        Button(poor.transform, "Back", poor.OnButtonBackClick);
        var shop = Pages.ShopInGamePage = Page<ShopInGamePage>("ShopInGamePage");
        Button(shop.transform, "Back", shop.OnButtonBackClick);
        Button(shop.transform, "Hp1", shop.OnButtonHp1Click);
        Button(shop.transform, "Hp2", shop.OnButtonHp2Click);
        (Pages.NumberCoinObj = Ui("NumberCoinObj", c)).AddComponent<NumberCoin>().TxtCoin = Text(Pages.NumberCoinObj.transform, "TxtCoin");
        Pages.NumberCoinObj.SetActive(false);
        (Pages.BossDieEffect = Ui("BossDieEffect", c)).SetActive(false);

        // States "0".."4": a tap steps to the next; the end of the last ends the intro.
        Intro1 Intro(string name, int type)
        {
            var intro = Ui(name, c, typeof(Animator)).AddComponent<Intro1>();
            Set(intro, "_type", type);
            for (var i = 0; i < 5; i++)
            {
                intro.GetComponent<Animator>().AddState(i.ToString(), 1, i < 4 ? "EndAnimation" : "End");
            }
            Button(intro.transform, "Skip", intro.OnButtonSkipClick);
            intro.gameObject.SetActive(false);
            return intro;
        }
        Pages.Intro1 = Intro("Intro1", 1);
        Pages.Intro4 = Intro("Intro4", 2);
        Pages.Intro3 = Intro("Intro3", 3);

        // A canvas of its own over the pages.
        Obj("BlackLoading", null, typeof(CanvasGroup), typeof(BlackLoading)).GetComponent<CanvasGroup>().alpha = 0;
    }
}
