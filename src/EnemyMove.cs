using UnityEngine;

/// <summary>
/// Walks an enemy toward the player until it is within NearDistance.
/// </summary>
public class EnemyMove : MoveBase
{
    public float NearDistance = 1.5f;
    EnemyController _enemy;

    public override void Awake()
    {
        base.Awake();
        _enemy = GetComponent<EnemyController>();
    }

    /// <summary>
    /// Stands still while hit; otherwise faces the player and runs to it, idling once near.
    /// </summary>
    void Update()
    {
        var state = _enemy.State;
        state.IsNear = Mathf.Abs(PlayerController.Instance.transform.position.x - transform.position.x) <= NearDistance;
        var walk = !state.IsNear && !state.IsTakeHit;
        if (!state.IsTakeHit)
        {
            UpdateFacing();
        }
        _enemy.Rigid.velocity = new Vector2(walk ? (IsFacingLeft ? -MoveSpeed : MoveSpeed) : 0, _enemy.Rigid.velocity.y);
        if (walk)
        {
            _enemy.Ani.SetRunState();
        }
        else if (_enemy.Ani.Ani.AnimationName == "Run")
        {
            _enemy.Ani.SetIdleState();
        }
    }

    /// <summary>
    /// Stops where it is when something else takes over.
    /// </summary>
    void OnDisable()
    {
        _enemy.Rigid.velocity = new Vector2(0, _enemy.Rigid.velocity.y);
    }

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
