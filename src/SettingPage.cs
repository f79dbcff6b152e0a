/// <summary>
/// Opens over back, which is shown again on close.
/// </summary>
public class SettingPage : PageBase
{
    public void OpenSetting(PageBase back)
    {
        throw new System.NotImplementedException();
    }
}
