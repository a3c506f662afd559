/*
 * Holds one bag slot's equipment. pId and itemId also appear inside detail, and nothing here keeps
 * the two copies equal.
 */
namespace VALBEZA
{
    public class EquipBagItem
    {
        public int bagIndex;//EquipBagItem.bagIndex   
        public string pId;//EquipBagItem.pId   
        public int itemId;//EquipBagItem.itemId   
        public int itemLevel;//EquipBagItem.itemLevel   
        /*装备详情*/
        public EquipDetail detail;
    }
}
