using UnityEngine;

/// <summary>
/// A breakable map object (tag "O").
/// </summary>
public class BaseObj : MonoBehaviour
{
    /// <summary>
    /// A hit breaks it: it goes back to the map's pool.
    /// </summary>
    public void OnHit()
    {
        MapManager.Instance.Spawner.Despawn(transform);
    }
}
