using System.Collections;
using UnityEngine;

/// <summary>
/// An enemy's shot: flies at Velocity and hurts the player it touches; gone after LifeTime.
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public Vector2 Velocity;
    public float Speed;
    public float Dam = 10;
    public float LifeTime = 3;

    void OnEnable()
    {
        StartCoroutine(AutoRemove());
    }

    IEnumerator AutoRemove()
    {
        yield return new WaitForSeconds(LifeTime);
        EnemyManager.Instance.BulletSpawner.Despawn(transform);
    }

    void Update()
    {
        transform.position += (Vector3)(Velocity * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            PlayerController.Instance.TakeDam(Dam);
            EnemyManager.Instance.BulletSpawner.Despawn(transform);
        }
    }
}
