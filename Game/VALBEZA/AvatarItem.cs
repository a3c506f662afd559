/*
 * Plain record pairing an itemId and itemLevel with a string pId.
 */
namespace VALBEZA
{
    /* 装备物品(货币币种) */
    public class AvatarItem
    {
        public int itemId;//AvatarItem.itemId   
        public string pId;//AvatarItem.pId   
        public int itemLevel;//AvatarItem.itemLevel   
    }
}
