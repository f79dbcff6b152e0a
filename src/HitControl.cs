using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The combo counter: hits less than ComboTime apart make one run.
/// </summary>
public class HitControl : MonoBehaviour
{
    public static HitControl Instance;
    /// <summary>
    /// The best combo of the run.
    /// </summary>
    public static int MaxHit;
    public float ComboTime = 2;
    public Text TxtHit;
    private int _count;
    private float _lastHit;

    void Awake()
    {
        Instance = this;
    }

    public void AddHit()
    {
        _count = Time.time - _lastHit > ComboTime ? 1 : _count + 1;
        _lastHit = Time.time;
        if (_count > MaxHit)
        {
            MaxHit = _count;
        }
        TxtHit.text = _count + " HITS";
    }

    void Update()
    {
        if (Time.time - _lastHit > ComboTime)
        {
            TxtHit.text = string.Empty;
        }
    }
}
