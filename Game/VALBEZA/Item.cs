namespace VALBEZA
{
    /// <summary>
    /// All five fields are ints, including skillid and level.
    /// </summary>
    public class Item
    {
        public int itemId;//Item.itemId   
        public int count;//Item.count   
        public int itemType;//Item.itemType   
        public int skillid;//Item.skillid   
        public int level;//Item.level   
    }
}
