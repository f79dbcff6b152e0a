using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// First-commit parts that the game's files leave without a caller, placed on objects of
/// the stand-in engine and called.
/// </summary>
public class ComponentTests
{
    [Fact]
    public void JsonHelperWrapsAListInItemsAndBack()
    {
        var list = new List<BoxObjData> { new BoxObjData { Position = new Vector3(1, 2, 3), Scale = Vector3.one } };
        var json = JsonHelper.ToJson(list);
        // The list is wrapped in an object under an Items array, and Vector3 fields serialise as
        // x, y, z, so a position of 1 appears as "x":1 right at the start.
        Assert.StartsWith("{\"Items\":[{\"Position\":{\"x\":1", json);
        var back = JsonHelper.FromJson<BoxObjData>(json);
        Assert.Equal(new Vector3(1, 2, 3), back[0].Position);
        Assert.Equal(Vector3.one, back[0].Scale);
    }

    /// <summary>
    /// Four and five cells cover both an even split and an odd one, where the top row takes the
    /// extra cell.
    /// </summary>
    [Theory]
    [InlineData(4)]
    [InlineData(5)]
    public void CustomGridLaysOutTwoRowsThenSwitchesOff(int count)
    {
        Host.Reset();
        var grid = new GameObject("Grid", typeof(RectTransform)).AddComponent<CustomGrid>();
        for (var i = 0; i < count; i++)
        {
            Scene.Ui("Cell" + i, grid.transform);
        }
        grid.UpdateUi();
        // Cells 100 wide and high, spacing 10, distanceX 20 on the top row, which takes the odd one.
        var top = (count + 1) / 2;
        for (var i = 0; i < count; i++)
        {
            var row = i < top ? 0 : 1;
            var x = 110 * (i - row * top) + 50 + (row == 0 ? 20 : 0);
            Assert.Equal(new Vector2(x, row == 0 ? -50 : -160), ((RectTransform)grid.transform.GetChild(i)).anchoredPosition);
        }
        // After one layout pass the grid switches itself off.
        Assert.False(grid.enabled);
    }

    [Fact]
    public void CustomScrollSizesCellsToTheScrollRect()
    {
        Host.Reset();
        var scroll = new GameObject("Scroll", typeof(RectTransform)).AddComponent<ScrollRect>();
        ((RectTransform)scroll.transform).sizeDelta = new Vector2(300, 200);
        scroll.content = (RectTransform)Scene.Ui("Content", scroll.transform, typeof(GridLayoutGroup)).transform;
        scroll.gameObject.AddComponent<CustomScroll>().UpdateUi();
        // The cell size is copied from the scroll rect's sizeDelta of 300 by 200, so one cell
        // fills the view.
        Assert.Equal(new Vector2(300, 200), scroll.content.GetComponent<GridLayoutGroup>().cellSize);
    }

    [Fact]
    public void NewComboNotifyShowsOneComboThenFadesAway()
    {
        Host.Reset();
        var notify = new GameObject("Combo", typeof(RectTransform), typeof(CanvasGroup)).AddComponent<NewComboNotify>();
        var list = Scene.Ui("List", notify.transform).transform;
        for (var i = 0; i < 3; i++)
        {
            Scene.Ui("Combo" + i, list);
        }
        // The notifier starts inactive so the test can see ViewNewCombo turn it on.
        notify.gameObject.SetActive(false);
        notify.ViewNewCombo(1);
        var group = notify.GetComponent<CanvasGroup>();
        // Only the list child at the given index, 1, is left active.
        Assert.Equal(new[] { false, true, false }, Enumerable.Range(0, 3).Select(i => list.GetChild(i).gameObject.activeSelf));
        Assert.True(notify.gameObject.activeSelf);
        Assert.Equal(0, group.alpha);
        // Alpha rises from 0 to 1 within 0.6 seconds. After 2.4 more seconds the notifier has
        // switched itself off and sits at y = 100.
        Host.Run(0.6f);
        Assert.Equal(1, group.alpha);
        Host.Run(2.4f);
        Assert.False(notify.gameObject.activeSelf);
        Assert.Equal(100, ((RectTransform)notify.transform).anchoredPosition.y);
    }

