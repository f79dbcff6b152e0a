/*
 * A homing missile that steers toward the player's heart transform, then keeps flying straight
 * once TimeFollow seconds pass or it comes within 0.8 units. It explodes on trigger contact,
 * except with a dashing player, or after 6 seconds. It damages the player only if they are inside
 * the blast circle. Move places it, aims it and zeroes its velocity when it is spawned.
 */
using UnityEngine;


    public class Boss2Missle : MonoBehaviour
    {
        [SerializeField] private GameObject _explosiveeffect;
        [SerializeField] private LayerMask _layerCheck;
        public  float MaxVelocity = 1.0f;
         public Vector3 Velocity;
         public  float Mass = 1.0f;
         public  float MaxSpeed = 1.0f;
         public  float MaxForce = 1.0f;
         public Vector3 DesiredVelocity;
         public Vector3 Steering ;
         public float TimeFollow = 3;
        /// <summary>
        /// Cleared by the timer or by proximity, and set again only when re-enabled.
        /// </summary>
        public bool _isFollow ;
        private Vector3 _angle;
        private Vector3 _oldPos;
        private void OnEnable()
        {
            _isFollow = true;
            // String-based timers are cancelled in OnDisable so a missile that was despawned and
            // reused does not run a timer left over from an earlier launch.
            Invoke("CancelFollow",TimeFollow);
            Invoke("AutoRemove",6);
        }

        private void OnDisable()
        {
            CancelInvoke("CancelFollow");
            CancelInvoke("AutoRemove");
        }

        private void AutoRemove()
        {
            CheckCollision();
        }

        private void CancelFollow()
        {
            _isFollow = false;
        }

        public void Update()
        {
            var position = transform.position;
            if(_isFollow){
                DesiredVelocity = (PlayerController.Instance.HeartTrans.position - position).normalized * MaxVelocity;
                // Steering is the gap between desired and current velocity; after
                // GameHelper.Truncate with MaxForce it is divided by Mass, so Mass 2 halves each
                // turn correction.
                Steering = DesiredVelocity - Velocity;
                Steering = GameHelper.Truncate(Steering, MaxForce);
                Steering = Steering / Mass;
                Velocity = GameHelper.Truncate(Velocity + Steering, MaxSpeed);
            }
            // Without following, the last velocity is kept, so the missile continues in a straight
            // line.
            transform.position += Velocity * Time.deltaTime;
            // The missile is rotated only after it has moved more than 0.1 units, using the vector
            // from its current position back to the previous one with the same +90 offset that
            // Move uses.
            if (Vector2.Distance(transform.position, _oldPos)>0.1f)
            {
                _angle.z = GameHelper.GetAngle(_oldPos - transform.position) + 90;
                transform.eulerAngles = _angle;
                _oldPos = transform.position;
            }

            // Homing stops within 0.8 units of the heart, so the missile carries on at its current
            // velocity.
            if ((transform.position - PlayerController.Instance.HeartTrans.position).magnitude <= 0.8f)
            {
                _isFollow = false;
            }
        }

        private void OnTriggerEnter2D(Collider2D coll)
        {
            // A dashing player passes through; any other trigger contact explodes the missile.
            if (coll.tag == "Player")
            {
                if (!PlayerController.Instance.State.IsDashing)
                {
                    CheckCollision();
                }
            }
            else
            {
                CheckCollision();
            }
        }

        public void Move(Vector2 position)
        {
            var trans = transform;
            trans.position = position;
            _angle.z = GameHelper.GetAngle(trans.position - PlayerController.Instance.HeartTrans.position) + 90;
            trans.eulerAngles = _angle;
            _oldPos = position;
            Velocity = Vector3.zero;
        }

        private void CheckCollision()
        {
           // Radius 0.5 circle one unit above the missile with zero direction, used as an overlap
           // test. Damage depends on this check, not on which collider set off the explosion.
           Collider2D c2d =  Physics2D.CircleCast(transform.position + Vector3.up, 0.5f, Vector3.zero, 1,_layerCheck).collider;
           if (c2d!= null)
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
               PlayerController.Instance.TakeDam(Boss2Controller.MissileDam);
           }
           EffectManager.Instance.Spawner.Spawn(_explosiveeffect).position = transform.position;
           EnemyManager.Instance.BulletSpawner.Despawn(transform);
           GameController.Instance.ShakeCameraSmall();
           SoundController.PlaySoundEffect(SoundController.Instance.Boss2MissleExplosive);
        }
    }
