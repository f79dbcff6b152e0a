using System.Collections.Generic;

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
    /// A new start: ten locked gates a zone, zone 1 open with its first gate unlocked.
    /// </summary>
    public GameData()
    {
        for (int i = 0; i < NumZone; i++)
        {
            var zone = new ZoneInfor { Gates = new List<GateInfor>() };
            for (int j = 0; j < 10; j++)
            {
                zone.Gates.Add(new GateInfor());
            }
            ZonePageDt.ZoneData.Add(zone);
        }
        ZonePageDt.UnlockZone(0);
    }

    /// <summary>
    /// A negative delta spends souls.
    /// </summary>
    public static void AddNumSouls(int delta)
    {
        NumSoul += delta;
    }
}
