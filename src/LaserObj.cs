using UnityEngine;

/// <summary>
/// A sweeping laser hazard.
/// </summary>
public class LaserObj : MonoBehaviour
{
    public float AngleSpeed;
    public float MaxAngle;
}
