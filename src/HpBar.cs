using UnityEngine;

public class HpBar : MonoBehaviour
{
    public void UpdateProgress(float ratio)
    {
        throw new System.NotImplementedException();
    }
}
