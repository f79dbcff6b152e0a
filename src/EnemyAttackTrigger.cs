using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy's attack hitbox (TriggerAttack1): an animation event turns it on; it reports the
/// player it touches to its controller and switches itself off, at the latest 0.1 seconds on.
/// </summary>
public class EnemyAttackTrigger : MonoBehaviour
{
    public EnemyController Controller;
    public int TriggerIndex;

    void OnEnable()
    {
        StartCoroutine(DisableObject());
    }

    IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            gameObject.SetActive(false);
            Controller.TriggerEnter(TriggerIndex, coll);
        }
    }
}
