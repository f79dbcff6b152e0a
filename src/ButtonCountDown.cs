using UnityEngine;

public class ButtonCountDown : MonoBehaviour
{
    public void ResetCountDown()
    {
        throw new System.NotImplementedException();
    }
}
