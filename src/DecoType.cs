/// <summary>
/// Two decoration kinds, CameraOB and SpeedupOB, valued 0 and 1.
/// </summary>
public enum DecoType
{
    CameraOB, SpeedupOB
}
