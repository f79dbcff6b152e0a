using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the zone page's zones, one child a zone.
/// </summary>
public class ZoneProgress : MonoBehaviour
{
    /// <summary>
    /// Opens zone (one-based): its gates show their states and become the zone page's Items.
    /// </summary>
    public void SetActive(int zone, bool active)
    {
        var items = PageManager.Instance.ZonePage.Items = new List<GateItem>(transform.GetChild(zone - 1).GetComponentsInChildren<GateItem>(true));
        foreach (var gate in items)
        {
            gate.UpdateState(zone - 1);
        }
    }
}
