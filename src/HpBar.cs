using UnityEngine;

/// <summary>
/// An enemy's HP bar: the fill it sits on is scaled along x.
/// </summary>
public class HpBar : MonoBehaviour
{
    public void UpdateProgress(float ratio)
    {
        transform.localScale = new Vector3(ratio, 1, 1);
    }
}
