using System.Collections;
using UnityEngine;

/// <summary>
/// Melee enemy whose hitbox is turned on by its attack animation's event.
/// </summary>
public class Enemy6Controller : EnemyController
{
    public EnemyMove Move;
    public GameObject TriggerAttack1;

    Coroutine _attackCorou;

    public override void Start()
    {
        base.Start();
        AttackDuration = GameHelper.GetAnimationLeng(Ani.Ani, "Attack");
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
        if (IsLive && State.IsNear && !State.IsDelayAttack && !State.IsTakeHit)
        {
            _attackCorou = StartCoroutine(Attack());
        }
    }

    public override void UpdateFacing()
    {
        Move.UpdateFacing();
    }

    /// <summary>
    /// Stands for the attack clip, then walks again; the next attack may come a second later.
    /// </summary>
    IEnumerator Attack()
    {
        Move.enabled = false;
        State.IsDelayAttack = State.IsAttaking = true;
        Ani.SetAttackState();
        yield return new WaitForSeconds(AttackDuration);
        State.IsAttaking = false;
        Move.enabled = true;
        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }

    public void EnableTriggerAttack()
    {
        TriggerAttack1.SetActive(true);
    }

    public override void StopAttack()
    {
        State.IsAttaking = false;
        if (_attackCorou != null)
        {
            StopCoroutine(_attackCorou);
        }
    }

    public override void EnableMove()
    {
        Move.enabled = true;
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }
}
