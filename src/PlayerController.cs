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
    public Transform HeartTrans;
    public float DefaultGravity;
    public float PlayerDam;
    public bool IsGround;
    public bool IsUlti;
    public bool IsLockDashAndJump;
    public bool IsFacingLeft;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// mode 0 starts a map, 2 revives.
    /// </summary>
    public void InitPlayerInfor(int mode = 0)
    {
        throw new System.NotImplementedException();
    }

    public void TakeDam(float dam)
    {
        throw new System.NotImplementedException();
    }

    public void PlayerHitObstacle(float dam)
    {
        throw new System.NotImplementedException();
    }

    public void StopAttack()
    {
        throw new System.NotImplementedException();
    }

    public void ResetComboWithSwitchAttack()
    {
        throw new System.NotImplementedException();
    }

    public void CheckRemoveEffectLoopPlayer2()
    {
        throw new System.NotImplementedException();
    }

    public void SetVelocityY(float y)
    {
        Rigid.velocity = new Vector2(Rigid.velocity.x, y);
    }

    public void ChangeArmor()
    {
        throw new System.NotImplementedException();
    }

    public void Revive()
    {
        throw new System.NotImplementedException();
    }

    public void CreateDashAttackEffectWithDam()
    {
        throw new System.NotImplementedException();
    }

    public void MoveForward()
    {
        throw new System.NotImplementedException();
    }
}
