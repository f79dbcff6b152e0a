/// <summary>
/// The settings page; OpenSetting is the public way to open it.
/// </summary>
public class SettingPage : OverlayPage
{
    public void OpenSetting(PageBase back)
    {
        Open(back);
    }
}
