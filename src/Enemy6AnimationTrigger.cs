/*
 * When the Spine event whose name is stored in _attack fires, calls EnableTriggerAttack on the
 * linked Enemy6Controller; other events are ignored.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy6AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent]
    [SerializeField]
    string _attack;

    public Enemy6Controller Controller;

    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(_attack))
        {
            Controller.EnableTriggerAttack();
        } 
    }
}
