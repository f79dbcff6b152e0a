/*
 * Sets each mover's speed once at start and turns its animated child to face left or right by
 * mirroring the x scale captured in Awake.
 */
using System;
using UnityEngine;

public class MoveBase : RaycastBase
{
    [Tooltip("Tỉ lệ di chuyển so vớ tốc độ di chuyển cơ bản")]
    public float SpeedRate;
    [Tooltip("Tốc độ di chuyển, được tính dựa trên tốc độ di chuyển và tỉ lệ di chuyển")]
    public float MoveSpeed;
    public Transform AnimTrans;
    private Vector3 _defaultScale, _invertScale;
    public override void Awake()
    {
        if (AnimTrans == null)
        {
            // With no AnimTrans assigned, the first child is taken as the part to flip.
            AnimTrans = transform.GetChild(0);
        }
        base.Awake();
        _defaultScale = AnimTrans.localScale;
        _invertScale = _defaultScale;
        // Example: a scale of (2,1,1) gives (-2,1,1), so repeated flips never compound.
        _invertScale.x = -_invertScale.x;
    }
    public virtual void Start()
    {
        // Example: a base of 5 and a rate of 1.2 give 6, and the jitter puts the speed between 5.7
        // and 6.3.
        MoveSpeed = GameController.EnemySpeedBase * SpeedRate + UnityEngine.Random.Range(-0.3f, 0.3f);
    }
    public void ResetFacing()
    {
        AnimTrans.localScale = _defaultScale;
        IsFacingLeft = false;
    }
    public void SetFacingLeft()
    {
        AnimTrans.localScale = _invertScale;
        IsFacingLeft = true;
    }
    public void SetFacingRight()
    {
        AnimTrans.localScale = _defaultScale;
        IsFacingLeft = false;
    }
}
