/*
 * Base enemy component that holds the health and life state every subclass shares. Damage goes
 * through HitDam, which plays the hit reaction and subtracts from CurHp until it reaches zero.
 * EnemyDie then marks the enemy dead once, lowers the wave's enemy count and spawns a death effect
 * chosen by EnemyIndex. OnEnable restores life and full health whenever the object is enabled, and
 * the remaining virtual hooks are empty for subclasses to fill.
 */
using System;
using FxPro;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float UpDistance;
    [Header("Enemy Infor")]
    [Tooltip("Loại enemy")]
    public EnemyType EType;

    [Tooltip("Máu enemy")]
    public float Hp;

    [Tooltip("Index Dam")]
    public int EnemyIndex;
    public bool IsLive;


    public float CurHp;

    //Rigidbody
    [HideInInspector]
    public Rigidbody2D Rigid;

    [HideInInspector]
    public Transform PlayerTrans;
    [HideInInspector]
    public Transform Trans;
    public virtual void Awake()
    {
        Trans = transform;
        Rigid = GetComponent<Rigidbody2D>();
    }

    public virtual void Start()
    {
        // PlayerTrans stays null until Start has run, so code that runs earlier cannot use it.
        PlayerTrans = PlayerController.Instance.transform;
    }

    public virtual void OnEnable()
    {
        // Runs on every enable, so an object that is disabled and enabled again comes back alive
        // with CurHp equal to Hp.
        IsLive = true;
        CurHp = Hp;
    }

    public virtual void Update()
    {
    }

    public virtual void HitDam(float dam, bool backDam = false) 
    {
        if (IsLive)
        {
            EnemyHitDamAnimation();
            // The CurHp guard ignores damage once health has reached zero. backDam is not used in
            // this base version.
            if(CurHp > 0)
            {
                CurHp -= dam;
                if (CurHp <= 0)
                {
                    EnemyDie();
                }
            }
        }
    }
    public void KillEnemy()
    {
        EnemyDie();
    }
    public virtual void EnemyDie()
    {
        // The IsLive guard makes repeat calls harmless, so KillEnemy on an enemy that is already
        // dead does not lower the wave count a second time.
        if (!IsLive)
        {
            return;
        }
        IsLive = false;
        GameController.NumberOfEnermyOfWave--;
        CreateDieEffect();
    }
    public void CreateDieEffect()
    {
        Transform t;
        // EnemyIndex 0 to 2 share the first effect, 3 uses the second, and 4 or higher uses the
        // third.
        if(EnemyIndex <= 2)
        {
            t = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EDieEffect1);
        }
        else if(EnemyIndex == 3)
        {
            t = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EDieEffect2);
        }
        else
        {
            t = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EDieEffect3);
        }
        t.transform.position = transform.position;
    }
    public virtual void EnemyHitDamAnimation()
    {
    }
    public virtual void EnemyKnockdown(float point)
    {
    }
    public virtual void UpdateFacing()
    {
    }
}
