/// <summary>
/// Per-enemy flags that EnemyController and EnemyMove set and read.
/// </summary>
[System.Serializable]
public class EnemyState
{
    public bool IsDelayAttack;
    public bool IsNear;
    public bool IsAttaking;
    public bool IsTakeHit;
}
