/*
 * Each call draws a boss laser from this object at the given angle, ending at the first ground hit
 * within 10 units or at full length. It damages a player on the beam at most once every 0.3
 * seconds, so the caller is expected to call it every frame.
 */
using UnityEngine;

    public class Boss2Lazer : MonoBehaviour
    {
        [SerializeField] private LineRenderer _line;
        [SerializeField] private Transform _endEffect;
        [SerializeField] private LayerMask _groundMask;
        [SerializeField] private LayerMask _playerMask;
        [SerializeField] private Transform _light;
        /// <summary>
        /// Seconds since enable or since the last hit; gates repeat damage.
        /// </summary>
        private float _time;
        private void OnEnable()
        {
            _time = 0;
        }

        public void UpdateLine(float angle)
        {
            _light.eulerAngles = new Vector3(0, 0, angle);
            _time += Time.deltaTime;
            // Shifts the angle so 0 points straight down: angle 0 gives -90° and direction (0,-1),
            // while angle 90 gives 0° and direction (1,0).
            angle -= 90;
            angle *= Mathf.Deg2Rad;
            _line.SetPosition(0, transform.position);
            Vector3 dir = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle));
            RaycastHit2D hit = Physics2D.Raycast(transform.position,dir,10,_groundMask);
            if (hit.collider != null)
            {
                _endEffect.gameObject.SetActive(true);
                _endEffect.position = hit.point;
                _line.SetPosition(1, transform.position + dir*Vector2.Distance(transform.position, hit.point));
                // The player is checked only when the beam hits ground, by a ray toward that hit
                // point; dashing, already being hit, or being within the 0.3 second gap skips
                // damage.
                if (Physics2D.Raycast(transform.position, hit.point - (Vector2) transform.position, 10, _playerMask).collider != null && PlayerController.Instance.State.IsDashing == false && PlayerController.Instance.State.IsTakeHit == false && _time >= 0.3f)
                {
                    _time = 0;
                    if (hit.point.x > PlayerController.Instance.transform.position.x)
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
            else
            {
                // With no ground within 10 units the beam is drawn at full length, the end effect
                // is hidden and no damage is checked.
                _line.SetPosition(1, transform.position + dir*10);
                _endEffect.gameObject.SetActive(false);
            }
        }
    }
