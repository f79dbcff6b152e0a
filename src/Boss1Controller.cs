public class Boss1Controller : BossController
{
    public void AttackRightHand()
    {
        throw new System.NotImplementedException();
    }

    public void AttackLeftHand()
    {
        throw new System.NotImplementedException();
    }
}
