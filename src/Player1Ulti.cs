/*
 * Moves a projectile downward with growing speed until it reaches ground or times out. Init must
 * reset its timers, position and multiplier before each use. Update raycasts 2 units down until
 * ground is found, then spawns _endEffect at the hit point. The projectile is despawned through
 * PlayerBulletManager 0.3 s after the hit, or 3 s after Init, whichever comes first.
 */
using Spine.Unity;
using UnityEngine;

public class Player1Ulti : MonoBehaviour
{
    [SerializeField] private GameObject _endEffect;

    [SerializeField] private LayerMask _groundMask;
    private float _startTime;
    private float _startHit;
    private bool _isHitGround;

    private RaycastHit2D _hit;

    [SerializeField] private float _speed = 1;
    /// <summary>
    /// Grows by elapsed time from 1, so about 2 s after Init each step is 3 × _speed per second.
    /// </summary>
    private float _speedMultiplier = 1;

    public void Init(Vector3 position)
    {
        _isHitGround = false;
        _startTime = Time.time;
        transform.position = position;
        _speedMultiplier = 1;
    }

    // Update is called once per frame
    void Update()
    {
        _speedMultiplier += Time.deltaTime;
        Vector3 pos = Vector3.down * Time.deltaTime * _speed * _speedMultiplier;
        if (Time.time - _startTime > 3f)
        {
            PlayerBulletManager.Instance.Spawner.Despawn(transform);
            return;
        }

        transform.Translate(pos);
        if (!_isHitGround)
        {
            Debug.DrawRay(transform.position, Vector3.down * 5, Color.red);
            _hit = Physics2D.Raycast(transform.position, Vector3.down, 2f, _groundMask);
            if (_hit.collider != null)
            {
                EffectManager.Instance.Spawner.Spawn(_endEffect).position = _hit.point;
                _isHitGround = true;
                _startHit = Time.time;
            }
        }
        else
        {
            if (Time.time - _startHit > 0.3f)
            {
                PlayerBulletManager.Instance.Spawner.Despawn(transform);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Enemies take a fixed 25 damage and a 4.5 knockdown, while bosses take the player's
        // current PlayerDam.
        if (coll.tag.Equals("E"))
        {
            var enemy = coll.GetComponent<Enemy>();
            enemy.HitDam(25);
            enemy.EnemyKnockdown(4.5f);
        }

        else if (coll.tag.Equals("O"))
        {
            coll.GetComponent<BaseObj>().OnHit();
        }
        else if (coll.tag.Equals("B"))
        {
            coll.GetComponent<BossTrigger>().Boss.HitDam(PlayerController.Instance.PlayerDam);
        }
    }
}
