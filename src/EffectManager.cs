/*
 * Holds one effect pool and its effect prefabs behind a static Instance set in Awake;
 * EnemyController spawns hit effects from Spawner directly, and DespawnAll empties the pool.
 */
using PathologicalGames;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public static EffectManager Instance;
    public SpawnPool Spawner;
    public Transform EDieEffect1, EDieEffect2, EDieEffect3, BDieEffect, JumpFx, EnemyTakeHit, EnemyAppear;

    void Awake()
    {
        Instance = this;
    }

    public void SpawnAppearEffectEnemy(EnemyType type, Vector3 groundPoint)
    {
        Spawner.Spawn(EnemyAppear).position = groundPoint;
    }

    public void DespawnAll()
    {
        Spawner.DespawnAll();
    }
}
