/*
 * Flying enemy that fires an aimed shot after each flight leg. When EnemyFly reports a finished
 * move, Attack locks a direction toward the player's heart and shows a line from the gun point 30
 * units along it. CallReAttack then tints the line toward AttackColor over the length of the
 * attack animation, fires a bullet along the locked direction, restarts movement and clears the
 * delay a second later. Any hit cancels a shot in progress and nudges the enemy half a unit away
 * from the player.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy4Controller : EnemyController
{
    public EnemyFly Move;
    public LineRenderer Line;
    public Transform AttackTrans;

    public Color NormalColor, AttackColor;

    Vector3 _targetPosition;
    Vector3 _direct;
    Coroutine _corattack;
    public override void Awake()
    {
        base.Awake();
        Move = GetComponent<EnemyFly>();
        // This subscription makes every completed flight start an attack; Attack ignores the call
        // while already attacking or dead.
        Move.OnMoveComplete += Attack;
    }
    public override void OnEnable()
    {
        base.OnEnable();
        // AttackDuration is set only in Start, which runs after the first OnEnable, so movement is
        // reset only on later re-enables.
        if(AttackDuration > 0)
        {
            Move.ResetMove();
        }
    }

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
        // While attacking, the line's start follows AttackTrans as the enemy moves, and its end
        // stays on the locked target.
        if(IsLive && State.IsAttaking)
        {
            ViewLazerDetect();
        }
    }

    public void Attack()
    {
        if (!State.IsAttaking && IsLive)
        {
            State.IsDelayAttack = true;
            State.IsAttaking = true;
            _direct = PlayerController.Instance.HeartTrans.position - AttackTrans.position;
            _direct.Normalize();
            // The aim is fixed at this point; the line and the bullet do not follow a player who
            // moves afterwards.
            _targetPosition = AttackTrans.position + (_direct * 30);
            ViewLazerDetect();
            Line.enabled = true;
            Line.material.color = NormalColor;
            Ani.SetAttackState();

            _corattack = StartCoroutine(CallReAttack());
        }
    }
    public IEnumerator CallReAttack()
    {
        Line.material.DOColor(AttackColor, AttackDuration).SetEase(Ease.Linear);
        // The shot fires 0.1 seconds before the tint ends, so with a 1.5-second animation the
        // bullet leaves at 1.4 seconds.
        yield return new WaitForSeconds(AttackDuration - 0.1f);
        Line.enabled = false;
        SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);

        EnemyBullet bullet = EnemyManager.Instance.SpawnBullet4().GetComponent<EnemyBullet>();
        bullet.transform.position = AttackTrans.position;
        bullet.Velocity = _direct * bullet.Speed;
        yield return new WaitForSeconds(0.02f);
        Move.ResetMove();
        State.IsAttaking = false;
        State.IsNear = false;

        yield return new WaitForSeconds(1);
        State.IsDelayAttack = false;
    }

    public override void HitDam(float dam, bool backDam)
    {
        base.HitDam(dam, backDam);

        // A hit during the charge stops CallReAttack before it fires, clears both flags and
        // restarts movement, so the next attack waits for the next finished flight.
        if (State.IsAttaking)
        {
            StopCoroutine(_corattack);
            State.IsAttaking = false;
            State.IsDelayAttack = false;
            Move.ResetMove();
            Line.enabled = false;
        }
        // Killing earlier transform tweens stops repeated hits from stacking nudges. The relative
        // move of 0.5 units over 0.2 seconds pushes the enemy away from the player.
        transform.DOKill();
        if (PlayerTrans.position.x > Trans.position.x)
        {
            Trans.DOMoveX(-0.5f, 0.2f, false).SetRelative(true);
        }
        else
        {
            Trans.DOMoveX(0.5f, 0.2f, false).SetRelative(true);
        }
    }

    public void ViewLazerDetect()
    {
        Line.SetPosition(0, AttackTrans.position);
        Line.SetPosition(1, _targetPosition);
    }

    public override void EnemyDie()
    {
        base.EnemyDie();
        Move.enabled = false;
    }
    /// <summary>
    /// Editor context-menu helper that deals 1 damage through the normal hit path.
    /// </summary>
    [ContextMenu("Test Hit Dam")]
    public void TestHitDam()
    {
        this.HitDam(1, false);
    }
}
