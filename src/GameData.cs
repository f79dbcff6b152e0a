/// <summary>
/// The player's progress, kept in memory.
/// </summary>
public class GameData
{
    public const int NumZone = 2;
    public static GameData Instance = new GameData();
    public static ComboData ComboData = new ComboData();
    public static bool FinishTutorial;
    /// <summary>
    /// The soul wallet (GameController.NumSoul counts the current run's souls).
    /// </summary>
    public static int NumSoul;

    public ZonePageData ZonePageDt = new ZonePageData();

    /// <summary>
    /// A negative delta spends souls.
    /// </summary>
    public static void AddNumSouls(int delta)
    {
        NumSoul += delta;
    }
}
