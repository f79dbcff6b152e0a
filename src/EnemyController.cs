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

    public virtual IEnumerator RunEnemyActions()
    {
        throw new System.NotImplementedException();
    }

    public virtual void StopAttack()
    {
        throw new System.NotImplementedException();
    }

    public virtual void EnableMove()
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// An attack trigger of this enemy touched the collider.
    /// </summary>
    public virtual void TriggerEnter(int triggerIndex, Collider2D collider2)
    {
        throw new System.NotImplementedException();
    }
}
