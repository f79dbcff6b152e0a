using UnityEngine;

public class ObjAutoRotate : MonoBehaviour
{
    [SerializeField] private float _rotateSpeed;

    public float GetRotateSpeed()
    {
        return _rotateSpeed;
    }
}
