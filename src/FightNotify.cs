using UnityEngine;

/// <summary>
/// The FIGHT banner: shown for a moment when an arena's fight starts.
/// </summary>
public class FightNotify : MonoBehaviour
{
    public void RunAnimation()
    {
        gameObject.SetActive(true);
        CancelInvoke();
        Invoke("Hide", 1f);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
