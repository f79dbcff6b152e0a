using UnityEngine;

public class FightNotify : MonoBehaviour
{
    public void RunAnimation()
    {
        throw new System.NotImplementedException();
    }
}
