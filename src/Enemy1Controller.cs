/*
 * Melee enemy that walks with EnemyMove and attacks whenever its state says the player is near and
 * no attack delay is pending. Attack freezes movement, sets the delay flag and plays the attack
 * animation, whose EndAttack event activates the attack trigger. CallReAttack then restores
 * movement once the animation length has passed and clears the delay one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy1Controller : EnemyController
{
    public EnemyMove Move;
    public GameObject TriggerAttack1;
    Coroutine _callReAttackCorou;
    public override void Start()
    {
        base.Start();
        AttackDuration = GameHelper.GetAnimationLeng(Ani.Ani, "Attack");
        Move = GetComponent<EnemyMove>();
    }
    public override IEnumerator RunEnemyActions()
    {
        Move.enabled = false;
        // Holding the delay flag during the one-second idle keeps Update from starting an attack
        // before the base actions run.
        State.IsDelayAttack = true;
        Ani.SetIdleState();
        yield return new WaitForSeconds(1);
        yield return base.RunEnemyActions();
        Move.enabled = true;
    }
    public override void Update()
    {
        if (IsLive && State.IsNear && !State.IsDelayAttack)
        {
            Attack();
        }
    }

    public override void UpdateFacing()
    {
        Move.UpdateFacing();
    }


    public void Attack()
    {
        if (!State.IsAttaking && !State.IsTakeHit)
        {
            Move.enabled = false;
            State.IsDelayAttack = true;
            Ani.SetAttackState();
            _callReAttackCorou = StartCoroutine(CallReAttack());
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy1Attack.Clip, 1f);
        }

    }
    public override void StopAttack()
    {
        State.IsAttaking = false;
        if( _callReAttackCorou != null)
        {
            StopCoroutine(_callReAttackCorou);
        }
    }
    public IEnumerator CallReAttack()
    {
        // With a 0.8-second attack animation, the enemy moves again at 0.8 seconds and may attack
        // again at 1.8 seconds.
        yield return new WaitForSeconds(AttackDuration);
        Move.enabled = true;
        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }
    public override void EnableMove()
    {
        Move.enabled = true;
    }
}
