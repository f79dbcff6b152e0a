using System.Collections.Generic;
using UnityEngine;

public class ZonePage : PageBase
{
    public List<GateItem> Items;
    public ZoneProgress Progress;
    public Sprite GateItemSelectSprite, GateItemDeselectSprite;
    public Color GateItemSelectColor, GateItemDeselectColor, GateItemLockColor;

    public void OnGateClick(GateItem gate)
    {
        throw new System.NotImplementedException();
    }
}
