using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One arena: camera bounds and zoom relative to Position, and its waves.
/// </summary>
[System.Serializable]
public class SceneInfor
{
    public float Top, Bottom, Left, Right, TargetZoom;
    public Vector3 Position;
    public List<WaveInfor> Waves;
}
