using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    public Vector2 Velocity;
    public float Speed;
}
