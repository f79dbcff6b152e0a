/// <summary>
/// The other half of GamePopup: fills the result panel.
/// </summary>
public partial class GamePopup
{
    void ShowResult()
    {
        throw new System.NotImplementedException();
    }
}
