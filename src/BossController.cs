/*
 * Drives a boss enemy on top of the shared Enemy health logic. StartBoss runs only while the game
 * is playing: it resets the hit-flash colour and the boss health bar, then runs the appear
 * routine, which hands off to the Attack coroutine that subclasses supply. Each hit updates the
 * boss bar with the CurHp/Hp ratio and spawns a floating damage number. When health runs out,
 * every coroutine stops and an explosion sequence of about two to six seconds plays. After it, the
 * boss is removed, the remaining ordinary enemies are killed, and either the intro screen or the
 * game-complete screen is queued.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossController : Enemy
{
    public int BossIndex;
    public Transform Center;
    public EnemyAnimation AniControl;
    public Vector3 HpbarPosition;
    [SerializeField]
    protected LayerMask GroundCheck;
    [SerializeField]
    protected LayerMask PlayerCheck;

    /// <summary>
    /// Target colour of the hit-flash tween on the material's _Black property; the flash runs from
    /// black toward this dark grey and back.
    /// </summary>
    Color _hitColor = new Color(0.3f, 0.3f, 0.3f, 1);
    bool _isLoaded;
    public void StartBoss()
    {
        if (GameController.IsPlaying)
        {
            AniControl.Render.material.SetColor("_Black", Color.black);
            _isLoaded = true;
            PageManager.Instance.GamePage.ResetHpBarBoss(0);
            StartCoroutine(RunAppearAnimation());
        }
    }
    public override void Start()
    {
        base.Start();
        // Start runs after OnEnable has already copied Hp into CurHp, so both values are forced to
        // 2000 here whatever the inspector holds.
        CurHp = Hp = 2000;
    }
    public virtual IEnumerator RunAppearAnimation()
    {
        StartAttack();
        yield return null;
    }
    public virtual void StartAttack()
    {
        // StopAttack stops every coroutine on this object, so after this call only one Attack loop
        // can be running.
        StopAttack();
        StartCoroutine(Attack());
    }
    public virtual void StopAttack()
    {
        StopAllCoroutines();
    }
    public virtual void TriggerEnter(int triggerIndex,Transform trigger)
    {

    }
    public virtual IEnumerator Attack()
    {
        return null;
    }
    public override void HitDam(float dam, bool backDam = false)
    {
        if (IsLive)
        {
            base.HitDam(dam);
            // With Hp 2000 and CurHp 1500 the bar receives 0.75. backDam is not passed on to the
            // base method.
            PageManager.Instance.GamePage.UpdateHpBoss(CurHp / Hp);
            // The cast truncates toward zero, so 12.7 damage shows as -12.
            ItemManager.Instance.SpawnHpUp(transform.position + HpbarPosition, -(int)dam);
        }
    }
    public override void EnemyDie()
    {
        // Stopping coroutines first halts the running Attack loop before the explosion sequence
        // starts.
        StopAllCoroutines();
        StartCoroutine(ExplosiveBoss());
    }
    IEnumerator ExplosiveBoss()
    {
        // Twenty bursts with 0.1 to 0.3 seconds between them, so the sequence lasts about 2 to 6
        // seconds before removal.
        for (int i = 0; i < 20; i++)
        {
            AniControl.Render.material.SetColor("_Black", Color.black);
            AniControl.Render.material.DOColor(_hitColor, "_Black", 0.2f).SetLoops(2, LoopType.Yoyo);

            Transform effect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.EDieEffect1);
            // Each burst lands within 2 units of Center on both axes.
            effect.transform.position = Center.position + new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-2f, 2f));

            SoundController.PlaySoundEffect(SoundController.Instance.Boss1Explosive);

            yield return new WaitForSeconds(UnityEngine.Random.Range(0.1f, 0.3f));
        }
        DelayRemoveBoss();
    }
    public void DelayRemoveBoss()
    {
        if (gameObject.activeInHierarchy)
        {
            // A boss the spawner reports as spawned is handed back to it. Any other instance is
            // destroyed, which Unity applies at the end of the frame, so the lines below still
            // run.
            if (EnemyManager.Instance.EnemySpawner.IsSpawned(transform))
            {
                EnemyManager.Instance.EnemySpawner.Despawn(transform);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        SoundController.PlaySoundEffect(SoundController.Instance.BossDie);
        GameController.Score += 100;
        EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.BDieEffect).transform.position = transform.position;
        GameController.NumberOfEnermyOfWave--;
        GamePage.IsBossUpdate = false;
        PageManager.Instance.GamePage.BossHp.SetActive(false);
        // Only non-boss enemies are killed here; each one's EnemyDie lowers the wave count itself.
        foreach (Enemy e in SceneInforObj.CurScene.Enemies)
        {
            if (e.GetComponent<BossController>() == null)
            {
                e.KillEnemy();
            }
        }
        // Boss index 0 hides the control page and shows Intro4 after the death effect. Any other
        // index opens the game-complete popup instead.
        if (BossIndex == 0)
        {
            PageManager.Instance.ControlPage.Hide();
            PageManager.Instance.ShowBossDieEffect(() =>
            {
                PageManager.Instance.Intro4.gameObject.SetActive(true);
            });
        }
        else
        {
            PageManager.Instance.ShowBossDieEffect(() =>
            {
                PageManager.Instance.GamePopup.SetGameComlete();
            });

        }
        GameController.UnlockLevel();
    }
    public override void EnemyHitDamAnimation()
    {
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyTakeHit);
        // Killing running material tweens first stops rapid hits from stacking flashes. The colour
        // then goes from black to _hitColor and back in 0.2 seconds.
        AniControl.Render.material.DOKill();
        AniControl.Render.material.SetColor("_Black", Color.black);
        AniControl.Render.material.DOColor(_hitColor, "_Black", 0.1f).SetLoops(2, LoopType.Yoyo);
    }

    public Vector3 GetGroundPoint(Vector3 position)
    {
        // Casts 10 units straight down against the GroundCheck layers. From (3, 5) with ground at
        // y = 1 this returns (3, 1); with no ground in reach, the input position comes back
        // unchanged.
        var hit = Physics2D.Raycast(position, Vector2.down, 10, GroundCheck);
        if (hit.collider != null)
        {
            return hit.point;
        }
        return position;
    }
}
