using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The player: state, damage, combo and the animation it plays.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public static PlayerController Instance;
    /// <summary>
    /// Set by a hit just before TakeDam: the next hit knocks the player down, to the left if KnockdownToLeft.
    /// </summary>
    public static bool KnockdownToLeft, Knowndown;
    public static float LimitLeftPos, LimitRightPos;

    public CharacterStateBase State;
    public PlayerAnimation AnimName;
    public SkeletonAnimation SpinAni;
    public Rigidbody2D Rigid;
    public LayerMask GroundMask;
    /// <summary>
    /// What the attacks hit: enemies (tag "E"), boss hit boxes ("B") and breakables ("O").
    /// </summary>
    public LayerMask AttackMask;
    public Transform HeartTrans;
    public Transform DashAttackEffect;
    public float DefaultGravity;
    public float PlayerDam;
    public float Hp = 300, CurHp;
    public float Speed = 5, DashSpeed = 15, DashTime = 0.3f, DashDelay = 0.3f, KnockSpeed = 4, StepLength = 0.3f, AttackRange = 1;
    public bool IsGround;
    public bool IsUlti;
    public bool IsLockDashAndJump;
    public bool IsFacingLeft;

    /// <summary>
    /// The player waits hidden until a level shows it.
    /// </summary>
    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks on the horizontal axis when no action holds the player, plays the idle, run or jump
    /// clip that fits, and keeps x within the limits. Input is ignored while time is stopped.
    /// </summary>
    void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        var h = Input.GetAxisRaw("Horizontal");
        // Only a body that is not rising can stand, so the frame after a jump does not land it.
        IsGround = Rigid.velocity.y <= 0 && Physics2D.Raycast(transform.position + Vector3.up * 0.1f, Vector2.down, 0.2f, GroundMask).collider != null;
        if (IsGround)
        {
            State.IsJumping = false;
        }
        if (!IsUlti && !State.IsDashing && !State.IsTakeHit && !State.IsAttacking)
        {
            if (h != 0)
            {
                IsFacingLeft = h < 0;
                transform.localScale = new Vector3(IsFacingLeft ? -1 : 1, 1, 1);
            }
            Rigid.velocity = new Vector2(h * Speed, Rigid.velocity.y);
            SpinAni.loop = IsGround;
            SpinAni.AnimationName = !IsGround ? (Rigid.velocity.y > 0 ? AnimName.JumpUp : AnimName.JumpDown) : h != 0 ? AnimName.Run : AnimName.Idle;
        }
        var p = transform.position;
        p.x = Mathf.Clamp(p.x, LimitLeftPos, LimitRightPos);
        transform.position = p;
    }

    /// <summary>
    /// Full health, no action and fresh clip durations. mode 0 starts a map, 2 revives.
    /// </summary>
    public void InitPlayerInfor(int mode = 0)
    {
        StopAttack();
        CurHp = Hp;
        State.IsTakeHit = State.IsKnowndown = IsLockDashAndJump = false;
        Rigid.velocity = Vector2.zero;
        AnimName.GetDuration();
        Play(AnimName.Idle);
        PageManager.Instance.GamePage.ResetHpBar();
    }

    /// <summary>
    /// The attack button. During a dash it turns the dash into a dash attack, once; otherwise it
    /// starts the combo at Attack1, or steps it on (1, 2, 3, then 1) once the playing attack has
    /// passed its Cancel event. In the air it plays the jump attack.
    /// </summary>
    public void Attack()
    {
        if (IsUlti || State.IsTakeHit)
        {
            return;
        }
        if (State.IsDashing)
        {
            if (State.CanDashAttack)
            {
                State.CanDashAttack = false;
                State.IsAttacking = true;
                Play(AnimName.DashAttack);
            }
            return;
        }
        if (State.IsAttacking && !State.CanSwitchAttack)
        {
            return;
        }
        State.AttackIndex = State.IsAttacking ? State.AttackIndex % 3 + 1 : 1;
        State.IsAttacking = true;
        State.CanSwitchAttack = false;
        State.IsJumpAttack = !IsGround;
        Rigid.velocity = new Vector2(0, Rigid.velocity.y);
        Play(!IsGround ? AnimName.JumpAttack1 : State.AttackIndex == 1 ? AnimName.Attack1 : State.AttackIndex == 2 ? AnimName.Attack2 : AnimName.Attack3);
        HitFront();
    }

    /// <summary>
    /// Hits the nearest target within AttackRange in front of the chest and counts it in the combo.
    /// </summary>
    void HitFront()
    {
        var coll = Physics2D.CircleCast(HeartTrans.position + (IsFacingLeft ? Vector3.left : Vector3.right) * AttackRange, AttackRange, Vector2.zero, 0, AttackMask).collider;
        if (coll == null)
        {
            return;
        }
        if (coll.tag.Equals("E"))
        {
            coll.GetComponent<Enemy>().HitDam(PlayerDam, true);
        }
        else if (coll.tag.Equals("B"))
        {
            coll.GetComponent<BossTrigger>().Boss.HitDam(PlayerDam);
        }
        else if (coll.tag.Equals("O"))
        {
            coll.GetComponent<BaseObj>().OnHit();
        }
        else
        {
            return;
        }
        HitControl.Instance.AddHit();
    }

    /// <summary>
    /// The dash button: a fast, weightless run forward for DashTime, then DashDelay before the next.
    /// </summary>
    public void Dash()
    {
        if (!State.CanDash || IsUlti || IsLockDashAndJump || State.IsTakeHit)
        {
            return;
        }
        StopAttack();
        StartCoroutine(RunDash());
    }

    IEnumerator RunDash()
    {
        State.CanDash = false;
        State.IsDashing = State.CanDashAttack = true;
        Rigid.gravityScale = 0;
        Rigid.velocity = new Vector2(IsFacingLeft ? -DashSpeed : DashSpeed, 0);
        Play(AnimName.Dash);
        yield return new WaitForSeconds(DashTime);
        State.IsDashing = State.CanDashAttack = false;
        Rigid.gravityScale = DefaultGravity;
        Rigid.velocity = Vector2.zero;
        yield return new WaitForSeconds(DashDelay);
        State.CanDash = true;
    }

    /// <summary>
    /// The ultimate button, on the ground: five projectiles drop in front of the player and the
    /// button cools down.
    /// </summary>
    public void Ulti()
    {
        if (IsUlti || !IsGround || State.IsTakeHit || State.IsDashing)
        {
            return;
        }
        StopAttack();
        StartCoroutine(RunUlti());
    }

    IEnumerator RunUlti()
    {
        IsUlti = true;
        GameController.Instance.UltiCountDown.StartCountDown();
        Rigid.velocity = Vector2.zero;
        Play(AnimName.Ulti);
        for (int i = 1; i <= 5; i++)
        {
            PlayerBulletManager.Instance.Spawner.Spawn(PlayerBulletManager.Instance.Player1Ulti).GetComponent<Player1Ulti>()
                .Init(transform.position + new Vector3((IsFacingLeft ? -1.5f : 1.5f) * i, 6));
        }
        yield return new WaitForSeconds(AnimName.UltiDuration);
        IsUlti = false;
    }

    /// <summary>
    /// Ignored while dashing. Jump and dash are locked until the hit is over. A knockdown throws
    /// the player away from the hit (the killing hit, away from the side it faces) and stands it up
    /// again; at 0 HP the game offers the revive, or in endless its result.
    /// </summary>
    public void TakeDam(float dam)
    {
        var knock = Knowndown;
        Knowndown = false;
        if (State.IsDashing || CurHp <= 0)
        {
            return;
        }
        StopAttack();
        CurHp -= dam;
        PageManager.Instance.GamePage.UpdateHp(CurHp / Hp);
        State.IsTakeHit = IsLockDashAndJump = true;
        State.IsKnowndown = knock || CurHp <= 0;
        KnockdownToLeft = knock ? KnockdownToLeft : !IsFacingLeft;
        StartCoroutine(RunTakeDam());
    }

    IEnumerator RunTakeDam()
    {
        if (!State.IsKnowndown)
        {
            Play(AnimName.TakeDam);
            yield return new WaitForSeconds(GameHelper.GetAnimationLeng(SpinAni, AnimName.TakeDam));
        }
        else
        {
            Rigid.velocity = new Vector2(KnockdownToLeft ? -KnockSpeed : KnockSpeed, KnockSpeed);
            Play(AnimName.Knockdown);
            yield return new WaitForSeconds(AnimName.KnockdownDuration);
            Rigid.velocity = Vector2.zero;
            if (CurHp <= 0)
            {
                GameController.IsPlaying = false;
                if (GameController.PlayMode == PlayMode.Endless)
                {
                    PageManager.Instance.GamePopup.Show();
                    PageManager.Instance.GamePopup.SetPopupEndLessResult();
                }
                else
                {
                    PageManager.Instance.GamePopup.ShowRevive();
                }
                gameObject.SetActive(false);
                yield break;
            }
            Play(AnimName.StandUp);
            yield return new WaitForSeconds(GameHelper.GetAnimationLeng(SpinAni, AnimName.StandUp));
        }
        State.IsTakeHit = State.IsKnowndown = IsLockDashAndJump = false;
    }

    /// <summary>
    /// A hazard knocks the player back against its facing.
    /// </summary>
    public void PlayerHitObstacle(float dam)
    {
        KnockdownToLeft = !IsFacingLeft;
        Knowndown = true;
        TakeDam(dam);
    }

    /// <summary>
    /// Ends any attack, dash or ultimate at once.
    /// </summary>
    public void StopAttack()
    {
        StopAllCoroutines();
        State.IsAttacking = State.IsDashing = State.CanDashAttack = State.IsJumpAttack = IsUlti = false;
        State.CanDash = true;
        ResetComboWithSwitchAttack();
        Rigid.gravityScale = DefaultGravity;
    }

    /// <summary>
    /// The next attack starts the combo again at Attack1.
    /// </summary>
    public void ResetComboWithSwitchAttack()
    {
        State.AttackIndex = 0;
    }

    /// <summary>
    /// Only player 2's ultimate leaves a looping effect; the player is character 0.
    /// </summary>
    public void CheckRemoveEffectLoopPlayer2()
    {
    }

    public void SetVelocityY(float y)
    {
        Rigid.velocity = new Vector2(Rigid.velocity.x, y);
    }

    /// <summary>
    /// The fighter has a single armour, so there is none to put on.
    /// </summary>
    public void ChangeArmor()
    {
    }

    public void Revive()
    {
        GameController.Instance.RevivePlayer();
    }

    /// <summary>
    /// The dash attack's Dam event: its effect at the chest and a hit in front.
    /// </summary>
    public void CreateDashAttackEffectWithDam()
    {
        EffectManager.Instance.Spawner.Spawn(DashAttackEffect).position = HeartTrans.position;
        HitFront();
    }

    /// <summary>
    /// A Step event: a short step forward.
    /// </summary>
    public void MoveForward()
    {
        transform.position += (IsFacingLeft ? Vector3.left : Vector3.right) * StepLength;
    }

    /// <summary>
    /// Starts the clip from its beginning, even when it is the one playing, without looping.
    /// </summary>
    void Play(string ani)
    {
        SpinAni.loop = false;
        SpinAni.AnimationName = null;
        SpinAni.AnimationName = ani;
    }
}
