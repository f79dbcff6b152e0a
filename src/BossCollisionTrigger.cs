/*
 * A short hit window that forwards trigger contacts with its index to the BossController and
 * deactivates its own GameObject once more than 0.1 seconds have passed since it was enabled.
 */
using UnityEngine;

public class BossCollisionTrigger : MonoBehaviour
{
    [SerializeField] private int _triggerIndex;
    [SerializeField] private BossController Controller;
    private float startTime;

    private void OnTriggerEnter2D(Collider2D col)
    {
        Controller.TriggerEnter(_triggerIndex, transform);
        
    }

    private void OnEnable()
    {
        startTime = Time.time;
    }

    private void Update()
    {
        if (Time.time - startTime > 0.1f)
        {
            gameObject.SetActive(false);
        }
    }
}
