/*
 * Heavy melee enemy that walks with EnemyMove and attacks whenever near with no delay pending. Its
 * recovery after an attack is longer than the other walkers'. Its hits knock the player down:
 * TriggerEnter records which way the player should fall, then passes the contact on to the base
 * handler. It also plays its own hit flash toward white and leaves EnemyKnockdown empty.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy5Controller : EnemyController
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
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy5Attack);
        }
    }

    public override void EnemyHitDamAnimation()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyTakeHit);
        // The _Black colour goes to white and back over 0.2 seconds, without killing earlier
        // tweens or resetting the colour first.
        Ani.Render.material.DOColor(Color.white, "_Black", 0.1f).SetLoops(2, LoopType.Yoyo);
    }

    public override void EnemyKnockdown(float point)
    {
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }
    public override void StopAttack()
    {
        State.IsAttaking = false;
        if (_callReAttackCorou != null)
        {
            StopCoroutine(_callReAttackCorou);
        }
    }
    public IEnumerator CallReAttack()
    {
        // With a 1-second attack animation, the enemy goes idle at 1 second, walks again at 2 and
        // may attack again at 3.
        yield return new WaitForSeconds(AttackDuration);
        Ani.SetIdleState();
        yield return new WaitForSeconds(1);
        Move.enabled = true;
        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }
    public override void EnableMove()
    {
        Move.enabled = true;
    }
    public override void TriggerEnter(int triggerIndex, Collider2D collider2)
    {
        // An enemy to the right of the player knocks the player to the left, and otherwise to the
        // right. Both knockdown flags are set before the base handler runs.
        if (transform.position.x > PlayerController.Instance.transform.position.x)
        {
            PlayerController.KnockdownToLeft = true;
        }
        else
        {
            PlayerController.KnockdownToLeft = false;
        }
        PlayerController.Knowndown = true;
        base.TriggerEnter(triggerIndex, collider2);
    }
}
