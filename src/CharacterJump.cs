/*
 * Starts a jump for the player. StartJump returns early unless PlayerController.Instance reports
 * ground contact and the controller has neither IsUlti nor IsLockDashAndJump set. It then clears
 * attack state, plays the jump sound and the non-looping JumpUp animation, and restores default
 * gravity. It marks the player as jumping and off the ground, spawns a jump effect, and sets the
 * upward velocity to JumpForce.
 */
using Spine;
using UnityEngine;

public class CharacterJump : MonoBehaviour
{
    public float NumberOfJumps;
    public bool IsDoubleJump;
    protected PlayerController Controller;


    [Header("Jump Behaviour")]
    public float JumpHeight = 3;
    public float TimeJump = 0.2f;
    public float JumpForce = 1f;

    private void Awake()
    {
        // StartJump depends on this being a PlayerController on the same GameObject.
        Controller = GetComponent<PlayerController>();
    }

    public void StartJump()
    {
        if (!PlayerController.Instance.IsGround || Controller.IsUlti || Controller.IsLockDashAndJump) return;
        Controller.ResetComboWithSwitchAttack();
        if (!Controller.State.CanSwitchAttack) Controller.State.CanSwitchAttack = true;
        Controller.CheckRemoveEffectLoopPlayer2();
        Controller.State.IsAttacking = false;
        SoundController.PlaySoundEffect(SoundController.Instance.Jump);
        Controller.SpinAni.loop = false;
        Controller.SpinAni.AnimationName = Controller.AnimName.JumpUp;
        Controller.Rigid.gravityScale = Controller.DefaultGravity;
        Controller.State.IsJumping = true;
        // Clearing the ground flag makes further StartJump calls return early until ground contact
        // is reported again.
        PlayerController.Instance.IsGround = false;
        Controller.State.IsAttacking = false;
        var effect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.JumpFx);
        // Casts 1 unit downward against GroundMask. Only on a hit is the effect moved to 0.1 above
        // the hit point; otherwise it stays where the spawner placed it.
        RaycastHit2D hitGround = Physics2D.Raycast(transform.position, Vector2.down, 1f,Controller.GroundMask);
        if (hitGround.collider != null)
        {
            effect.position = hitGround.point + new Vector2(0, 0.1f);
        }


        Controller.ResetComboWithSwitchAttack();
        Controller.SetVelocityY(JumpForce);
    }
}
