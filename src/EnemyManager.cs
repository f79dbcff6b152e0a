using PathologicalGames;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    public static EnemyManager Instance;
    public SpawnPool EnemySpawner;
    public SpawnPool BulletSpawner;

    void Awake()
    {
        Instance = this;
    }

    public Transform SpawnEnemy(int type)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// type is the boss prefab's index.
    /// </summary>
    public Transform SpawnBoss(int type)
    {
        throw new System.NotImplementedException();
    }

    public Transform SpawnBullet3()
    {
        throw new System.NotImplementedException();
    }

    public Transform SpawnBullet4()
    {
        throw new System.NotImplementedException();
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
