/// <summary>
/// Opens over back, which is shown again on close.
/// </summary>
public class NotEnoughCoinPopup : PageBase
{
    public void OpenPopup(PageBase back)
    {
        throw new System.NotImplementedException();
    }
}
