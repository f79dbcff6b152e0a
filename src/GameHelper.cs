using Spine.Unity;
using UnityEngine;

public static class GameHelper
{
    /// <summary>
    /// v with its magnitude capped at max.
    /// </summary>
    public static Vector3 Truncate(Vector3 v, float max)
    {
        return v.magnitude > max ? v.normalized * max : v;
    }

    /// <summary>
    /// The direction's angle in degrees, counter-clockwise from +x.
    /// </summary>
    public static float GetAngle(Vector2 dir)
    {
        return Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The length in seconds of the named animation.
    /// </summary>
    public static float GetAnimationLeng(SkeletonAnimation ani, string animName)
    {
        return ani.skeleton.data.FindAnimation(animName).Duration;
    }
}
