/*
 * Plain record of four ints: bag index, item id, count and target id.
 */
namespace VALBEZA
{
    public class BagItem
    {
        public int bagIndex;//BagItem.bagIndex   
        public int itemId;//BagItem.itemId   
        public int count;//BagItem.count   
        public int targetId;//BagItem.targetId   
    }
}
