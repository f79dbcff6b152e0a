/// <summary>
/// Underlying values 0, 1, 2 in declared order: Shop, TV, CheckPoint.
/// </summary>
public enum CheckPointType
{
    Shop, TV, CheckPoint
}
