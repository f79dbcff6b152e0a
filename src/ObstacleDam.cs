/*
 * Trigger that calls KillEnemy on the Enemy component of any collider tagged E, and passes Dam to
 * the player's obstacle-hit handler for Player.
 */
using UnityEngine;

public class ObstacleDam : MonoBehaviour {
    public float Dam = 1;
    public virtual void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("E")) {
             coll.GetComponent<Enemy>().KillEnemy();
        }
        else if(coll.CompareTag("Player")){
            PlayerController.Instance.PlayerHitObstacle(Dam);
           
        }
    }

    public virtual void OnTriggerExit2D(Collider2D coll)
    {
    }
}
