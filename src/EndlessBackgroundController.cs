using UnityEngine;

public class EndlessBackgroundController : MonoBehaviour
{
    public void MoveNextWave()
    {
        throw new System.NotImplementedException();
    }
}
