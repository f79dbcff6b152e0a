/// <summary>
/// GateState: 0 locked, 1 unlocked, 2 cleared.
/// </summary>
[System.Serializable]
public class GateInfor
{
    public int GateState;
}
