using UnityEngine;

/// <summary>
/// An enemy of a wave; Position is relative to the arena. In a boss wave Type is the boss index.
/// </summary>
[System.Serializable]
public class EnemyInfor
{
    public EnemyType Type;
    public Vector3 Position;
}
