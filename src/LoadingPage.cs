using System;
using System.Collections;
using UnityEngine;

public class LoadingPage : PageBase
{
    /// <summary>
    /// Runs midway when the screen is covered, then done at the end.
    /// </summary>
    public void RunLoading(Action midway, Action done)
    {
        Show();
        StartCoroutine(Run(midway, done));
    }

    IEnumerator Run(Action midway, Action done)
    {
        yield return new WaitForSeconds(0.3f);
        midway();
        yield return new WaitForSeconds(0.5f);
        Hide();
        done();
    }
}
