using PathologicalGames;
using UnityEngine;

public class PlayerBulletManager : MonoBehaviour
{
    public static PlayerBulletManager Instance;
    public SpawnPool Spawner;

    void Awake()
    {
        Instance = this;
    }
}
