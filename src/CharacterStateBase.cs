/*
 * A serializable set of movement, attack, dash and hit flags plus two counters, with no logic.
 * Every bool starts false except CanDash, which starts true.
 */
using UnityEngine;


[System.Serializable]
public class CharacterStateBase {

	public bool IsMoveLeft;
	public bool IsMoveRight;
	public bool IsJumping;
	public bool IsFalling;
	public bool IsAttacking;
	public int CountAttack;
	public int AttackIndex;
	public bool IsDashing;
	public bool DelayDash;
	public bool CanSwitchAttack;
	public bool CanSwitchAttack3;
	public bool IsTakeHit;
	public bool IsJumpAttack;
	public bool CanDashAttack;
	public bool IsKnowndown;
	public bool JumpAttackHit;
	public bool EndDash;
	public bool CanMoveOnAttack;
	public bool CanDash = true;
	
}
