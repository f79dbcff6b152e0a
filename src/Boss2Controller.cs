/*
 * Runs an endless boss attack cycle. The attack animation plays while NumHand Boss2Hand shots come
 * from the enemy bullet pool 0.7 seconds apart. After Delay, NumMissle Boss2Missle shots leave
 * from MissleTrans 0.3 seconds apart, and after another Delay the laser sweeps. HandDam and
 * MissileDam are static, so every instance shares them.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Drops hands on the player, fires homing missiles, then sweeps its laser.
/// </summary>
public class Boss2Controller : BossController
{
    public static float HandDam = 30, MissileDam = 20;
    public Transform Hand, Missle, MissleTrans;
    public Boss2Lazer Lazer;
    public int NumHand = 3, NumMissle = 3;
    public float LazerTime = 3, MaxAngle = 60, Delay = 1;

    /// <summary>
    /// A boss that dies in mid-sweep hides its laser with the stopped attack.
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        Lazer.gameObject.SetActive(false);
    }

    public override IEnumerator Attack()
    {
        while (true)
        {
            AniControl.SetAttackState();
            for (int i = 0; i < NumHand; i++)
            {
                EnemyManager.Instance.BulletSpawner.Spawn(Hand).GetComponent<Boss2Hand>().StartMove();
                yield return new WaitForSeconds(0.7f);
            }
            AniControl.SetIdleState();
            yield return new WaitForSeconds(Delay);
            for (int i = 0; i < NumMissle; i++)
            {
                EnemyManager.Instance.BulletSpawner.Spawn(Missle).GetComponent<Boss2Missle>().Move(MissleTrans.position);
                yield return new WaitForSeconds(0.3f);
            }
            yield return new WaitForSeconds(Delay);
            Lazer.gameObject.SetActive(true);
            for (float t = 0; t < LazerTime; t += Time.deltaTime)
            {
                // The angle runs linearly from -MaxAngle to MaxAngle: with LazerTime 3 and
                // MaxAngle 60, t = 1.5 gives 0 degrees.
                Lazer.UpdateLine((2 * t / LazerTime - 1) * MaxAngle);
                yield return null;
            }
            Lazer.gameObject.SetActive(false);
            yield return new WaitForSeconds(Delay);
        }
    }
}
