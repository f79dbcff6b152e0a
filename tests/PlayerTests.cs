/*
 * Plays map 1-1 by commands and by direct calls on PlayerController. StartLevel builds a fresh
 * scene, starts the game and waits two seconds. Die deals 300 damage, the player's full HP, and
 * returns the printout a second later. Later steps build on where earlier ones left the player, so
 * their order matters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's controls and combat; hurt, death and the revive popup, on map 1-1 of the
/// example's scene.
/// </summary>
public class PlayerTests
{
    static PlayerController P => Scene.Player;
    static float X => P.transform.position.x;

    static void StartLevel()
    {
        Play.Start();
        Scene.Game.StartGame();
        Play.Commands("wait 2");
    }

    static string Die()
    {
        P.TakeDam(300);
        return Play.Commands("wait 1", "look");
    }

    [Fact]
    public void ControlsMoveJumpFightAndCoolTheUltimateDown()
    {
        StartLevel();
        Play.Commands("hold right 2", "click Jump", "wait 0.3");
        // Two seconds of holding right carry the player from 0 to about x = 10, and the jump lifts
        // it above y = 2.
        Assert.InRange(X, 9.9f, 10.1f);
        Assert.True(P.transform.position.y > 2);
        Assert.Contains("anim Idle", Play.Commands("wait 1.5", "look"));
        Assert.True(P.IsGround);
        var barrel = MapManager.Instance.CurMap.transform.Find("Barrel");
        Play.Commands("hold right 2", "click Attack");
        // Walking right into the barrel and attacking breaks it.
        Assert.False(barrel.gameObject.activeSelf);
        // Inside the arena its left wall holds the player.
        Play.Commands("hold right 2.2", "hold left 1", "hold right 0.05");
        // The arena's left wall, at about x = 23, stops the walk back left.
        Assert.InRange(X, 22.5f, 23.5f);
        var enemy = Host.Active<Enemy>().Single();
        // Frames run until the enemy comes within 4.5 units, in reach of a dash attack.
        while (enemy.transform.position.x - X > 4.5f)
        {
            Host.Frame();
        }
        Assert.Contains("anim DashAttack", Play.Commands("click Dash", "click Attack", "look"));
        Play.Commands("wait 0.5");
        // The dash attack leaves the enemy at 40 HP and carries the player past it.
        Assert.Equal(40, enemy.CurHp);
        Assert.True(X > enemy.transform.position.x);
        // Turning left for a moment, then attacking twice a quarter second apart, chains Attack1
        // into Attack2 and kills the enemy; three hits make a combo of 3.
        var look = Play.Commands("hold left 0.05", "click Attack", "look", "wait 0.25", "click Attack", "look");
        Assert.Contains("anim Attack1", look);
        Assert.Contains("anim Attack2", look);
        Assert.False(enemy.IsLive);
        Assert.Equal(3, HitControl.MaxHit);
        Assert.Contains("[BtnUlti] (off)", Play.Commands("click BtnUlti", "wait 2", "look"));
        // The ultimate leaves five splashes and its button off; eight seconds later the button is
        // ready again.
        Assert.Equal(5, Host.Active<Transform>().Count(t => t.name.StartsWith("UltiSplash")));
        Assert.DoesNotContain("(off)", Play.Commands("wait 8", "look"));
    }

    [Fact]
    public void HurtKnocksDownAndDeathOffersTheRevives()
    {
        StartLevel();
        Play.Commands("hold right 1");
        P.Dash();
        // While dashing, the player takes no damage.
        P.TakeDam(50);
        Assert.Equal(300, P.CurHp);
        PlayerController.Knowndown = true;
        Play.Commands("wait 1");
        var x = X;
        P.TakeDam(30);
        // With Knowndown set, a 30-point hit knocks the player down to 270 HP, a jump does not
        // cancel it, and the fall throws the player more than a unit right.
        Assert.Contains("hp 270/300 anim Knockdown", Play.Commands("click Jump", "wait 0.5", "look"));
        Assert.True(X > x + 1);
        Assert.Contains("anim Idle", Play.Commands("wait 1", "look"));

        x = X;
        var look = Die();
        Assert.True(X < x - 1, "the killing blow threw the player the way it faces");
        Assert.Contains("TxtCountDown: 5", look);
        Assert.Contains("TxtReviveCost: 50", look);
        Assert.DoesNotContain("player", look);
        Assert.Contains("NOT ENOUGH SOULS", Play.Commands("click ReviveSoul", "look"));
        Assert.Contains("TxtCountDown: 5", Play.Commands("wait 2", "click Back", "look"));
        GameData.NumSoul = 600;
        // Each revive by souls costs the next term of the series, 50, 100, 150, then 250, which is
        // 550 of the 600 souls.
        foreach (var cost in new[] { 50, 100, 150, 250 })
        {
            if (cost > 50)
            {
                Assert.Contains("TxtReviveCost: " + cost, Die());
            }
            var souls = GameData.NumSoul;
            Assert.Contains("hp 300/300", Play.Commands("click ReviveSoul", "look"));
            Assert.Equal(souls - cost, GameData.NumSoul);
        }
        Die();
        Assert.Contains("hp 300/300", Play.Commands("click ReviveVideo", "look"));
        // After one video revive, the video button is off at the next death, and six seconds later
        // the game is over.
        Assert.Contains("[ReviveVideo] (off)", Die());
        Assert.Contains("GAME OVER", Play.Commands("wait 6", "look"));
    }
}
