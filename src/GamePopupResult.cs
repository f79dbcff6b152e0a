/// <summary>
/// The other half of GamePopup: fills the result panel.
/// </summary>
public partial class GamePopup
{
    /// <summary>
    /// Shows the popup with the level, score, best combo and the level's souls, which go into the
    /// wallet.
    /// </summary>
    void ShowResult()
    {
        Show();
        _txtLevelWin.text = string.Format("Level {0} - {1}", GameController.Zone, GameController.Level + 1);
        _txtScore.text = GameController.Score.ToString();
        _txtMaxCombo.text = HitControl.MaxHit.ToString();
        _txtSoul.text = GameController.NumSoul.ToString();
        _txtDoubleSoul.text = "+20";
        GameData.AddNumSouls(GameController.NumSoul);
    }
}
