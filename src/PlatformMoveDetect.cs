/*
 * Forwards this object's 2D collision enter and exit events to the OnEnter and OnExit delegates,
 * doing nothing for an event that has no subscribers.
 */
using System;

using UnityEngine;

public class PlatformMoveDetect : MonoBehaviour
{
    public Action<Collision2D> OnEnter;
    public Action<Collision2D> OnExit;

    void OnCollisionEnter2D(Collision2D coll)
    {
        
        if (OnEnter != null)
            OnEnter(coll);
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (OnExit != null)
            OnExit(coll);
    }
}
