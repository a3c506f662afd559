/*
 * Plain record of an itemId with required and has counts.
 */
namespace VALBEZA
{
    public class ForgeItem
    {
        public int itemId;//ForgeItem.itemId   
        public int required;//ForgeItem.required   
        public int has;//ForgeItem.has   
    }
}
