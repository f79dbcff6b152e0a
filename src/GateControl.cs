/*
 * Shows the gate and plays its start animation, plays the end animation on deactivation, and hides
 * the object when EndAnimation is called.
 */
using UnityEngine;

public class GateControl : MonoBehaviour
{
    [SerializeField] private Animator _ani;
    public void ActiveGate()
    {
        gameObject.SetActive(true);
        _ani.Play("StartAnim");
    }

    public void DeactiveGate()
    {
        _ani.Play("EndAnim");
    }

    public void EndAnimation()
    {
        gameObject.SetActive(false);
    }
}
