/*
 * Pairs a bagIndex with a count, both ints.
 */
namespace VALBEZA
{
    /* 卖出的物品   */
    public class SellItem
    {
        public int bagIndex;//SellItem.bagIndex   
        public int count;//SellItem.count   
    }
}
