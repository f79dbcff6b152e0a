/// <summary>
/// Opens over the given page, hiding it until the back button.
/// </summary>
public class NotEnoughCoinPopup : OverlayPage
{
    public void OpenPopup(PageBase back)
    {
        Open(back);
    }
}
