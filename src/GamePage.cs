using UnityEngine;

public class GamePage : PageBase
{
    public static bool IsBossUpdate;
    public GameObject BossHp;
    public GameObject SoulBg;
    public FightNotify FightNotify;

    public void ResetHpBar()
    {
        throw new System.NotImplementedException();
    }

    public void ResetHpBarBoss(float ratio)
    {
        throw new System.NotImplementedException();
    }

    public void UpdateHpBoss(float ratio)
    {
        throw new System.NotImplementedException();
    }
}
