/// <summary>
/// Walks an enemy toward the player.
/// </summary>
public class EnemyMove : MoveBase
{
    /// <summary>
    /// Faces the player.
    /// </summary>
    public void UpdateFacing()
    {
        if (PlayerController.Instance.transform.position.x < transform.position.x)
        {
            SetFacingLeft();
        }
        else
        {
            SetFacingRight();
        }
    }
}
