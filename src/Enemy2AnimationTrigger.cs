/*
 * When the Spine event named by EndAttack fires, activates the attack trigger object of the linked
 * Enemy2Controller; other events are ignored.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy2AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent]
    public string EndAttack;

    public Enemy2Controller E2Controller;

    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(EndAttack))
        {
            E2Controller.TriggerAttack1.SetActive(true);
        }
    }
}
