using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A control button's cool-down: after StartCountDown the button is off for CountDown seconds.
/// </summary>
public class ButtonCountDown : MonoBehaviour
{
    public float CountDown = 10;
    private float _timeLeft;

    public void StartCountDown()
    {
        _timeLeft = CountDown;
        GetComponent<Button>().interactable = false;
    }

    public void ResetCountDown()
    {
        _timeLeft = 0;
        GetComponent<Button>().interactable = true;
    }

    void Update()
    {
        if (_timeLeft > 0)
        {
            _timeLeft -= Time.deltaTime;
            if (_timeLeft <= 0)
            {
                ResetCountDown();
            }
        }
    }
}
