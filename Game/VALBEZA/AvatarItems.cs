namespace VALBEZA
{
    /* 一组装备 */
    public class AvatarItems
    {
        /*装备物品类*/
        public AvatarItem item0;   //for  loop  0  to AvatarItem.size-1 AvatarItem
        public AvatarItem item1;   //for  loop  0  to AvatarItem.size-1 AvatarItem
        public AvatarItem item2;   //for  loop  0  to AvatarItem.size-1 AvatarItem
        public AvatarItem item3;   //for  loop  0  to AvatarItem.size-1 AvatarItem
        /// <summary>
        /// fashionId sits beside four fixed slots, item0 to item3, which are separate fields rather
        /// than an array.
        /// </summary>
        public int fashionId;//AvatarItems.fashionId   
    }
}
