using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The zones' gates. Items are the gates of the last zone opened, where levels get unlocked.
/// </summary>
public class ZonePage : PageBase
{
    public List<GateItem> Items;
    public ZoneProgress Progress;
    public Sprite GateItemSelectSprite, GateItemDeselectSprite;
    public Color GateItemSelectColor, GateItemDeselectColor, GateItemLockColor;
    GateItem _selected;

    /// <summary>
    /// An unlocked gate is selected and its level started; a locked one does nothing.
    /// </summary>
    public void OnGateClick(GateItem gate)
    {
        if (gate.transform.Find("Lock").gameObject.activeSelf)
        {
            return;
        }
        if (_selected != null)
        {
            _selected.DeselectGate();
        }
        _selected = gate;
        gate.SelectGate();
        GameController.Zone = gate.ZoneIndex + 1;
        GameController.Level = gate.GateIndex;
        GameController.PlayMode = PlayMode.MapMode;
        GameController.Instance.StartGame();
    }

    public void OnButtonEndlessClick()
    {
        GameController.PlayMode = PlayMode.Endless;
        Hide();
        GameController.Instance.StartGame();
    }
}
