/// <summary>
/// Opens over back, which is shown again on close.
/// </summary>
public class NotEnoughCoinPopup : PageBase
{
    PageBase _back;

    public void OpenPopup(PageBase back)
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
