/*
 * When the Spine event named by EndAttack fires, activates the attack trigger of the linked
 * Enemy5Controller and triggers the large camera shake, so the hit and the shake land together.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy5AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent]
    public string EndAttack;

    public Enemy5Controller E5Controller;

    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(EndAttack))
        {
            E5Controller.TriggerAttack1.SetActive(true);
            GameController.Instance.ShakeCameraBig();
        }
    }
}
