using DG.Tweening;
using UnityEngine;

/// <summary>
/// The endless mode's background: each new wave scrolls it on by one step, and it wraps back by
/// Width (the mode's 12 units of arena) once it has scrolled that far, as a repeating picture does.
/// </summary>
public class EndlessBackgroundController : MonoBehaviour
{
    public float Step = 4, Width = 12;
    Vector3 _start;

    void Awake()
    {
        _start = transform.localPosition;
    }

    /// <summary>
    /// Each start of the mode puts it back in its place.
    /// </summary>
    void OnEnable()
    {
        transform.DOKill();
        transform.localPosition = _start;
    }

    public void MoveNextWave()
    {
        if (transform.localPosition.x <= _start.x - Width)
        {
            transform.localPosition += Vector3.right * Width;
        }
        transform.DOMoveX(-Step, EndlessControler.TimeToChangeWave).SetRelative();
    }
}
