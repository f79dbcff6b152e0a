using UnityEngine;

/// <summary>
/// Speed is not read; movement uses Velocity alone.
/// </summary>
public class EffectMove : MonoBehaviour
{
    public float Speed = 1;
    public Vector2 Velocity = Vector2.left;

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space, so rotating the object changes the direction of travel.
        transform.Translate(Velocity * Time.deltaTime);
    }
}
