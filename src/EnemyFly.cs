using System;
using UnityEngine;

/// <summary>
/// Flies an enemy; OnMoveComplete is raised when a flight leg ends.
/// </summary>
public class EnemyFly : MoveBase
{
    public Action OnMoveComplete;
    /// <summary>
    /// A leg ends at a point up to Offset.x to either side of the player and Offset.y above it.
    /// </summary>
    public Vector2 Offset = new Vector2(4, 3);
    bool _isMoving;
    Vector3 _offset;

    public override void Start()
    {
        base.Start();
        ResetMove();
    }

    /// <summary>
    /// Starts a new leg.
    /// </summary>
    public void ResetMove()
    {
        _isMoving = true;
        _offset = new Vector3(UnityEngine.Random.Range(-Offset.x, Offset.x), Offset.y);
    }

    /// <summary>
    /// Follows its point beside the player, facing the player, until it gets there.
    /// </summary>
    void Update()
    {
        if (!_isMoving)
        {
            return;
        }
        var player = PlayerController.Instance.transform.position;
        if (player.x < transform.position.x)
        {
            SetFacingLeft();
        }
        else
        {
            SetFacingRight();
        }
        var way = player + _offset - transform.position;
        var step = MoveSpeed * Time.deltaTime;
        transform.position += way.magnitude > step ? way.normalized * step : way;
        if (way.magnitude <= step)
        {
            _isMoving = false;
            OnMoveComplete();
        }
    }
}
