using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's progress, kept in PlayerPrefs: the tutorial flag, the soul wallet and the zones.
/// </summary>
public class GameData
{
    public const int NumZone = 2;
    public static GameData Instance = new GameData();
    public static ComboData ComboData = new ComboData();

    public static bool FinishTutorial
    {
        get { return PlayerPrefs.GetInt("FinishTutorial") == 1; }
        set { PlayerPrefs.SetInt("FinishTutorial", value ? 1 : 0); }
    }

    /// <summary>
    /// The soul wallet (GameController.NumSoul counts the current run's souls).
    /// </summary>
    public static int NumSoul
    {
        get { return PlayerPrefs.GetInt("NumSoul"); }
        set { PlayerPrefs.SetInt("NumSoul", value); }
    }

    public ZonePageData ZonePageDt = new ZonePageData();

    /// <summary>
    /// The saved zones, else a new start: ten locked gates a zone, zone 1 open with its first gate
    /// unlocked.
    /// </summary>
    public GameData()
    {
        var saved = PlayerPrefs.GetString(ZonePageData.PrefKey);
        if (saved != "")
        {
            ZonePageDt = JsonUtility.FromJson<ZonePageData>(saved);
            return;
        }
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
