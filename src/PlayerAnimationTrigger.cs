/*
 * Turns Spine events on the player's skeleton into attack state changes and movement on
 * PlayerController. Start subscribes HandleEvent to the controller's skeleton, so Controller must
 * be assigned before Start runs.
 */
using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;

public class PlayerAnimationTrigger : MonoBehaviour
{
    [Header("Attacks")][SpineEvent]
    public string Cancel;
    [SpineEvent]
    public string End;
    [SpineEvent]
    public string Dam;
    [SpineEvent]
    public string Step;
    [SpineEvent]
    public string dashdam;
    [SpineEvent]
    public string jumdam;
    [SpineEvent]
    public string skilldam;
    
    [Header("End Animation")]
    [SpineEvent] 
    public string JumpAttackEnd;
    
    public PlayerController Controller;

    public SkeletonAnimation SpineAni;
    
    public void Start()
    {
        SpineAni = Controller.SpinAni;
        SpineAni.state.Event += HandleEvent;
    }

    private void HandleEvent (TrackEntry entry, Spine.Event e)
    {
        // Names are tested in this order and only the first match acts; unmatched events are
        // ignored.
        if (e.Data.Name.Equals(Cancel))
        {
            Controller.State.CanSwitchAttack = true;
            if (Controller.State.IsJumpAttack)
            {
                Controller.State.IsJumpAttack = false;
            }
        }
        else if (e.Data.Name.Equals(End))
        {
            Controller.State.IsAttacking = false;
        }
        else if (e.Data.Name.Equals(Dam))
        {
            // The dash attack effect spawns only while the current animation is the dash attack
            // clip; Dam from any other animation does nothing.
            if (Controller.SpinAni.AnimationName.Equals(Controller.AnimName.DashAttack))
            {
                Controller.CreateDashAttackEffectWithDam();
            }
        }
        else if (e.Data.Name.Equals(Step))
        {
            Controller.MoveForward();
        }
    }
}
