using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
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
    /// <summary>
    /// The finish of a map without a boss, placed at its CheckpointOB.
    /// </summary>
    public Transform FinishMission;
    public SpawnPool Spawner;
    public List<PlatformMoveControl> Platforms;
    public GameObject CurMap, CurBackground;
    /// <summary>
    /// Map object prefabs; the arrays are indexed by PlatformType, CheckPointType and DecoType.
    /// </summary>
    public Transform Box, Barrel, Saw, TrapY, LaserObj, Arena;
    public Transform[] MovePlatforms, StaticPlatforms, CheckPoints, Decos;
    private List<SceneInforObj> _arenas = new List<SceneInforObj>();

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Reaching the finish with every arena cleared completes the level, as a boss's death does.
    /// </summary>
    void Update()
    {
        if (FinishMission.gameObject.activeSelf && PlayerController.Instance.transform.position.x >= FinishMission.position.x && !_arenas.Exists(a => a.gameObject.activeSelf))
        {
            FinishMission.gameObject.SetActive(false);
            PageManager.Instance.GamePopup.SetGameComlete();
            GameController.UnlockLevel();
        }
    }

    /// <summary>
    /// Maps are numbered from 1 in each zone and start at the origin, where the player is put. Each
    /// object is named after its prefab and put under CurMap, the way MapObjectData.SaveMap reads a
    /// map.
    /// </summary>
    public void LoadMap(int zone, int map)
    {
        var data = JsonUtility.FromJson<MapObjectData>(Resources.Load<TextAsset>("Maps/Map_" + zone + "_" + map).text);
        Platforms.Clear();
        _arenas.Clear();
        CurMap.SetActive(true);
        CurBackground.SetActive(true);
        FinishMission.gameObject.SetActive(false);
        UseBounds(false);
        PlayerController.Instance.transform.position = Vector3.zero;
        foreach (var b in data.Boxs)
        {
            Spawn(Box, b.Position).localScale = b.Scale;
        }
        foreach (var b in data.Barrels)
        {
            Spawn(Barrel, b.Position).localScale = b.Scale;
        }
        foreach (var p in data.Platforms)
        {
            var t = Spawn(p.HasPath ? MovePlatforms[(int)p.Type] : StaticPlatforms[(int)p.Type], p.Position);
            t.localScale = p.Scale;
            if (p.HasPath)
            {
                t.GetComponent<DOTweenPath>().wps = p.Path;
                t.GetComponent<PlatformMoveControl>().ActiveMove(p.Path);
            }
        }
        foreach (var s in data.Saws)
        {
            var saw = Spawn(Saw, s.Position).GetComponent<SawControl>();
            saw.transform.localScale = s.Scale;
            saw.GetComponent<DOTweenPath>().wps = s.Path;
            saw.MoveSpeed = s.Speed;
            saw.SawObj.GetComponent<ObjAutoRotate>().SetRotateSpeed(s.RotateSpeed);
            saw.ActivePath(s.Path.ToArray());
        }
        foreach (var s in data.Spikes)
        {
            var t = Spawn(TrapY, s.Position);
            t.eulerAngles = s.Rotation;
            t.GetComponent<BoxCollider2D>().size = s.BoxSize;
            t.GetComponent<BoxCollider2D>().offset = s.BoxOffset;
            for (var i = 0; i < s.ChildsPosition.Count; i++)
            {
                t.GetChild(i).position = s.ChildsPosition[i];
            }
        }
        foreach (var c in data.CheckPoints)
        {
            Spawn(CheckPoints[(int)c.Type], c.Position);
            if (c.Type == CheckPointType.CheckPoint)
            {
                FinishMission.position = c.Position;
                FinishMission.gameObject.SetActive(true);
            }
        }
        foreach (var d in data.Decos)
        {
            Spawn(Decos[(int)d.Type], d.Position);
        }
        foreach (var l in data.LaserObjs)
        {
            var laser = Spawn(LaserObj, l.Position).GetComponent<LaserObj>();
            laser.AngleSpeed = l.AngleSpeed;
            laser.MaxAngle = l.MaxAngle;
        }
        foreach (var s in JsonHelper.FromJson<SceneInfor>(Resources.Load<TextAsset>("Scenes/Scene_" + zone + "_" + map).text))
        {
            var arena = Spawn(Arena, s.Position).GetComponent<SceneInforObj>();
            arena.SceneInfor = s;
            arena.InitData();
            arena.ResetScene();
            _arenas.Add(arena);
        }
    }

    Transform Spawn(Transform prefab, Vector3 position)
    {
        var t = Spawner.Spawn(prefab);
        t.name = prefab.name;
        t.SetParent(CurMap.transform);
        t.position = position;
        return t;
    }

    /// <summary>
    /// Active walls keep the player in an arena; inactive ones leave the map's own walls to do it.
    /// </summary>
    public void ResetLimit(bool active)
    {
        LimitLeft.gameObject.SetActive(active);
        LimitRight.gameObject.SetActive(active);
        PlayerController.LimitLeftPos = float.MinValue;
        PlayerController.LimitRightPos = float.MaxValue;
    }

    /// <summary>
    /// Puts the walls and the player's limits at the sides of the arena being entered.
    /// </summary>
    public void UpdateLimitPos()
    {
        ResetLimit(true);
        var scene = SceneInforObj.CurScene;
        var pos = scene.transform.position;
        PlayerController.LimitLeftPos = pos.x + scene.SceneInfor.Left;
        PlayerController.LimitRightPos = pos.x + scene.SceneInfor.Right;
        LimitLeft.position = new Vector3(PlayerController.LimitLeftPos, pos.y);
        LimitRight.position = new Vector3(PlayerController.LimitRightPos, pos.y);
    }

    /// <summary>
    /// The camera keeps to the boundaries just set.
    /// </summary>
    public void ResetBounds()
    {
        UseBounds(true);
    }

    /// <summary>
    /// Releases the camera and the player to the whole map and gives the camera back its distance
    /// (a perspective camera zooms by its z).
    /// </summary>
    public void SetToMapBoundsWithSize(float size, bool reset)
    {
        UseBounds(false);
        ResetLimit(false);
        var pos = ProCam.transform.position;
        ProCam.transform.position = new Vector3(pos.x, pos.y, size);
        if (reset)
        {
            ProCam.Reset(true, true, true);
        }
    }

    void UseBounds(bool use)
    {
        ProCamBounds.UseTopBoundary = ProCamBounds.UseBottomBoundary = ProCamBounds.UseLeftBoundary = ProCamBounds.UseRightBoundary = use;
    }

    /// <summary>
    /// Stops the moving platforms, so riders can be taken off them.
    /// </summary>
    public void KillTween()
    {
        foreach (var p in Platforms)
        {
            p.Move.DOKill();
        }
    }
}
