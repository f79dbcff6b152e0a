/*
 * Records a hand-built level into a ScriptableObject asset. SaveMap first empties every list, then
 * walks the direct children of the given map. It sorts each child into one list by its name and
 * copies its world position plus the data that kind needs, such as scale, collider shape,
 * DOTweenPath waypoints or component settings. The first matching branch of the else-if chain
 * wins, and children that match no rule are not recorded. The serializable classes below are the
 * records these lists hold.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[CreateAssetMenu(fileName = "MapObjectData", menuName = "Data/MapObjectData", order = 1)]
public class MapObjectData : ScriptableObject
{
    public List<BoxObjData> Boxs;
    public List<BarrelObjData> Barrels;
    public List<PlatformObjData> Platforms;
    public List<SawObjData> Saws;
    public List<TrapObjData> Spikes;
    public List<CheckPointObjData> CheckPoints;
    public List<DecoObjData> Decos;
    public List<LaserObjData> LaserObjs;
    public void SaveMap(GameObject map)
    {
        // Because every list is replaced on each call, a save always overwrites the asset's
        // earlier contents and never appends to them.
        Boxs = new List<BoxObjData>();
        Barrels = new List<BarrelObjData>();
        Platforms = new List<PlatformObjData>();
        Saws = new List<SawObjData>();
        Spikes = new List<TrapObjData>();
        CheckPoints = new List<CheckPointObjData>();
        Decos = new List<DecoObjData>();
        LaserObjs = new List<LaserObjData>();

        // Iterating a Transform yields only its direct children, so nested objects are not
        // recorded on their own. Only the TrapY branch reads one level deeper.
        foreach (Transform child in map.transform)
        {
            // Prefix checks come before the broader Contains("Platform") test. For example, a
            // child named "BoxPlatform" is saved as a box, not a platform.
            if (child.name.StartsWith("Box"))
            {
                Boxs.Add(new BoxObjData { Position = child.position, Scale = child.localScale });
            }
            else if (child.name.StartsWith("Barrel"))
            {
                Barrels.Add(new BarrelObjData { Position = child.position, Scale = child.localScale });
            }
            else if (child.name.StartsWith("Shop"))
            {
                // Shop, TVRewardOB and CheckpointOB children all go into the single CheckPoints
                // list and are distinguished only by Type.
                CheckPoints.Add(new CheckPointObjData { Position = child.position, Type = CheckPointType.Shop });
            }
            else if (child.name.StartsWith("TVRewardOB"))
            {
                CheckPoints.Add(new CheckPointObjData { Position = child.position, Type = CheckPointType.TV });
            }
            else if (child.name.StartsWith("CheckpointOB"))
            {
                CheckPoints.Add(new CheckPointObjData { Position = child.position, Type = CheckPointType.CheckPoint });
            }
            else if (child.name.Equals("Move"))
            {
                //Platform
                if (child.GetComponent<SpriteRenderer>().sprite.name.Contains("L_"))
                {
                    // A child named exactly "Move" is classified by its sprite name rather than
                    // its own name. L_, S_ and M_ are tested in that order, so a sprite name
                    // containing both "L_" and "S_" counts as L, and one with none of them adds
                    // nothing. These platforms are always stored with HasPath false.
                    Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = false, Scale = child.localScale, Type = PlatformType.L });
                }
                else if (child.GetComponent<SpriteRenderer>().sprite.name.Contains("S_"))
                {
                    Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = false, Scale = child.localScale, Type = PlatformType.S });
                }
                else if (child.GetComponent<SpriteRenderer>().sprite.name.Contains("M_"))
                {
                    Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = false, Scale = child.localScale, Type = PlatformType.M });
                }
            }
            else if (child.name.Contains("Platform"))
            {
                //Platform
                if (child.name.Contains("_L"))
                {
                    // For _L platforms the DOTweenPath is optional. Without one the platform is
                    // stored as static; with one, its wps waypoint list is stored as Path.
                    if (child.GetComponent<DG.Tweening.DOTweenPath>() == null)
                    {
                        Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = false, Scale = child.localScale, Type = PlatformType.L });
                    }
                    else
                    {
                        Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = true, Scale = child.localScale, Type = PlatformType.L, Path = child.GetComponent<DG.Tweening.DOTweenPath>().wps });
                    }
                }
                else if (child.name.Contains("_S"))
                {
                    // _S and _M platforms are stored with HasPath true and take their waypoints
                    // from the DOTweenPath without checking for it.
                    Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = true, Scale = child.localScale, Type = PlatformType.S, Path = child.GetComponent<DG.Tweening.DOTweenPath>().wps });
                }
                else if (child.name.Contains("_M"))
                {
                    Platforms.Add(new PlatformObjData() { Position = child.position, HasPath = true, Scale = child.localScale, Type = PlatformType.M, Path = child.GetComponent<DG.Tweening.DOTweenPath>().wps });
                }
            }
            else if (child.name.StartsWith("Saw"))
            {
                // A saw keeps a path only when it has a DOTweenPath and a non-zero
                // SawControl.MoveSpeed; a saw with a path but zero speed is stored as stationary.
                // Every branch records the rotate speed from the ObjAutoRotate on SawObj.
                if (child.GetComponent<DG.Tweening.DOTweenPath>() != null)
                {
                    if (child.GetComponent<SawControl>().MoveSpeed != 0)
                    {
                        Saws.Add(new SawObjData { Position = child.position, Scale = child.localScale, Path = child.GetComponent<DG.Tweening.DOTweenPath>().wps, HasPath = true,
                            Speed = child.GetComponent<SawControl>().MoveSpeed,
                            RotateSpeed = child.GetComponent<SawControl>().SawObj.GetComponent<ObjAutoRotate>().GetRotateSpeed()
                        });
                    }
                    else
                    {
                        Saws.Add(new SawObjData
                        {
                            Position = child.position,
                            Scale = child.localScale,
                            HasPath = false,
                            RotateSpeed = child.GetComponent<SawControl>().SawObj.GetComponent<ObjAutoRotate>().GetRotateSpeed()
                        });
                    }
                }
                else
                {
                    Saws.Add(new SawObjData
                    {
                        Position = child.position,
                        Scale = child.localScale,
                        HasPath = false,
                        RotateSpeed = child.GetComponent<SawControl>().SawObj.GetComponent<ObjAutoRotate>().GetRotateSpeed()
                    });
                }
            }
            else if (child.name.StartsWith("TrapY"))
            {
                // The BoxCollider2D size and offset are Vector2 values, widened to Vector3 with z
                // set to 0. Rotation is the world Euler angles.
                TrapObjData trap = new TrapObjData();
                trap.Position = child.position;
                trap.BoxSize = child.GetComponent<BoxCollider2D>().size;
                trap.BoxOffset = child.GetComponent<BoxCollider2D>().offset;
                trap.Rotation = child.transform.eulerAngles;
                // The list starts empty from its initializer, so the record ends up holding
                // exactly the world positions of the trap's direct children, in hierarchy order.
                trap.ChildsPosition.Clear();

                foreach (Transform child1 in child.transform)
                {
                    trap.ChildsPosition.Add(child1.position);
                }
                
                Spikes.Add(trap);
            }
            else if (child.name.StartsWith("CameraOB"))
            {
                // Camera and speed-up markers share the Decos list and keep only position and
                // type.
                Decos.Add(new DecoObjData() { Position = child.position, Type = DecoType.CameraOB});
            }
            else if (child.name.StartsWith("SpeedupOB"))
            {
                Decos.Add(new DecoObjData() { Position = child.position, Type = DecoType.SpeedupOB });
            }
            else if (child.name.StartsWith("LaserObj"))
            {
                LaserObjs.Add(new LaserObjData() { Position = child.position, AngleSpeed = child.GetComponent<LaserObj>().AngleSpeed, MaxAngle = child.GetComponent<LaserObj>().MaxAngle });
            }
        }
    }
}
[System.Serializable]
public class BoxObjData
{
    /// <summary>
    /// Position is world space while Scale is localScale, so a scaled map parent is not reflected
    /// in Scale.
    /// </summary>
    public Vector3 Position;
    public Vector3 Scale;
}

[System.Serializable]
public class BarrelObjData
{
    public Vector3 Position;
    public Vector3 Scale;
}

[System.Serializable]
public class PlatformObjData
{
    public PlatformType Type;
    public Vector3 Position;
    /// <summary>
    /// Path is assigned only in records that SaveMap stores with HasPath true.
    /// </summary>
    public List<Vector3> Path;
    public Vector3 Scale;
    public bool HasPath;
}

[System.Serializable]
public class SawObjData
{
    public bool HasPath;
    public Vector3 Position;
    public Vector3 Scale;
    public List<Vector3> Path;
    /// <summary>
    /// Speed is assigned only for saws stored with a path.
    /// </summary>
    public float Speed;
    public float RotateSpeed;
}

[System.Serializable]
public class TrapObjData
{
    public Vector3 Rotation;
    public Vector3 Position;
    public Vector3 BoxSize;
    public Vector3 BoxOffset;
    /// <summary>
    /// Initialized here so SaveMap can Clear and Add without creating the list.
    /// </summary>
    public List<Vector3> ChildsPosition = new List<Vector3>();
}

[System.Serializable]
public class CheckPointObjData
{
    public CheckPointType Type;
    public Vector3 Position;

}

[System.Serializable]
public class DecoObjData
{
    public DecoType Type;
    public Vector3 Position;
}
