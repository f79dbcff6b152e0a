/// <summary>
/// Platform sizes; each value indexes MapManager's MovePlatforms and StaticPlatforms arrays.
/// </summary>
public enum PlatformType
{
    L, S, M
}
