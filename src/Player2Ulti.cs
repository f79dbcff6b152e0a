/*
 * Handles trigger contacts: objects tagged "E" take a fixed 40 damage and a 4.5 knockdown, "O"
 * objects get OnHit, and "B" bosses take the player's current PlayerDam.
 */
using UnityEngine;

public class Player2Ulti : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag.Equals("E"))
        {
            var enemy = coll.GetComponent<Enemy>();
            enemy.HitDam(40);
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
