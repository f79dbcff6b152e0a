public class ComboData
{
    /// <summary>
    /// Nothing to prepare: a run's combos are counted by HitControl, whose best StartGame resets.
    /// </summary>
    public void InitCombo()
    {
    }
}
