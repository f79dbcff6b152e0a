/*
 * Saved laser hazard: MapManager.LoadMap spawns a LaserObj here with these swing values.
 */
using UnityEngine;

[System.Serializable]
public class LaserObjData
{
    public Vector3 Position;
    public float AngleSpeed;
    public float MaxAngle;
}
