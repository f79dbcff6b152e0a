using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using PathologicalGames;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static MapManager Instance;
    public ProCamera2D ProCam;
    public ProCamera2DNumericBoundaries ProCamBounds;
    /// <summary>
    /// Invisible side walls.
    /// </summary>
    public Transform LimitLeft, LimitRight;
    public Transform FinishMission;
    public SpawnPool Spawner;
    public List<PlatformMoveControl> Platforms;
    public GameObject CurMap, CurBackground;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Maps are numbered from 1 in each zone.
    /// </summary>
    public void LoadMap(int zone, int map)
    {
        throw new System.NotImplementedException();
    }

    public void ResetLimit(bool active)
    {
        throw new System.NotImplementedException();
    }

    public void UpdateLimitPos()
    {
        throw new System.NotImplementedException();
    }

    public void ResetBounds()
    {
        throw new System.NotImplementedException();
    }

    public void SetToMapBoundsWithSize(float size, bool reset)
    {
        throw new System.NotImplementedException();
    }

    public void KillTween()
    {
        throw new System.NotImplementedException();
    }
}