    [Fact]
    public void ParticlesDisplayerMovesToAWorldPointAndBack()
    {
        Host.Reset();
        var parent = new GameObject("Parent");
        // The parent sits at x = 10, so the reset position can be told apart from the target
        // point.
        parent.transform.position = new Vector3(10, 0, 0);
        var displayer = Scene.Obj("Fx", parent.transform).AddComponent<ParticlesDisplayer>();
        displayer.imageTransform = (RectTransform)Scene.Ui("Image", displayer.transform).transform;
        displayer.MoveToPosition(new Vector3(3, 4, 0));
        // MoveToPosition puts the image at the given world point, and ResetPosition brings it back
        // to the parent's position.
        Assert.Equal(new Vector3(3, 4, 0), displayer.imageTransform.position);
        displayer.ResetPosition();
        Assert.Equal(new Vector3(10, 0, 0), displayer.imageTransform.position);
    }

    [Fact]
    public void ParticlesPlayerBurstsStartsAndStops()
    {
        Host.Reset();
        var player = new GameObject("Fx", typeof(ParticleSystem)).AddComponent<ParticlesPlayer>();
        player.particles = player.GetComponent<ParticleSystem>();
        player.ShowParticles();
        // ShowParticles emits a burst of ten particles.
        Assert.Equal(10, player.particles.particleCount);
        player.StartContinuousEmission();
        Assert.True(player.particles.isPlaying && player.particles.loop);
        player.StopEmission();
        Assert.False(player.particles.isPlaying || player.particles.loop);
        // Stopping ends playing and looping but keeps the ten particles already emitted.
        Assert.Equal(10, player.particles.particleCount);
    }

