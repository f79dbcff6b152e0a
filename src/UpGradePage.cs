/// <summary>
/// The upgrade page; OpenPage opens it over back.
/// </summary>
public class UpGradePage : OverlayPage
{
    public void OpenPage(PageBase back)
    {
        Open(back);
    }
}
