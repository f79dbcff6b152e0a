using PathologicalGames;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Instance;
    public SpawnPool EnemySpawner;
    public SpawnPool BulletSpawner;
    /// <summary>
    /// The prefabs: one an EnemyType, the bosses by index, and the shots of Enemy3 and Enemy4.
    /// </summary>
    public Transform[] Enemies, Bosses;
    public Transform Bullet3, Bullet4;

    void Awake()
    {
        Instance = this;
    }

    public Transform SpawnEnemy(int type)
    {
        return EnemySpawner.Spawn(Enemies[type]);
    }

    /// <summary>
    /// type is the boss prefab's index.
    /// </summary>
    public Transform SpawnBoss(int type)
    {
        return EnemySpawner.Spawn(Bosses[type]);
    }

    public Transform SpawnBullet3()
    {
        return BulletSpawner.Spawn(Bullet3);
    }

    public Transform SpawnBullet4()
    {
        return BulletSpawner.Spawn(Bullet4);
    }

    public void DespawnAllEnemies()
    {
        EnemySpawner.DespawnAll();
    }

    public void DespawnAllBullets()
    {
        BulletSpawner.DespawnAll();
    }
}
