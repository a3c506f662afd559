/*
 * Plain record of itemId, name and an sbyte grade.
 */
namespace VALBEZA
{
    public class ForgeListItem
    {
        public int itemId;//ForgeListItem.itemId   
        public string name;//ForgeListItem.name   
        public sbyte grade;//ForgeListItem.grade   
    }
}
