/*
 * Pairs a short power value with a short max.
 */
namespace VALBEZA
{
    public class Power
    {
        public short power;//Power.power   
        public short max;//Power.max   
    }
}
