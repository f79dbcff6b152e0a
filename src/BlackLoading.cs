using System;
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
        throw new System.NotImplementedException();
    }
}
