/*
 * Pool of player projectiles; the player spawns five Player1Ulti from it per ultimate.
 */
using PathologicalGames;
using UnityEngine;

public class PlayerBulletManager : MonoBehaviour
{
    public static PlayerBulletManager Instance;
    public SpawnPool Spawner;
    public Transform Player1Ulti;

    void Awake()
    {
        Instance = this;
    }
}
