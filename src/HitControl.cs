using UnityEngine;

public class HitControl : MonoBehaviour
{
    /// <summary>
    /// The best combo of the run.
    /// </summary>
    public static int MaxHit;
}
