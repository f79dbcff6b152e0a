/*
 * Subclass of EnemyAnimationTrigger that adds no members, so it behaves exactly like its base.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Enemy4AnimationTrigger : EnemyAnimationTrigger
{
}
