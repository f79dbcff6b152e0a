using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;
public class ScratchEnemy
{
    readonly ITestOutputHelper _out;
    public ScratchEnemy(ITestOutputHelper o) { _out = o; }
    [Fact]
    public void Missiles()
    {
        Play.Start();
        GameController.Zone = 2; GameController.Level = 9;
        Scene.Game.StartGame();
        Play.Commands("wait 1");
        Scene.Player.transform.position = new Vector3(27, 0);
        Play.Commands("wait 1.5");
        SceneInforObj.CurScene.Enemies.ForEach(e => e.HitDam(1000));
        Play.Commands("wait 1");
        Scene.Player.transform.position = new Vector3(28, 0);
        Scene.Player.CurHp = Scene.Player.Hp = 10000;
        float last = Scene.Player.CurHp;
        for (int i = 0; i < 1200; i++)
        {
            Host.Frame();
            if (Scene.Player.CurHp != last) { _out.WriteLine($"{Time.time:0.00} dmg {last - Scene.Player.CurHp} missiles {Host.Active<Boss2Missle>().Count()} hands {Host.Active<Boss2Hand>().Count()} lazer {Host.Active<Boss2Lazer>().Count()} px {Scene.Player.transform.position.x:0.0}"); last = Scene.Player.CurHp; }
            if (i % 60 == 0) _out.WriteLine($"{Time.time:0.00} missiles {string.Join(";", Host.Active<Boss2Missle>().Select(m => m.transform.position.ToString()))}");
        }
    }
}
