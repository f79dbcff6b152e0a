using DG.Tweening;
using UnityEngine;

/// <summary>
/// A soul coin: the player picks it up.
/// </summary>
public class Coin : MonoBehaviour
{
    /// <summary>
    /// Bursts out of pos to a random spot on the ground up to 3 units away.
    /// </summary>
    public void Init2(Vector3 pos)
    {
        transform.position = pos;
        transform.DOMove(GameController.Instance.GetGroundPosition(pos + Vector3.right * Random.Range(-3f, 3f)), Random.Range(0.3f, 0.6f)).SetEase(Ease.OutCirc);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Player"))
        {
            GameController.NumSoul++;
            gameObject.SetActive(false);
        }
    }
}
