/*
 * Drives SawObj along Paths with DOTween while the player is within 14 units horizontally, and
 * stops and hides the first child when the player moves beyond that. Paths starts as the waypoints
 * of the attached DOTweenPath and can be replaced through ActivePath.
 */
using DG.Tweening;

using UnityEngine;

public class SawControl : MonoBehaviour {
    public float MoveSpeed = 1;
    public Vector3[] Paths;
    public Transform SawObj;
    private Transform _trans;
    private bool _isActive;
    public bool IsClosePath;
    private Transform _player;

    void Awake()
    {
        _trans = transform;
        Paths = GetComponent<DG.Tweening.DOTweenPath>().wps.ToArray();
        // The first child stays hidden until the player first comes within range.
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void Start()
    {
        _player = PlayerController.Instance.transform;
    }

    void OnEnable()
    {
        _isActive = false;
      
    }
    /// <summary>
    /// Resets the saw to this object's position and swaps in the new path. A saw that is already
    /// running restarts on the new path; otherwise the path is used at the next activation.
    /// </summary>
    public void ActivePath(Vector3[] path)
    {
        SawObj.position = transform.position;
        Paths = path;
        if (_isActive)
        {
            SawObj.transform.DOKill();
            ActiveObj();
        }
     
        
    }

    /// <summary>
    /// Unlike the moving platform, the saw switches off again whenever the player leaves the
    /// 14-unit range, so it only runs near the player.
    /// </summary>
    void Update()
    {
        if (Mathf.Abs(_trans.position.x - _player.position.x) < 14)
        {
            if (!_isActive)
            {
                ActiveObj();
            }
        }
        else
        {
            if (_isActive)
            {
                _isActive = false;
                SawObj.DOKill();
                transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    void ActiveObj()
    {
        _isActive = true;
        transform.GetChild(0).gameObject.SetActive(true);
        // With a speed of zero or below the saw is shown but stays still; otherwise Paths needs at
        // least one point for the start position.
        if (MoveSpeed <= 0)
            return;
        SawObj.transform.position = Paths[0];
        // A closed path is joined end to start and loops forward; an open path runs back and
        // forth. MoveSpeed is in units per second.
        if (IsClosePath)
            SawObj.DOPath(Paths, MoveSpeed,PathType.Linear,PathMode.TopDown2D,10).SetSpeedBased().SetLoops(-1).SetOptions(true).SetEase(Ease.Linear);
        else
            SawObj.DOPath(Paths, MoveSpeed,PathType.Linear,PathMode.TopDown2D,10).SetSpeedBased().SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);
    }
  
    void OnDisable()
    {
        SawObj.DOKill();
    }
}
