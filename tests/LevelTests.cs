/*
 * Drives whole levels of the example scene. Each test starts a level as a gate would, then
 * teleports the player with MovePlayer and lets simulated time run so triggers, arenas and hazards
 * react. The asserts read the printed output, the map's children and the static state of
 * MapManager, GameController and PageManager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Levels loaded from their data files, arenas, hazards, the shop
/// spot and the TV reward, through the example's scene.
/// </summary>
public class LevelTests
{
    static Transform Map => MapManager.Instance.CurMap.transform;
    static Transform Player => Scene.Player.transform;

    /// <summary>
    /// Starts a level as a gate does and returns what was printed.
    /// </summary>
    static string StartLevel(int zone, int level)
    {
        Play.Start();
        GameController.Zone = zone;
        GameController.Level = level;
        // The output of StartGame and of the two-second wait are joined, so callers can search
        // both.
        return Play.Printed(() => Scene.Game.StartGame(false)) + Play.Commands("wait 2");
    }

    static void MovePlayer(float x, float y = 1)
    {
        Player.position = new Vector3(x, y);
        // Half a second lets the triggers at the new spot react before the caller checks anything.
        Host.Run(0.5f);
    }

    [Fact]
    public void StartingALevelLoadsItsMapAndArenas()
    {
        var log = StartLevel(1, 2);
        // Zone counts from 1 and Level from 0 here, so zone 1, level 2 is reported as level_1_3.
        Assert.Contains("level playing level_1_3", log);
        var names = Map.Cast<Transform>().Select(t => t.name).ToList();
        Assert.Equal(new[] { "Box", "Box", "Box", "CheckpointOB", "Arena" }, names);
        Assert.Equal(new Vector3(30, 3), Map.GetComponentInChildren<SceneInforObj>().transform.position);
        // The player has landed on the ground at y = 0.
        Assert.InRange(Player.position.y, -0.1f, 0.1f);
        Assert.True(PageManager.Instance.ControlPage.gameObject.activeSelf);
    }

    [Fact]
    public void SavingALoadedMapGivesItsDataBack()
    {
        StartLevel(1, 0);
        var saved = new MapObjectData();
        saved.SaveMap(MapManager.Instance.CurMap);
        var data = Resources.Load<TextAsset>("Maps/Map_1_1").text;
        // The file's JSON is parsed and written back, so both sides share one formatting before
        // they are compared.
        Assert.Equal(JsonUtility.ToJson(JsonUtility.FromJson<MapObjectData>(data)), JsonUtility.ToJson(saved));
        // Map 1-1 holds nine objects in all across the six lists.
        Assert.Equal(9, saved.Boxs.Count + saved.Barrels.Count + saved.Platforms.Count + saved.Saws.Count + saved.Spikes.Count + saved.LaserObjs.Count);
    }

    [Fact]
    public void AnArenaLocksTheCameraAndRunsItsWavesOneAfterAnother()
    {
        StartLevel(1, 0);
        // At x = 26 the player is inside the arena, which fences the fight from x = 22 to 38.
        MovePlayer(26);
        Assert.Contains("FIGHT", Program.Look());
        var bounds = MapManager.Instance.ProCamBounds;
        Assert.True(bounds.UseLeftBoundary);
        Assert.Equal(22, bounds.LeftBoundary);
        Assert.Equal(38, PlayerController.LimitRightPos);
        Assert.True(MapManager.Instance.LimitRight.gameObject.activeSelf);
        Host.Run(2);
        var arena = SceneInforObj.CurScene;
        Assert.Equal(1, GameController.NumberOfEnermyOfWave);
        Assert.InRange(arena.Enemies.Single().transform.position.y, -0.1f, 0.1f);
        var first = arena.Enemies[0];
        arena.KillWave();
        Host.Run(1);
        // One second after the first wave dies, a different single enemy forms the second wave.
        Assert.NotEqual(first, arena.Enemies.Single());
        arena.KillWave();
        Host.Run(2);
        // Clearing the last wave hides the arena and lifts the camera boundary and the right wall.
        Assert.False(arena.gameObject.activeSelf);
        Assert.False(bounds.UseLeftBoundary);
        Assert.False(MapManager.Instance.LimitRight.gameObject.activeSelf);
    }

    [Fact]
    public void TheFinishEndsAMapOnlyOnceEveryArenaIsCleared()
    {
        StartLevel(1, 2);
        var popup = PageManager.Instance.GamePopup.PopupGameComplete;
        MovePlayer(65);
        // Reaching the finish at x = 65 before the arena is cleared does nothing.
        Assert.False(popup.activeInHierarchy);
        MovePlayer(26);
        Host.Run(1);
        SceneInforObj.CurScene.KillWave();
        Host.Run(2);
        MovePlayer(65);
        Assert.True(popup.activeInHierarchy);
        // Gates are indexed from 0, so gate (0, 3) is the one after level_1_3; its state is now
        // above 0.
        Assert.True(GameData.Instance.ZonePageDt.GetGateInfor(0, 3).GateState > 0);
    }

    [Fact]
    public void SawsAndPlatformsRunNearThePlayerAndTrapsHurt()
    {
        StartLevel(1, 0);
        var saw = Map.Find("Saw").GetComponent<SawControl>();
        Assert.False(saw.SawObj.gameObject.activeSelf);
        MovePlayer(40);
        var at = saw.SawObj.position;
        Host.Run(0.5f);
        Assert.True(saw.SawObj.gameObject.activeSelf);
        // The saw stays hidden while the player is far away, and shows and moves once the player
        // is near.
        Assert.NotEqual(at, saw.SawObj.position);
        var move = Map.Find("Platform_L").GetComponent<PlatformMoveControl>().Move;
        // Half a unit above the moving part of the platform, the player becomes its child and
        // rides it.
        MovePlayer(56, move.position.y + 0.5f);
        Assert.Equal(move, Player.parent);
        at = Player.position;
        Host.Run(0.5f);
        Assert.NotEqual(at.y, Player.position.y);
        // Unparenting keeps the platform from carrying the player away from the next spots.
        Player.SetParent(null);
        var hp = Scene.Player.CurHp;
        MovePlayer(50);
        Assert.True(Scene.Player.CurHp < hp);
        Map.Find("Barrel").GetComponent<BaseObj>().OnHit();
        // Hitting the barrel removes it from the map.
        Assert.Null(Map.Find("Barrel"));
        MovePlayer(20);
        Assert.False(saw.SawObj.gameObject.activeSelf);
        // The laser's hurt box swings with it: in the air beside its pivot, its beam reaches the player.
        Host.Run(1);
        hp = Scene.Player.CurHp;
        // Gravity is turned off so the player hangs at height 2.3 beside the laser.
        Scene.Player.Rigid.gravityScale = 0;
        MovePlayer(68.6f, 2.3f);
        Host.Run(2);
        Assert.True(Scene.Player.CurHp < hp);
        // In map 1-2's arena the Enemy2 walks into a trap, which kills it.
        StartLevel(1, 1);
        MovePlayer(26);
        Host.Run(3);
        Assert.Equal(1, GameController.NumberOfEnermyOfWave);
    }

    [Fact]
    public void TheShopSpotOpensTheShopOnlyWhileThePlayerIsInsideAndBackClosesIt()
    {
        StartLevel(1, 0);
        var shop = Map.Find("ShopCheckPoint").GetComponent<Animator>();
        Play.Commands("click ShopClickRegion");
        // Outside the spot, the click opens nothing.
        Assert.False(PageManager.Instance.ShopInGamePage.gameObject.activeSelf);
        MovePlayer(6);
        Assert.Equal("ActiveShop", shop.CurrentState);
        GameData.NumSoul = 35;
        Assert.Contains("TxtCoin: 35", Play.Commands("click ShopClickRegion", "look"));
        Assert.True(PageManager.Instance.ShopInGamePage.gameObject.activeSelf);
        // The shop replaces the control page while it is open.
        Assert.False(PageManager.Instance.ControlPage.gameObject.activeSelf);
        Play.Commands("click Back");
        Assert.False(PageManager.Instance.ShopInGamePage.gameObject.activeSelf);
        Assert.True(PageManager.Instance.ControlPage.gameObject.activeSelf);
        MovePlayer(0);
        // Leaving the spot at x = 0 plays the shop's closing state.
        Assert.Equal("DeactiveShop", shop.CurrentState);
    }

    [Fact]
    public void TheTvRewardBurstsCoinsThatRaiseTheSouls()
    {
        StartLevel(1, 0);
        MovePlayer(12);
        Assert.Equal("ActiveTV", Map.Find("TVRewardOB").GetComponent<Animator>().CurrentState);
        Assert.Contains("onShowVideo", Play.Commands("click TVRewardOB", "wait 1.1"));
        var coins = Host.Active<Coin>().Count() + GameController.NumSoul;
        // Coins still lying about plus souls already picked up come to between 15 and 20.
        Assert.InRange(coins, 15, 20);
        Host.Run(1);
        // Sixteen steps of half a unit, from x = 8 to 15.5, at a tenth of a second each, sweep the
        // player over the coins so each one is collected.
        for (var x = 8f; x < 16; x += 0.5f)
        {
            Player.position = new Vector3(x, 0);
            Host.Run(0.1f);
        }
        Assert.Equal(coins, GameController.NumSoul);
    }
}