    [Fact]
    public void GateControlOpensAndClosesAtTheEndOfItsAnimation()
    {
        Host.Reset();
        var gate = new GameObject("Gate", typeof(Animator)).AddComponent<GateControl>();
        var ani = gate.GetComponent<Animator>();
        // The closing state lasts 0.5 seconds, so the gate must still be active at 0.4 seconds and
        // gone by 0.6.
        ani.AddState("EndAnim", 0.5f, "EndAnimation");
        // Scene.Set fills the private _ani field by name.
        Scene.Set(gate, "_ani", ani);
        gate.gameObject.SetActive(false);
        gate.ActiveGate();
        Assert.True(gate.gameObject.activeSelf);
        Assert.Equal("StartAnim", ani.CurrentState);
        gate.DeactiveGate();
        Host.Run(0.4f);
        Assert.True(gate.gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.False(gate.gameObject.activeSelf);
    }

    [Fact]
    public void ShopGroupGrowsFromNothingWhenShown()
    {
        Host.Reset();
        var shop = new GameObject("Shop").AddComponent<ShopGroup>();
        shop.Hide();
        shop.Shop();
        // Right after Shop the scale is zero, and it reaches one within 0.4 seconds.
        Assert.Equal(Vector3.zero, shop.transform.localScale);
        Host.Run(0.4f);
        Assert.Equal(Vector3.one, shop.transform.localScale);
    }

    [Fact]
    public void PopupBuyConfirmBuysOnlyOnYesAndClosesOnBoth()
    {
        Play.Start();
        var bought = 0;
        var yes = new GameObject("Yes").AddComponent<PopupBuyConfirm>();
        var no = new GameObject("No").AddComponent<PopupBuyConfirm>();
        yes.OpenPopup(() => bought++);
        no.OpenPopup(() => bought++);
        yes.OnButtonYesClick();
        no.OnButtonNoClick();
        // The popups close by destruction, which takes effect on the next frame. After it, both
        // references compare equal to null.
        Host.Frame();
        // Only the Yes popup ran its callback, so one purchase was counted.
        Assert.Equal(1, bought);
        Assert.True(yes == null && no == null);
    }

    [Fact]
    public void EffectMoveMovesByVelocityNotSpeed()
    {
        Host.Reset();
        var move = new GameObject("Fx").AddComponent<EffectMove>();
        move.Speed = 5;
        Host.Run(1);
        // With Speed 5 the object has still moved only one unit left after a second, to within
        // three decimals.
        Assert.Equal(-1, move.transform.position.x, 3);
    }

    [Fact]
    public void PlayEffectByFrameSpawnsItsEffectWhenTheClipReachesTheFrame()
    {
        Play.Start();
        var hero = new GameObject("Hero");
        // The mirrored scale should turn the spawned effect 180 degrees about y, and the effect
        // must appear at (2, 0, 0).
        hero.transform.localScale = new Vector3(-1, 1, 1);
        hero.transform.position = new Vector3(2, 0, 0);
        var ani = Scene.Skeleton(hero, new Spine.Animation("Attack", 1));
        var fx = hero.AddComponent<PlayEffectByFrame>();
        fx.ani = ani;
        // IsPrefab makes the clone carry the "(Clone)" suffix that the asserts search for.
        var frame = new PlayEffectByFrame.FrameData { Frame = 30, FxObj = new GameObject("Slash") { IsPrefab = true }, Parent = hero.transform };
        fx.effects.Add(new PlayEffectByFrame.EffectData { clip = "Attack", frames = new List<PlayEffectByFrame.FrameData> { frame } });
        // One frame passes with no clip before Attack starts, so the timing below counts from the
        // start of the clip.
        Host.Frame();
        ani.AnimationName = "Attack";
        Host.Run(0.4f);
        Assert.DoesNotContain(Host.Active<Transform>(), t => t.name == "Slash(Clone)");
        // Frame 30 falls between 0.4 and 0.6 seconds into the clip: there is no slash before it
        // and exactly one after.
        Host.Run(0.2f);
        var slash = Host.Active<Transform>().Single(t => t.name == "Slash(Clone)");
        Assert.Equal(new Vector3(2, 0, 0), slash.position);
        Assert.Equal(180, slash.localEulerAngles.y, 3);
    }

    [Fact]
    public void InviromentControlPlaysOneRandomEffectAtATime()
    {
        Host.Reset();
        var env = new GameObject("Env");
        var effects = Enumerable.Range(0, 3).Select(i => Scene.Obj("Rain" + i, env.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToList();
        // One effect is started before the component is added, to show that adding it stops all
        // three.
        effects[0].Play();
        var control = env.AddComponent<InviromentControl>();
        Assert.Equal(3, control.Effects.Count);
        Assert.DoesNotContain(effects, e => e.isPlaying);
        // Ten random picks in a row each leave exactly one effect playing, so each new pick stops
        // the last.
        for (var i = 0; i < 10; i++)
        {
            control.PlayRandomEffect();
            Assert.Single(effects, e => e.isPlaying);
        }
    }

    [Fact]
    public void TestFibonasiLogsThirtyTermsOfTheReviveCostSeries()
    {
        Host.Reset();
        var popup = new GameObject("Popup").AddComponent<GamePopup>();
        // Play.Printed captures what TestFibonasi writes to the console, one term per line.
        var terms = Play.Printed(popup.TestFibonasi).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
        Assert.Equal(30, terms.Count);
        Assert.Equal(new[] { 50, 100, 150, 250, 400 }, terms.Take(5));
        // From the third term on, each term is the sum of the two before it, e.g. 150 = 50 + 100
        // and 400 = 150 + 250.
        Assert.All(Enumerable.Range(2, 28), i => Assert.Equal(terms[i - 1] + terms[i - 2], terms[i]));
    }
}
