using System.Linq;
using UnityEngine;
using Xunit;

public class EndlessTests
{
    /// <summary>
    /// The zone page's Endless button starts the waves; each waits for the last to be cleared,
    /// recolours the background, and death offers the endless result.
    /// </summary>
    [Fact]
    public void EndlessWavesFollowEachOtherUntilDeath()
    {
        Play.Start();
        GameData.FinishTutorial = true;
        var look = Play.Commands("click Start", "wait 1", "seed 2", "click Endless", "wait 4", "look");
        Assert.Contains("text TxtWave: WAVE 1", look);
        Assert.DoesNotContain("page ZonePage", look);
        var enemies = Host.Active<Enemy>().ToList();
        Assert.InRange(enemies.Count, 1, 2);
        var background = Host.Active<EndlessControler>().First().BgColor1;
        var colour = background.color;
        Assert.DoesNotContain("WAVE 2", Play.Commands("wait 3", "look"));
        enemies.ForEach(e => e.HitDam(1000));
        Assert.Contains("text TxtWave: WAVE 2", Play.Commands("wait 3", "look"));
        Assert.NotEqual(colour, background.color);
        // The background scrolls a step a wave, wraps within the arena and starts again in its place.
        var scroll = Host.Active<EndlessBackgroundController>().First().transform;
        for (var wave = 3; wave <= 6; wave++)
        {
            Host.Active<Enemy>().ToList().ForEach(e => e.HitDam(1000));
            Assert.Contains("text TxtWave: WAVE " + wave, Play.Commands("wait 3", "look"));
        }
        Assert.InRange(scroll.position.x, 984, 996);
        PlayerController.Instance.TakeDam(1000);
        look = Play.Commands("wait 2", "look");
        Assert.Contains("RESULT", look);
        Assert.Contains("[WatchVideo]", look);
        Play.Commands("click Replay", "wait 2");
        Assert.Equal(1000, scroll.position.x);
    }
}
