using System;
using DG.Tweening;
using UnityEngine;

public class BlackLoading : MonoBehaviour
{
    public static BlackLoading Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Fades to black, runs atBlack, then fades back.
    /// </summary>
    public void Loading(Action atBlack)
    {
        var group = GetComponent<CanvasGroup>();
        group.DOFade(1, 0.3f).OnComplete(() =>
        {
            group.DOFade(0, 0.3f);
            atBlack();
        });
    }
}
