public class Enemy6Controller : EnemyController
{
    public void EnableTriggerAttack()
    {
        throw new System.NotImplementedException();
    }
}
