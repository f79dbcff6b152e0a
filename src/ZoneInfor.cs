/*
 * Saved zone state: open flag and gates, indexed from zero by ZonePageData.
 */
using System.Collections.Generic;

[System.Serializable]
public class ZoneInfor
{
    public bool IsOpen;
    public List<GateInfor> Gates;
}
