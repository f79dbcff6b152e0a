/// <summary>
/// A melee walker like Enemy1, whose hitbox its own attack event turns on.
/// </summary>
public class Enemy6Controller : Enemy1Controller
{
    public void EnableTriggerAttack()
    {
        TriggerAttack1.SetActive(true);
    }
}
