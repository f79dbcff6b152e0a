/*
 * Listens for Spine animation events and, when the event named by EndAttack fires, activates the
 * attack trigger object of the linked Enemy1Controller.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy1AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent]
    public string EndAttack;

    public Enemy1Controller E1Controller;

    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(EndAttack))
        {
            E1Controller.TriggerAttack1.SetActive(true);
        }
    }
}
