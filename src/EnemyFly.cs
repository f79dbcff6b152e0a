using System;

/// <summary>
/// Flies an enemy; OnMoveComplete is raised when a flight leg ends.
/// </summary>
public class EnemyFly : MoveBase
{
    public Action OnMoveComplete;

    public void ResetMove()
    {
        throw new System.NotImplementedException();
    }
}
