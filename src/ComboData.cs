public class ComboData
{
    public void InitCombo()
    {
        throw new System.NotImplementedException();
    }
}
