using DG.Tweening;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the regular enemies: animation, state, HP bar and the attack flow.
/// </summary>
public class EnemyController : Enemy
{
    public EnemyAnimation Ani;
    public EnemyState State;
    public HpBar HpBar;
    public Vector3 HpbarPosition;
    public float AttackDuration;
    /// <summary>
    /// What a hit of its attack hitbox takes from the player.
    /// </summary>
    public float Dam = 10;

    Coroutine _takeHitCorou;

    /// <summary>
    /// Each appearance starts fresh, with attacks held until RunEnemyActions has run.
    /// </summary>
    public override void OnEnable()
    {
        base.OnEnable();
        State.IsAttaking = State.IsTakeHit = State.IsNear = false;
        State.IsDelayAttack = true;
        HpBar.UpdateProgress(1);
        StartCoroutine(RunEnemyActions());
    }

    public virtual IEnumerator RunEnemyActions()
    {
        State.IsDelayAttack = false;
        yield break;
    }

    public virtual void StopAttack()
    {
    }

    public virtual void EnableMove()
    {
    }

    /// <summary>
    /// An attack trigger of this enemy touched the collider.
    /// </summary>
    public virtual void TriggerEnter(int triggerIndex, Collider2D collider2)
    {
        PlayerController.Instance.TakeDam(Dam);
    }

    public override void HitDam(float dam, bool backDam = false)
    {
        if (IsLive)
        {
            base.HitDam(dam, backDam);
            HpBar.UpdateProgress(CurHp / Hp);
            ItemManager.Instance.SpawnHpUp(transform.position + HpbarPosition, -(int)dam);
            EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EnemyTakeHit).position = transform.position;
        }
    }

    /// <summary>
    /// A hit flashes and staggers the enemy where it stands.
    /// </summary>
    public override void EnemyHitDamAnimation()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyTakeHit);
        Ani.Render.material.DOColor(Color.white, "_Black", 0.1f).SetLoops(2, LoopType.Yoyo);
        EnemyKnockdown(0);
    }

    /// <summary>
    /// Stops the attack and throws the enemy point units away from the player, no further than
    /// against the arena's walls; it moves and may attack again half a second later.
    /// </summary>
    public override void EnemyKnockdown(float point)
    {
        if (IsLive)
        {
            if (_takeHitCorou != null)
            {
                StopCoroutine(_takeHitCorou);
            }
            _takeHitCorou = StartCoroutine(TakeHit(point));
        }
    }

    IEnumerator TakeHit(float point)
    {
        State.IsTakeHit = true;
        StopAttack();
        Ani.SetIdleState();
        var x = Trans.position.x + (PlayerTrans.position.x > Trans.position.x ? -point : point);
        Trans.DOMoveX(Mathf.Clamp(x, PlayerController.LimitLeftPos + 1, PlayerController.LimitRightPos - 1), 0.3f);
        yield return new WaitForSeconds(0.5f);
        State.IsTakeHit = State.IsDelayAttack = false;
        EnableMove();
    }

    /// <summary>
    /// The dead enemy goes back to the pool.
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        EnemyManager.Instance.EnemySpawner.Despawn(Trans);
    }
}
