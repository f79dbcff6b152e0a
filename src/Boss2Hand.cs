/*
 * Drops a boss hand from high above onto the ground under the player and shows a warning marker
 * where it will land. On landing it checks for the player near the impact and, if found, knocks
 * them down and damages them. It then fades out, returns itself to the bullet pool, and plays an
 * explosion effect, camera shake and sound. Touching the hand while it falls also damages the
 * player through the trigger.
 */
using DG.Tweening;
using UnityEngine;


    public class Boss2Hand : MonoBehaviour
    {
        [SerializeField] private LayerMask _layerCheck;
        [SerializeField] private GameObject _explosiveEffect;
        [SerializeField] private Transform  _warningTrans;
        [SerializeField] private SpriteRenderer _render;
        /// <summary>
        /// A pooled hand can be disabled mid-fall, so its tween and timers are cleared and the
        /// warning is hidden here.
        /// </summary>
        private void OnDisable()
        {
            transform.DOKill();
            CancelInvoke();
            _warningTrans.gameObject.SetActive(false);
        }
        public void StartMove()
        {
            _render.color = Color.white;
            // Casts down from height 10 at the player's x for up to 20 units to find the ground;
            // if nothing is hit, the hand is left where it is and no attack happens.
            Vector2 start = new Vector2(PlayerController.Instance.transform.position.x,10);
            RaycastHit2D hit = Physics2D.Raycast(start, Vector2.down,20, PlayerController.Instance.GroundMask );
            if (hit.collider != null)
            {
                transform.position = hit.point + Vector2.up*15;
                // The tween is speed based, so it moves at 15 units per second: after a 1 second
                // delay the 15 unit drop takes about 1 second.
                transform.DOMove(hit.point, 15).SetDelay(1).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
                {
                    DestroyAffterSomeSecond();
                    _warningTrans.gameObject.SetActive(false);
                });
                _warningTrans.gameObject.SetActive(true);
                // Detaching the marker keeps it fixed at the landing point while the hand moves.
                _warningTrans.SetParent(null);
                _warningTrans.position = hit.point;
            }
        }

        private void DestroyAffterSomeSecond()
        {
            // Circle of radius 1.5 centred one unit above the hand; with a zero direction it acts
            // as an overlap test at that spot.
            if (Physics2D.CircleCast(transform.position + Vector3.up, 1.5f, Vector3.zero, 1,_layerCheck).collider != null)
            {
                // A hand to the right of the player knocks them to the left, and otherwise to the
                // right.
                if (transform.position.x > PlayerController.Instance.transform.position.x)
                {
                    PlayerController.KnockdownToLeft = true;
                }
                else
                {
                    PlayerController.KnockdownToLeft = false;
                }
                PlayerController.Knowndown = true;
                PlayerController.Instance.TakeDam(Boss2Controller.HandDam);
            }
            // The hand is despawned only after the 0.2 second fade to transparent finishes.
            _render.DOColor(new Color(0, 0, 0, 0), 0.2f).OnComplete((() => {
      EnemyManager.Instance.BulletSpawner.Despawn(transform);}));
            EffectManager.Instance.Spawner.Spawn(_explosiveEffect).position = transform.position;
            GameController.Instance.ShakeCameraSmall();
            SoundController.PlaySoundEffect(SoundController.Instance.Boss2HandExplosive);
        }

        private void OnTriggerEnter2D(Collider2D collider2)
        {
            // This applies on contact during the fall, separately from the landing check, so both
            // can damage the player.
            if (collider2.tag == "Player")
            {
                if (transform.position.x > PlayerController.Instance.transform.position.x)
                {
                    PlayerController.KnockdownToLeft = true;
                }
                else
                {
                    PlayerController.KnockdownToLeft = false;
                }
                PlayerController.Knowndown = true;
                PlayerController.Instance.TakeDam(Boss2Controller.HandDam);
            }
        }
    }
