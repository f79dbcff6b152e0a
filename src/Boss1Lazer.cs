/*
 * Draws a laser from this object along a given angle, ending it at the first ground hit within 10
 * units and showing an end effect there. A second ray toward that point damages the player if it
 * finds them while they are neither dashing nor already hit.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using DG.Tweening;

public class Boss1Lazer : MonoBehaviour
{
    [SerializeField]
    private LineRenderer _line;
    [SerializeField]
    private Transform _endEffect;
    [SerializeField]
    private LayerMask _groundMask;
    [SerializeField]
    private LayerMask _playerMask;

    private float _time;
    private void OnEnable()
    {
        // Reset on enable, so a newly shown laser waits 0.3 seconds before its first hit can land.
        _time = 0;
    }
    /// <summary>
    /// Called once per update: _time counts seconds, so a hit comes at most once each 0.3 seconds.
    /// </summary>
    public void UpdateLine(float angle)
    {
        _time += Time.deltaTime;
        // The input angle treats 0 as straight down: 90 becomes 0 radians, giving direction (1,
        // 0), to the right.
        angle = angle - 90;
        angle = angle * Mathf.Deg2Rad;
        _line.SetPosition(0, transform.position);
        var dir = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
        var raycast = Physics2D.Raycast(transform.position, dir, 10, _groundMask);
        if (raycast.collider != null)
        {
            _endEffect.gameObject.SetActive(true);
            _endEffect.position = raycast.point;
            _line.SetPosition(1, transform.position + dir * Vector2.Distance(transform.position, raycast.point));
            var raycastPlayer = Physics2D.Raycast(transform.position, raycast.point - (Vector2)transform.position, 10, _playerMask);
            if (raycastPlayer.collider != null && !PlayerController.Instance.State.IsDashing && !PlayerController.Instance.State.IsTakeHit)
            {
                if (_time >= 0.3f)
                {
                    _time = 0;
                    // A ground point to the right of the player knocks them to the left; otherwise
                    // KnockdownToLeft is cleared.
                    if (raycast.point.x > PlayerController.Instance.transform.position.x)
                    {
                        PlayerController.KnockdownToLeft = true;
                    }
                    else
                    {
                        PlayerController.KnockdownToLeft = false;
                    }
                    PlayerController.Knowndown = true;
                    PlayerController.Instance.TakeDam(150);
                }
            }
        }
        else
        {
            // With no ground in range, the beam is drawn at its full 10 units and the end effect
            // is hidden.
            _line.SetPosition(1, transform.position + dir * 10);
            _endEffect.gameObject.SetActive(false);
        }
    }
}
