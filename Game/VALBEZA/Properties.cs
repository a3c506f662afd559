/*
 * Five double stats, attack, hp, doubleAtk, morale and sta, held as plain fields.
 */
namespace VALBEZA
{
    public class Properties
    {
        public double attack;//Properties.attack   
        public double hp;//Properties.hp   
        public double doubleAtk;//Properties.doubleAtk   
        public double morale;//Properties.morale   
        public double sta;//Properties.sta   
    }
}
