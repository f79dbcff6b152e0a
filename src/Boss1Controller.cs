using System.Collections;
using UnityEngine;

/// <summary>
/// Slams with its hands on the Attack animation's events, then sweeps its lasers.
/// </summary>
public class Boss1Controller : BossController
{
    public GameObject RightHand, LeftHand;
    public Boss1Lazer[] Lazers;
    public float HandDam = 30, LazerTime = 3, MaxAngle = 60, Delay = 1;

    public void AttackRightHand()
    {
        Hit(RightHand);
    }

    public void AttackLeftHand()
    {
        Hit(LeftHand);
    }

    /// <summary>
    /// Enabling a hand's hitbox again opens its short hit window.
    /// </summary>
    void Hit(GameObject hand)
    {
        hand.SetActive(false);
        hand.SetActive(true);
    }

    /// <summary>
    /// A hand hit knocks the player down, away from the hand.
    /// </summary>
    public override void TriggerEnter(int triggerIndex, Transform trigger)
    {
        PlayerController.KnockdownToLeft = trigger.position.x > PlayerController.Instance.transform.position.x;
        PlayerController.Knowndown = true;
        PlayerController.Instance.TakeDam(HandDam);
    }

    /// <summary>
    /// A boss that dies in mid-sweep hides its lasers with the stopped attack.
    /// </summary>
    public override void EnemyDie()
    {
        base.EnemyDie();
        foreach (var lazer in Lazers)
        {
            lazer.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The hands' attack clip, then the lasers sweeping from -MaxAngle to MaxAngle (mirrored) over LazerTime, each
    /// followed by Delay.
    /// </summary>
    public override IEnumerator Attack()
    {
        while (true)
        {
            AniControl.SetAttackState();
            yield return new WaitForSeconds(GameHelper.GetAnimationLeng(AniControl.Ani, "Attack"));
            AniControl.SetIdleState();
            yield return new WaitForSeconds(Delay);
            foreach (var lazer in Lazers)
            {
                lazer.gameObject.SetActive(true);
            }
            for (float t = 0; t < LazerTime; t += Time.deltaTime)
            {
                var angle = (2 * t / LazerTime - 1) * MaxAngle;
                for (int i = 0; i < Lazers.Length; i++)
                {
                    Lazers[i].UpdateLine(i == 0 ? angle : -angle);
                }
                yield return null;
            }
            foreach (var lazer in Lazers)
            {
                lazer.gameObject.SetActive(false);
            }
            yield return new WaitForSeconds(Delay);
        }
    }
}
