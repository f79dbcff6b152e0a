/*
 * Forwards any trigger contact to the BossController with its index and transform, but only for
 * 0.1 seconds after each enable. After that it switches off its collider while the object stays
 * active.
 */
using UnityEngine;

    public class BossAttackTrigger : MonoBehaviour
    {
        public BossController Controller;
        public int TriggerIndex;
        private Collider2D _collider2;

        private void Awake()
        {
            _collider2 = GetComponent<Collider2D>();
        }

        private void OnEnable()
        {
            // The collider was disabled at the end of the previous activation, so it is turned
            // back on here.
            _collider2.enabled = true;
            StartCoroutine(DisableObject());
        }

        public void OnTriggerEnter2D(Collider2D collider2)
        {
            Controller.TriggerEnter(TriggerIndex,transform);
        }

        private System.Collections.IEnumerator DisableObject()
        {
            yield return new WaitForSeconds(0.1f);
            _collider2.enabled = false;
        }
    }
