// The player's part of the scene: the player with its placeholder skeleton, the ultimate's
// projectiles and their pool, and the control page.
using System.Globalization;
using System.Text;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    /// <summary>
    /// Builds the player, its bullet pool with the ulti prefab, and the control page; the buttons
    /// bind to Player and jump, so those must exist before the page is built.
    /// </summary>
    static partial void BuildPlayer()
    {
        var go = Obj("Player", null, typeof(Rigidbody2D), typeof(PlayerController), typeof(CharacterJump), typeof(PlayerAnimationTrigger));
        // Coin, EnemyBullet and EnemyAttackTrigger react only to colliders tagged "Player".
        go.tag = "Player";
        go.layer = PlayerLayer;
        var box = go.AddComponent<BoxCollider2D>();
        // Size 0.8 by 2 with offset (0, 1) spans y 0 to 2 locally, so the box's bottom edge sits
        // at the player's origin.
        box.size = new Vector2(0.8f, 2);
        box.offset = new Vector2(0, 1);
        Player = go.GetComponent<PlayerController>();
        Player.Rigid = go.GetComponent<Rigidbody2D>();
        // Layer bit masks: GroundMask holds only the ground bit, and AttackMask holds the ground
        // and enemy bits.
        Player.GroundMask = 1 << GroundLayer;
        Player.AttackMask = 1 << GroundLayer | 1 << EnemyLayer;
        Player.DefaultGravity = 3;
        Player.PlayerDam = 20;
        Player.HeartTrans = Obj("Heart", go.transform).transform;
        // World position (0, 1), which is the box's centre only while the player stands at the
        // origin.
        Player.HeartTrans.position = new Vector3(0, 1);
        Player.DashAttackEffect = Prefab("DashAttackFx").transform;
        Player.AnimName.DashAttack = "DashAttack";
        Player.AnimName.Knockdown = "Knockdown";
        (float, string) cancel = (0.2f, "Cancel"), end = (0.4f, "End");
        // The four attack clips carry Cancel at 0.2 and End at 0.4, their full length; DashAttack
        // (0.5) carries Step at 0.1 and 0.3, Dam at 0.2 and End at 0.5.
        Player.SpinAni = Skeleton(go, Clip("Idle", 1), Clip("Run", 0.6f), Clip("JumpUp", 0.4f), Clip("JumpDown", 0.4f), Clip("Take", 0.3f),
            Clip("Knockdown", 0.8f), Clip("StandUp", 0.4f), Clip("Dash", 0.3f), Clip("Ulti", 1), Clip("X-X-D", 0.5f), Clip("X-X-H-X-End", 0.5f),
            Clip("Attack1", 0.4f, cancel, end), Clip("Attack2", 0.4f, cancel, end), Clip("Attack3", 0.4f, cancel, end), Clip("JumpAttack", 0.4f, cancel, end),
            Clip("DashAttack", 0.5f, (0.1f, "Step"), (0.2f, "Dam"), (0.3f, "Step"), (0.5f, "End")));
        var jump = go.GetComponent<CharacterJump>();
        jump.JumpForce = 14;
        var trigger = go.GetComponent<PlayerAnimationTrigger>();
        trigger.Controller = Player;
        // These repeat the event names given to the clips above.
        trigger.Cancel = "Cancel";
        trigger.End = "End";
        trigger.Dam = "Dam";
        trigger.Step = "Step";

        var bullets = Obj("PlayerBulletManager", null, typeof(SpawnPool)).AddComponent<PlayerBulletManager>();
        bullets.Spawner = bullets.GetComponent<SpawnPool>();
        var ulti = Prefab("Player1Ulti", typeof(Rigidbody2D), typeof(Player1Ulti));
        // Kinematic with a trigger collider, so forces and gravity leave it alone and contacts
        // arrive as trigger events.
        ulti.GetComponent<Rigidbody2D>().isKinematic = true;
        ulti.AddComponent<CircleCollider2D>().isTrigger = true;
        Set(ulti.GetComponent<Player1Ulti>(), "_endEffect", Prefab("UltiSplash"));
        Set(ulti.GetComponent<Player1Ulti>(), "_groundMask", (LayerMask)(1 << GroundLayer));
        bullets.Player1Ulti = ulti.transform;

        var page = Ui("ControlPage", Canvas.transform).AddComponent<PageBase>();
        Pages.ControlPage = page;
        var pad = Ui("Buttons", page.transform).transform;
        Button(pad, "Attack", Player.Attack);
        Button(pad, "Jump", jump.StartJump);
        Button(pad, "Dash", Player.Dash);
        Button(pad, "BtnUlti", Player.Ulti).gameObject.AddComponent<ButtonCountDown>();
        // A lambda, so Pages.GamePopup is read at click time rather than while building.
        Button(pad, "Pause", () => Pages.GamePopup.SetGamePause());
        var hits = Text(page.transform, "TxtHit").gameObject.AddComponent<HitControl>();
        hits.TxtHit = hits.GetComponent<Text>();
        page.gameObject.SetActive(false);
    }

    static partial void LookPlayer(StringBuilder s)
    {
        // An inactive player adds no line.
        if (Player.gameObject.activeInHierarchy)
        {
            var p = Player.transform.position;
            // Invariant culture keeps '.' as the separator; the three-section format drops
            // trailing zeros and prints values that round to zero as 0, e.g. 1.234 gives 1.23 and
            // -0.001 gives 0.
            s.AppendLine(string.Format(CultureInfo.InvariantCulture, "player ({0:0.##;-0.##;0}, {1:0.##;-0.##;0}) hp {2}/{3} anim {4}", p.x, p.y, Player.CurHp, Player.Hp, Player.SpinAni.AnimationName));
        }
    }
}
