/*
 * Plain record of an sbyte type and an index, plus id/count pairs for the item and for the needed
 * item.
 */
namespace VALBEZA
{
    public class BlackMarketItem
    {
        public sbyte type;//BlackMarketItem.type   
        public int index;//BlackMarketItem.index   
        public int itemId;//BlackMarketItem.itemId   
        public int itemnum;//BlackMarketItem.itemnum   
        public int needitemId;//BlackMarketItem.needitemId   
        public int needitemNum;//BlackMarketItem.needitemNum   
    }
}
