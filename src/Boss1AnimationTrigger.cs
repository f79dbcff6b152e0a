/*
 * Routes Spine animation events to the boss controller: an event named like RightAttack or
 * LeftAttack starts that hand's attack, and any other event is ignored.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
public class Boss1AnimationTrigger : EnemyAnimationTrigger
{
    [SpineEvent]
    public string RightAttack;
    [SpineEvent]
    public string LeftAttack;
    public Boss1Controller Controller;
    public override void HandleEvent(TrackEntry entry, Spine.Event e)
    {
        if (e.Data.Name.Equals(RightAttack))
        {
            Controller.AttackRightHand();
        }
        else if (e.Data.Name.Equals(LeftAttack))
        {
            Controller.AttackLeftHand();
        }
    }
}
