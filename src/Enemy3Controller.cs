/*
 * Ranged enemy that aims a gun at the player and fires bullets on a cycle. Between attacks, Update
 * eases Angle.z toward the direction of the player's heart, clamps it to plus or minus 30 degrees
 * and feeds it to a Spine transform constraint. Attack then starts the attack animation, whose
 * EndAttack event calls SpawnBullet to fire along the current angle. CallReAttack ends the attack
 * after AimTime and holds a two-second cooldown, during which the aim keeps tracking.
 */
using System.Collections;
using System.Collections.Generic;
using FxPro;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy3Controller : EnemyController
{
    public Transform HeadGun;
    public Transform Center;
    public Vector3 Angle;
    public EnemyMove Move;
    public GameObject TriggerAttack1;

    TransformConstraint _myConstraint;
    Coroutine _callReAttackCorou;
    Vector2 _direct;

    public float AimTime = 1;
    public int SpeedFollow = 1;

    public override void Start()
    {
        base.Start();
        AttackDuration = GameHelper.GetAnimationLeng(Ani.Ani, "Attack");
        Move = GetComponent<EnemyMove>();
        // IsNear is set once here; Update in this class does not check it.
        State.IsNear = true;

        _myConstraint = Ani.Ani.skeleton.FindTransformConstraint("adsd");
    }

    public override IEnumerator RunEnemyActions()
    {
        Ani.SetIdleState();
        yield return new WaitForSeconds(1);
        yield return base.RunEnemyActions();
    }
    public override void Update()
    {
        // Attack sets IsAttaking at once, so aiming freezes while an attack plays. It resumes
        // during the cooldown, when Attack does nothing.
        if (IsLive && !State.IsTakeHit && !State.IsAttaking)
        {
            Attack();
            Vector2 direct = PlayerController.Instance.HeartTrans.position - Center.position;
            direct = direct.normalized;
            
            // When the player is within 1 unit on both axes, the constraint mix is zeroed and
            // Angle.z keeps its previous value.
            if(Mathf.Abs(PlayerTrans.position.x - Trans.position.x) < 1 && Mathf.Abs(PlayerTrans.position.y - Trans.position.y) < 1)
            {
                _myConstraint.RotateMix = 0;
                return;
            }
                
            // Facing left mirrors the x component so the angle stays relative to the gun's side,
            // and the result is negated. Facing right with direction (0.707, 0.707) targets -45
            // degrees; the Lerp approaches it at deltaTime times SpeedFollow per frame, and the
            // clamp below then holds it at -30.
            if (Move.IsFacingLeft)
            {
                Angle.z = Mathf.Lerp(Angle.z, -Mathf.Atan2(direct.y, -direct.x) * Mathf.Rad2Deg, Time.deltaTime * SpeedFollow);
            }
            else
            {
                Angle.z = Mathf.Lerp(Angle.z, -Mathf.Atan2(direct.y, direct.x) * Mathf.Rad2Deg, Time.deltaTime * SpeedFollow);
            }
            
            if(Angle.z > 30)
            {
                Angle.z = 30;
            }
            else if(Angle.z < -30)
            {
                Angle.z = -30;
            }
            // The clamped degrees are converted to radians, so -30 becomes about -0.52 as the mix
            // value.
            _myConstraint.RotateMix = Angle.z * Mathf.Deg2Rad;
        }
    }

    public override void UpdateFacing()
    {
        Move.UpdateFacing();
    }

    public void Attack()
    {
        if (!State.IsAttaking && !State.IsDelayAttack)
        {
            State.IsAttaking = true;
            Ani.SetAttackState();
            _callReAttackCorou = StartCoroutine(CallReAttack());
            SoundController.PlaySoundEffect(SoundController.Instance.Enemy3Attack);
        }

    }
    public override void StopAttack()
    {
        State.IsAttaking = false;
        if (_callReAttackCorou != null)
        {
            StopCoroutine(_callReAttackCorou);
        }
    }
    public void SpawnBullet()
    {
        EnemyBullet b = EnemyManager.Instance.SpawnBullet3().GetComponent<EnemyBullet>();
        b.transform.position = HeadGun.position;
        // Undoes the negation from Update. Angle.z of -30 gives rad 0.52, so facing right the
        // direction is (0.87, 0.5), forward and up; facing left, the x becomes -0.87.
        float rad = -Angle.z * Mathf.Deg2Rad;
        if(Move.IsFacingLeft)
        {
            _direct.x = -Mathf.Cos(rad);
            _direct.y = Mathf.Sin(rad);
            b.Velocity = _direct * b.Speed;
        }
        else
        {
            _direct.x = Mathf.Cos(rad);
            _direct.y = Mathf.Sin(rad);
            b.Velocity = _direct * b.Speed;
        }
    }
    public IEnumerator CallReAttack()
    {
        // With the default AimTime of 1 plus the two-second cooldown, a new shot can start about
        // every 3 seconds.
        yield return new WaitForSeconds(AimTime);
        State.IsDelayAttack = true;
        Ani.SetIdleState();
        State.IsAttaking = false;
        Move.UpdateFacing();
        yield return new WaitForSeconds(2);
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
