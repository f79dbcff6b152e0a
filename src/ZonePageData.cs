using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zones and gates; indices are zero-based. Each unlock saves them to PlayerPrefs.
/// </summary>
[System.Serializable]
public class ZonePageData
{
    public const string PrefKey = "ZonePageDt";
    public List<ZoneInfor> ZoneData = new List<ZoneInfor>();

    public GateInfor GetGateInfor(int zone, int gate)
    {
        return ZoneData[zone].Gates[gate];
    }

    public void UnlockGate(int zone, int gate)
    {
        ZoneData[zone].Gates[gate].GateState = 1;
        Save();
    }

    /// <summary>
    /// Opens the zone with its first gate unlocked.
    /// </summary>
    public void UnlockZone(int zone)
    {
        ZoneData[zone].IsOpen = true;
        if (ZoneData[zone].Gates[0].GateState <= 0)
        {
            ZoneData[zone].Gates[0].GateState = 1;
        }
        Save();
    }

    void Save()
    {
        PlayerPrefs.SetString(PrefKey, JsonUtility.ToJson(this));
    }
}
