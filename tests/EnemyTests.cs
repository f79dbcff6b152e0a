/*
 * Drives enemies and bosses through the scene that Play.Start builds, against its player. Arena
 * lays a solid floor and readies the player, Spawn takes an enemy from EnemyManager and counts it
 * into the current wave, and ToTheBoss plays a zone's last map until a BossController is active.
 * The tests then advance time with Play.Commands "wait" or with Host.Frame and Host.Run, and check
 * both the printed "look" text and the objects' state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The enemies and the bosses, spawned as the game does, against the example's player.
/// </summary>
public class EnemyTests
{
    static PlayerController Player => Scene.Player;

    /// <summary>
    /// A ground strip with the player standing on it at x = 0, as a level leaves them.
    /// </summary>
    static void Arena()
    {
        Play.Start();
        // The box has no Rigidbody2D, so dynamic bodies are pushed out of it. Centred at y -1 with
        // height 2, its top is at y 0, and with width 60 it spans x -30 to 30, the same as the
        // player's limits set below.
        var ground = new GameObject("Ground", typeof(BoxCollider2D)) { layer = Scene.GroundLayer };
        ground.GetComponent<BoxCollider2D>().size = new Vector2(60, 2);
        ground.transform.position = new Vector3(0, -1);
        PlayerController.LimitLeftPos = -30;
        PlayerController.LimitRightPos = 30;
        Player.gameObject.SetActive(true);
        Player.InitPlayerInfor();
        Scene.Pages.ControlPage.gameObject.SetActive(true);
    }

    static Enemy Spawn(int type, float x)
    {
        var e = EnemyManager.Instance.SpawnEnemy(type).GetComponent<Enemy>();
        // An enemy with a positive UpDistance is placed at that height; any other starts at y 1
        // and falls onto the floor. After 0.5 s the look expects y 3 for type 3 and y 0 for every
        // other type.
        e.transform.position = new Vector3(x, e.UpDistance > 0 ? e.UpDistance : 1);
        e.UpdateFacing();
        // Counting the enemy into the wave lets the test check that KillEnemy takes the counter
        // back to exactly 0.
        GameController.NumberOfEnermyOfWave++;
        return e;
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    public void EachKindReachesThePlayerAttacksAndDiesOnce(int type)
    {
        Arena();
        var e = Spawn(type, 4);
        Assert.Contains("enemy " + e.GetType().Name + " (4, " + (type == 3 ? 3 : 0) + ") hp " + e.Hp + "/" + e.Hp, Play.Commands("wait 0.5", "look"));
        var closest = 4f;
        for (var frame = 0; frame < 270; frame++)
        {
            Host.Frame();
            closest = Mathf.Min(closest, Mathf.Abs(e.transform.position.x - Player.transform.position.x));
        }
        Assert.True(Player.CurHp < Player.Hp, "the player was not hurt");
        // Each comes to the player, but the shooter, which keeps its distance.
        Assert.True(type == 2 || closest < 3, "it did not come to the player");
        // The second KillEnemy must leave the count at 0, not -1, and the object must stay
        // inactive.
        e.KillEnemy();
        e.KillEnemy();
        Assert.Equal(0, GameController.NumberOfEnermyOfWave);
        Assert.False(e.gameObject.activeSelf);
        Assert.DoesNotContain("enemy Enemy", Play.Commands("look"));
        // Spawning the same type again must not bring back the IsNear state left from the enemy's
        // previous life.
        Assert.False(Spawn(type, 8).GetComponent<EnemyController>().State.IsNear, "the pooled enemy kept its last life's state");
    }

    [Fact]
    public void HitsLowerHpWithANumberAndTheBarButEnemy2GuardsItsFront()
    {
        Arena();
        var e1 = Spawn(0, 1.5f);
        // The short wait lets the enemy settle before the attack. The next look then shows the hit
        // took 20 of its 60 hp, and the bar's x scale must match, 40/60.
        Play.Commands("wait 0.1", "click Attack", "wait 0.5");
        Assert.Contains("hp 40/60", Play.Commands("look"));
        Assert.Equal(40f / 60, e1.GetComponent<EnemyController>().HpBar.transform.localScale.x, 3);
        Assert.Contains(Host.Active<TextMesh>(), t => t.text.StartsWith("-"));
        e1.EnemyKnockdown(40);
        Assert.Contains("enemy Enemy1Controller (29, 0)", Play.Commands("wait 0.5", "look"));
        e1.KillEnemy();
        var e2 = Spawn(1, 1.5f);
        Play.Commands("wait 0.1", "click Attack", "wait 0.1");
        // Enemy2 at full hp, with the player pushed back, means the guard blocked a hit to its
        // front.
        Assert.Contains("hp 80/80", Play.Commands("look"));
        Assert.True(Player.State.IsTakeHit, "the guard did not push the player");
        // Moved to the player's other side; 100 damage is more than its 80 hp, so HitDam kills it.
        e2.transform.position = new Vector3(-1.5f, 0);
        Play.Commands("wait 0.1");
        e2.HitDam(100);
        Assert.False(e2.IsLive);
    }

    /// <summary>
    /// A zone's last map (or the tutorial's), played to its boss wave.
    /// </summary>
    static void ToTheBoss(int zone, int level)
    {
        Play.Start();
        GameController.Zone = zone;
        GameController.Level = level;
        Scene.Game.StartGame();
        Play.Commands("wait 1");
        Player.transform.position = new Vector3(27, 0);
        Play.Commands("wait 1.5");
        // The waves before the boss's; zone 1's boss comes at once, with an Enemy1 beside it.
        while (!Host.Active<BossController>().Any())
        {
            // Each pass kills the wave on screen and waits 1 s for the next; the loop stops once a
            // boss is active.
            SceneInforObj.CurScene.Enemies.ForEach(e => e.KillEnemy());
            Play.Commands("wait 1");
        }
    }

    /// <summary>
    /// A zone's last map (or the tutorial's) from its boss wave to the boss's end.
    /// </summary>
    [Theory]
    [InlineData(2, -1, "Boss1Controller")]
    [InlineData(1, 9, "Boss1Controller")]
    [InlineData(2, 9, "Boss2Controller")]
    public void BossesHurtThePlayerAndTheirDeathEndsTheLevel(int zone, int level, string boss)
    {
        ToTheBoss(zone, level);
        Player.transform.position = new Vector3(32, 0);
        // A very large hp lets the player live through 6 s of the boss's attacks, so the test can
        // measure damage.
        Player.CurHp = Player.Hp = 10000;
        Assert.Contains("enemy " + boss + " (35, 0) hp 2000/2000", Play.Commands("wait 0.5", "look"));
        Assert.True(PageManager.Instance.GamePage.BossHp.activeSelf);
        Play.Commands("wait 6");
        Assert.True(Player.CurHp < Player.Hp, "the boss did not hurt the player");
        // Only zone 1's boss wave brings a live Enemy1 beside the boss.
        Assert.Equal(zone == 1, Host.Active<EnemyController>().Any(e => e.IsLive));
        // 2000 damage equals the boss's full hp, and its laser objects must be gone at once.
        Host.Active<BossController>().Single().HitDam(2000);
        Assert.DoesNotContain(Host.Active<Transform>(), t => t.name == "Lazer");
        var look = Play.Commands("wait 8", "look");
        Assert.DoesNotContain("enemy", look);
        Assert.Equal(0, GameController.NumberOfEnermyOfWave);
        Assert.False(PageManager.Instance.GamePage.BossHp.activeSelf);
        // Level -1, the tutorial, ends on page Intro4; real levels show LEVEL COMPLETE.
        Assert.Equal(level < 0, look.Contains("page Intro4"));
        Assert.Equal(level >= 0, look.Contains("LEVEL COMPLETE"));
        var zones = GameData.Instance.ZonePageDt;
        // The tutorial must unlock gate (1, 0); zone 1 must open zone index 1; zone 2 has nothing
        // to check.
        Assert.True(level < 0 ? zones.GetGateInfor(1, 0).GateState > 0 : zone == 2 || zones.ZoneData[1].IsOpen);
    }

    /// <summary>
    /// Zone 1's boss sweeps its first laser from the player's spot: the beam hurts only once it has
    /// run 0.3 seconds.
    /// </summary>
    [Fact]
    public void Boss1sLaserWaitsThreeTenthsOfASecondBeforeItHurts()
    {
        ToTheBoss(1, 9);
        Host.Active<Enemy1Controller>().ToList().ForEach(e => e.KillEnemy());
        var lazer = Host.Active<Boss1Controller>().Single().Lazers[0].gameObject;
        // The player is held at x 28.3, frame by frame, until the first laser turns on.
        while (!lazer.activeSelf)
        {
            Player.transform.position = new Vector3(28.3f, 0);
            Host.Frame();
        }
        // At 0.25 s the beam is still inside its 0.3 s wait, so the player's hp must be unchanged.
        Host.Run(0.25f);
        Assert.Equal(Player.Hp, Player.CurHp);
        Player.transform.position = new Vector3(31, 0);
        Host.Run(0.5f);
        // After 0.5 s more, the beam has hurt the player exactly once, for 150 hp.
        Assert.Equal(Player.Hp - 150, Player.CurHp);
    }
}
