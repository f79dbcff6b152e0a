/*
 * A base with a facing flag and an overridable Awake that does nothing.
 */
using UnityEngine;

public class RaycastBase : MonoBehaviour
{
    public bool IsFacingLeft;

    public virtual void Awake()
    {
    }
}
