using Spine.Unity;
using UnityEngine;

public class EnemyAnimation : MonoBehaviour
{
    public SkeletonAnimation Ani;
    /// <summary>
    /// Its material has a "_Black" tint colour.
    /// </summary>
    public Renderer Render;

    public void SetIdleState()
    {
        Play("Idle", true);
    }

    /// <summary>
    /// Starts the attack from its beginning, even when it was the last clip played.
    /// </summary>
    public void SetAttackState()
    {
        Ani.AnimationName = null;
        Play("Attack", false);
    }

    public void SetRunState()
    {
        Play("Run", true);
    }

    void Play(string name, bool loop)
    {
        Ani.loop = loop;
        Ani.AnimationName = name;
    }
}
