public class Boss2Controller : BossController
{
    public static float HandDam, MissileDam;
}
