namespace VALBEZA
{
    /// <summary>
    /// value is an int array that stays null until assigned.
    /// </summary>
    public class GamingMagic
    {
        public int[] value;//for  loop  0  to 5
    }
}
