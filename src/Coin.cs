using UnityEngine;

public class Coin : MonoBehaviour
{
    public void Init2(Vector3 pos)
    {
        throw new System.NotImplementedException();
    }
}
