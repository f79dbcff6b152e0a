/// <summary>
/// Values 0 to 6; EnemyManager.Enemies holds one prefab per value.
/// </summary>
public enum EnemyType
{
    Enemy1, Enemy2, Enemy3, Enemy4, Enemy5, Enemy6, Enemy7
}
