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
        throw new System.NotImplementedException();
    }

    public void SetAttackState()
    {
        throw new System.NotImplementedException();
    }
}
