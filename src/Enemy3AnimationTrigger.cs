/*
 * When the Spine event named by EndAttack fires, asks the linked Enemy3Controller to spawn its
 * bullet, so the shot leaves at that moment of the attack animation.
 */
using FxPro;
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy3AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent]
    public string EndAttack;

    public Enemy3Controller E3Controller;
    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if(e.Data.Name.Equals(EndAttack))
        {
            E3Controller.SpawnBullet();
        }
    }
}
