/*
 * Holds six double fields, including powerRecover, and one int, ab, as plain values.
 */
namespace VALBEZA
{
    public class PlayerProperties
    {
        public double powerRecover;//PlayerProperties.powerRecover   
        /*基础属性*/
        public double atk;
        /*基础属性*/
        public double hp;
        /*基础属性*/
        public double doubleAtk;
        /*基础属性*/
        public double morale;
        /*基础属性*/
        public double sta;
        /*基础属性*/
        public int ab;
    }
}
