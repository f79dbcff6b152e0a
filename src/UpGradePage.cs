/// <summary>
/// Opens over back, which is shown again on close.
/// </summary>
public class UpGradePage : PageBase
{
    public void OpenPage(PageBase back)
    {
        throw new System.NotImplementedException();
    }
}
