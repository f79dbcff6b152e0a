/*
 * Melee enemy that takes damage only when hit from behind. Like the other walkers, it attacks
 * whenever near with no delay pending, but each attack also lunges the body forward with a physics
 * force. CallReAttack restores movement after the attack animation and clears the delay a second
 * later. HitDam checks which side the player stands on. A hit from behind subtracts health,
 * updates the health bar and shows a damage number and hit effect. A frontal hit flagged with
 * backDam bounces the player back and interrupts the player's attack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy2Controller : EnemyController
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

            // The force follows facing: (-200, 50) when facing left and (200, 50) when facing
            // right, a forward and slightly upward push.
            if (Move.IsFacingLeft)
            {
                Rigid.AddForce(new Vector2(-200, 50));
            }
            else
            {
                Rigid.AddForce(new Vector2(200, 50));
            }
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy2Attack);
        }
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
        yield return new WaitForSeconds(AttackDuration);
        Move.enabled = true;
        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }

    public override void EnableMove()
    {
        Move.enabled = true;
    }

    public override void HitDam(float dam, bool backDam)
    {
        if (IsLive)
        {
            // Facing left with the player to the right, or facing right with the player to the
            // left, means the player is behind this enemy; damage applies only in that case.
            if ((Move.IsFacingLeft && PlayerTrans.position.x > transform.position.x) || (!Move.IsFacingLeft && PlayerTrans.position.x < transform.position.x))
            {
                EnemyHitDamAnimation();
                if (CurHp > 0)
                {
                    CurHp -= dam;
                    if (CurHp <= 0)
                    {
                        EnemyDie();
                    }
                }
                // With Hp 50 and CurHp 30 the bar is set to 0.6.
                HpBar.UpdateProgress(CurHp / Hp);
                ItemManager.Instance.SpawnHpUp(transform.position + HpbarPosition, -(int)dam);
                Transform t = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EnemyTakeHit);
                t.transform.position = transform.position;
            }
            else if (backDam)
            {
                // The player's horizontal velocity is zeroed before the 200-unit push so existing
                // motion does not cancel the bounce. The push goes opposite to the way the player
                // faces.
                if (PlayerController.Instance.IsFacingLeft)
                {
                    PlayerController.Instance.Rigid.velocity = new Vector2(0, PlayerController.Instance.Rigid.velocity.y);
                    PlayerController.Instance.Rigid.AddForce(new Vector2(200, 0));
                }
                else
                {
                    PlayerController.Instance.Rigid.velocity = new Vector2(0, PlayerController.Instance.Rigid.velocity.y);
                    PlayerController.Instance.Rigid.AddForce(new Vector2(-200, 0));
                }
                PlayerController.Instance.StopAttack();
                // TakeDam receives 0, so the bounce carries no damage amount.
                PlayerController.Instance.TakeDam(0);
            }
        }
    }
}
