/// <summary>
/// A page opened over back, which is shown again on close.
/// </summary>
public class OverlayPage : PageBase
{
    PageBase _back;

    protected void Open(PageBase back)
    {
        _back = back;
        back.Hide();
        Show();
    }

    public void OnButtonBackClick()
    {
        SoundController.Instance.SoundButtonClick();
        Hide();
        _back.Show();
    }
}
