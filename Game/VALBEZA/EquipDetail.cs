/*
 * Plain record of one equipment piece: ids, a short strengthenTimes, nested EquipmentProperties
 * and two sell prices.
 */
namespace VALBEZA
{
    public class EquipDetail
    {
        public string pId;//EquipDetail.pId   
        public int itemId;//EquipDetail.itemId   
        public short strengthenTimes;//EquipDetail.strengthenTimes   
        /*装备属性*/
        public EquipmentProperties properties;
        public int sellGold;//EquipDetail.sellGold   
        public int sellSliver;//EquipDetail.sellSliver   
    }
}
