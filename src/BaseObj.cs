using UnityEngine;

/// <summary>
/// A breakable map object (tag "O").
/// </summary>
public class BaseObj : MonoBehaviour
{
    public void OnHit()
    {
        throw new System.NotImplementedException();
    }
}
