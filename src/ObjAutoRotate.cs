using UnityEngine;

/// <summary>
/// Spins the object about z at its speed (degrees a second).
/// </summary>
public class ObjAutoRotate : MonoBehaviour
{
    [SerializeField] private float _rotateSpeed;

    void Update()
    {
        transform.eulerAngles += new Vector3(0, 0, _rotateSpeed * Time.deltaTime);
    }

    public float GetRotateSpeed()
    {
        return _rotateSpeed;
    }

    public void SetRotateSpeed(float speed)
    {
        _rotateSpeed = speed;
    }
}
