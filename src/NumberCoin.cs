using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The coin counter the in-game shop shows: the soul wallet.
/// </summary>
public class NumberCoin : MonoBehaviour
{
    public Text TxtCoin;

    void OnEnable()
    {
        TxtCoin.text = GameData.NumSoul.ToString();
    }
}
