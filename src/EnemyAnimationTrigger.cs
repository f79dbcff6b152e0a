using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Base of the enemies' Spine event handlers: sits on the skeleton and hears its events.
/// </summary>
public class EnemyAnimationTrigger : MonoBehaviour
{
    void Start()
    {
        GetComponent<SkeletonAnimation>().state.Event += HandleEvent;
    }

    public virtual void HandleEvent(TrackEntry entry, Spine.Event e)
    {
    }
}
