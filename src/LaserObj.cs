using UnityEngine;

/// <summary>
/// A sweeping laser hazard: it swings up to MaxAngle degrees either way, its phase turning at
/// AngleSpeed degrees a second.
/// </summary>
public class LaserObj : MonoBehaviour
{
    public float AngleSpeed;
    public float MaxAngle;

    void Update()
    {
        transform.eulerAngles = new Vector3(0, 0, MaxAngle * Mathf.Sin(Time.time * AngleSpeed * Mathf.Deg2Rad));
    }
}
