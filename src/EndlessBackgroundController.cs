using DG.Tweening;
using UnityEngine;

/// <summary>
/// The endless mode's background: each new wave scrolls it on by one step.
/// </summary>
public class EndlessBackgroundController : MonoBehaviour
{
    public float Step = 4;

    public void MoveNextWave()
    {
        transform.DOMoveX(-Step, EndlessControler.TimeToChangeWave).SetRelative();
    }
}
