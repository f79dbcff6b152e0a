/*
 * MonoBehaviour that holds a BossController in its Boss field and receives 2D trigger-enter
 * callbacks.
 */
using UnityEngine;

public class BossTrigger : MonoBehaviour {
    public BossController Boss;
	void OnTriggerEnter2D(Collider2D coll)
    {
    }
}
