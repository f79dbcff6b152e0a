/// <summary>
/// Kinds of wave; Fight is the only kind defined.
/// </summary>
public enum WaveType
{
    Fight
}
