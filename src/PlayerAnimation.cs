/*
 * Holds the Spine animation names a player uses, each editable in the inspector with a default
 * clip name, plus play times for some of those clips. GetDuration reads each clip's length from
 * the PlayerController singleton's skeleton and divides it by that skeleton's timeScale. The
 * stored values are therefore seconds at the current playback speed, and they must be recomputed
 * if timeScale changes.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

[System.Serializable]
public class PlayerAnimation
{
    [SpineAnimation]
    public string StandUp = "StandUp";
    [SpineAnimation]
    public string Idle = "Idle";
    [SpineAnimation]
    public string Run = "Run";
    [SpineAnimation]
    public string Attack1 = "Attack1";
    [SpineAnimation]
    public string Attack2 = "Attack2";
    [SpineAnimation]
    public string Attack3 = "Attack3";
    [SpineAnimation]
    public string Attack4 = "Attack4";
    [SpineAnimation]
    public string Ulti = "Ulti";
    /// <summary>
    /// XXHX and TakeDam both default to the clip named Take, so they play the same animation unless
    /// one is changed in the inspector.
    /// </summary>
    [SpineAnimation]
    public string XXHX = "Take";
    [SpineAnimation]
    public string XXHXEnd = "X-X-H-X-End";
    [SpineAnimation]
    public string Dash = "Dash";
    [SpineAnimation]
    public string XXD = "X-X-D";
    [SpineAnimation]
    public string Dash2 = "Dash2";
    [SpineAnimation]
    public string DashAttack;
    [SpineAnimation]
    public string JumpAttack1 = "JumpAttack";
    /// <summary>
    /// This defaults to the same clip as JumpAttack1, so both get equal durations unless one is
    /// reassigned.
    /// </summary>
    [SpineAnimation]
    public string JumpAttack2 = "JumpAttack";
    [SpineAnimation]
    public string JumpUp = "JumpUp";
    [SpineAnimation]
    public string JumpDown = "JumpDown";
    [SpineAnimation]
    public string TakeDam = "Take";
    
    [SpineAnimation]
    public string Knockdown;
    [SpineAnimation]
    public string StartSkill;
    [SpineAnimation]
    public string EndSkill;
        
    [SpineAnimation]
    public string Player3UltiLoop1;
    [SpineAnimation]
    public string Player3UltiLoop2;
    [SpineAnimation]
    public string Player3UltiEnd;

    /// <summary>
    /// GetDuration fills Knockdown, Attack1 to Attack3, both jump attacks, DashAttack, Ulti, XXD
    /// and XXHXEnd, and the two Player3Ulti fields only for player id 2; every other duration keeps
    /// its serialized value.
    /// </summary>
    public float KnockdownDuration;
    
    public float Attack1Duration;
    public float Attack2Duration;
    public float Attack3Duration;
    public float Attack4Duration;
    public float UltiDuration;
    public float XXHXEndDuration;
    public float DashDuration;
    public float XXDDuration;
    public float Dash2Duration;
    public float DashAttackDuration;
    public float JumpAttack1Duration;
    public float JumpAttack2Duration;
    public float JumpUpDuration;
    public float JumpDownDuration;
    public float TakeDamDuration;

    public float StartSkillDuration;
    public float EndSkillDuration;
    
    
    public float Player3UltiLoop2Duration;
    public float Player3UltiEndDuration;

    /// <summary>
    /// PlayerController.Instance and its SpinAni must exist before this runs, since each line reads
    /// the skeleton through the singleton.
    /// </summary>
    public void GetDuration()
    {
        // For example, a 1.2 second clip at timeScale 1.5 gives 0.8 seconds; a zero timeScale
        // yields a non-finite float rather than an exception.
        KnockdownDuration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Knockdown) / PlayerController.Instance.SpinAni.timeScale ;
        
        Attack1Duration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Attack1) / PlayerController.Instance.SpinAni.timeScale;
        Attack2Duration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Attack2) / PlayerController.Instance.SpinAni.timeScale;
        Attack3Duration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Attack3) / PlayerController.Instance.SpinAni.timeScale;
        JumpAttack1Duration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, JumpAttack1) / PlayerController.Instance.SpinAni.timeScale;
        JumpAttack2Duration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, JumpAttack2) / PlayerController.Instance.SpinAni.timeScale;
        DashAttackDuration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, DashAttack) / PlayerController.Instance.SpinAni.timeScale;
        UltiDuration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Ulti) / PlayerController.Instance.SpinAni.timeScale;
        XXDDuration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, XXD) / PlayerController.Instance.SpinAni.timeScale;
        XXHXEndDuration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, XXHXEnd) / PlayerController.Instance.SpinAni.timeScale;
        
        // Other ids leave these two fields untouched, and Player3UltiLoop1 is never measured.
        if (GameController.PlayerId == 2)
        {
            Player3UltiLoop2Duration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Player3UltiLoop2) / PlayerController.Instance.SpinAni.timeScale;
            Player3UltiEndDuration = GameHelper.GetAnimationLeng(PlayerController.Instance.SpinAni, Player3UltiEnd) / PlayerController.Instance.SpinAni.timeScale;
        }
    }
}
