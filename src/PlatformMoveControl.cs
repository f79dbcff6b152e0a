/*
 * Moves the Move child along Paths with a DOTween path once the player comes within 14 units
 * horizontally, and carries touching objects by making them children of Move. Collisions arrive
 * through a PlatformMoveDetect on Move, and each rider's earlier parent is stored in Objs so it
 * can be restored on exit. Each enable registers the platform in MapManager.Platforms, which
 * StopGame uses to detach riders.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;

public class PlatformMoveControl : MonoBehaviour
{
    private bool _isActive;
    public PlatformType Type;
    public float MoveSpeed = 1;
    public List<ParentInfor> Objs;
    public Vector3[] Paths;
    private Transform _trans, _player;
    public Transform Move;
    public bool IsClosePath;

    void Awake()
    {
        _trans = transform;
    }

    void Start()
    {
        PlatformMoveDetect detect = Move.GetComponent<PlatformMoveDetect>();

        detect.OnEnter += OnEnter;
        detect.OnExit += OnExit;

        _player = PlayerController.Instance.transform;
    }

    void Update()
    {
        if (_isActive)
            return;
        // Only horizontal distance counts, and once started the platform keeps moving until
        // OnDisable clears the flag.
        if (Mathf.Abs(_trans.position.x - _player.position.x) < 14)
        {
            _isActive = true;
            SetMove();
        }
    }

    void OnEnable()
    {
        MapManager.Instance.Platforms.Add(this);
    }

    /// <summary>
    /// The path needs at least one point because Move is placed at path[0]. Movement is not started
    /// here; SetMove reads Paths later.
    /// </summary>
    public void ActiveMove(List<Vector3> path)
    {
        
        Paths = path.ToArray();
        Move.transform.position = path[0];
    }

    public void SetMove()
    {
        // SetSpeedBased makes MoveSpeed units per second. A closed path is joined end to start and
        // loops forward, while an open path runs back and forth (Yoyo). A loop count of -1 repeats
        // without end.
        if (IsClosePath)
            Move.DOPath(Paths, MoveSpeed,PathType.Linear,PathMode.TopDown2D,10).SetSpeedBased().SetLoops(-1).SetOptions(true).SetEase(Ease.Linear);
        else
            Move.DOPath(Paths, MoveSpeed,PathType.Linear,PathMode.TopDown2D,10).SetSpeedBased().SetLoops(-1,LoopType.Yoyo).SetEase(Ease.Linear);

    }

    void OnDisable()
    {
        // Clearing the flag lets the proximity check start the tween again after the object is
        // re-enabled.
        _isActive = false;
        Move.DOKill();
    }

    void OnEnter(Collision2D coll)
    {
        if (coll.gameObject == PlayerController.Instance.gameObject)
        {
            // The player is attached only while not moving upward, so jumping up into the platform
            // from below does not pick it up; all other objects are attached on any contact.
            if (PlayerController.Instance.Rigid.velocity.y <= 0)
            {
                Objs.Add(new ParentInfor { Obj = coll.gameObject, Parent = coll.transform.parent });
                coll.transform.SetParent(Move);
            }

        }
        else
        {
            Objs.Add(new ParentInfor { Obj = coll.gameObject, Parent = coll.transform.parent });
            coll.transform.SetParent(Move);
        }
    }

    void OnExit(Collision2D coll)
    {
       
        // Only objects recorded in OnEnter are restored, and each one goes back to the parent it
        // had before riding.
        ParentInfor p = Objs.Find(s => s.Obj == coll.gameObject);
        if (p == null)
            return;
        Objs.Remove(p);
        if (coll.gameObject.activeInHierarchy)
            coll.transform.parent = p.Parent;
        
    }

   
}

/// <summary>
/// Pairs a riding object with the parent it had before it was attached to a platform.
/// </summary>
[Serializable]
public class ParentInfor
{
    public GameObject Obj;
    public Transform Parent;
}
