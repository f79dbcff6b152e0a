using Spine;
using UnityEngine;

/// <summary>
/// Base of the enemies' Spine event handlers.
/// </summary>
public class EnemyAnimationTrigger : MonoBehaviour
{
    public virtual void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        throw new System.NotImplementedException();
    }
}
