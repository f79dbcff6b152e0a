using System;

public class LoadingPage : PageBase
{
    /// <summary>
    /// Runs midway when the screen is covered, then done at the end.
    /// </summary>
    public void RunLoading(Action midway, Action done)
    {
        throw new System.NotImplementedException();
    }
}
