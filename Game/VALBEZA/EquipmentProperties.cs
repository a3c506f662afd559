/*
 * Holds five double-valued stats, atk, hp, doubleAtk, luckly and morale, as plain fields with no
 * logic.
 */
namespace VALBEZA
{
    public class EquipmentProperties
    {
        public double atk;//EquipmentProperties.atk   
        public double hp;//EquipmentProperties.hp   
        public double doubleAtk;//EquipmentProperties.doubleAtk   
        public double luckly;//EquipmentProperties.luckly   
        public double morale;//EquipmentProperties.morale   
    }
}
