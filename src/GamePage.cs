using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game overlay: the player's HP bar, the boss bar, the run's soul count and the FIGHT banner.
/// </summary>
public class GamePage : PageBase
{
    /// <summary>
    /// While set, the boss bar runs towards the boss's HP.
    /// </summary>
    public static bool IsBossUpdate;
    public GameObject BossHp;
    public GameObject SoulBg;
    public FightNotify FightNotify;
    public Image HpFill, BossHpFill;
    public Text TxtSoul;
    float _bossHp;

    public override void Awake()
    {
        GameController.OnNumSoulChange += () => TxtSoul.text = GameController.NumSoul.ToString();
    }

    void Update()
    {
        if (IsBossUpdate)
        {
            BossHpFill.fillAmount = Mathf.MoveTowards(BossHpFill.fillAmount, _bossHp, Time.deltaTime);
        }
    }

    public void ResetHpBar()
    {
        HpFill.fillAmount = 1;
    }

    public void UpdateHp(float ratio)
    {
        HpFill.fillAmount = ratio;
    }

    /// <summary>
    /// Sets the bar at ratio; it then fills up to a boss at full HP.
    /// </summary>
    public void ResetHpBarBoss(float ratio)
    {
        BossHpFill.fillAmount = ratio;
        _bossHp = 1;
    }

    public void UpdateHpBoss(float ratio)
    {
        _bossHp = ratio;
    }
}
