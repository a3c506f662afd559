/*
 * Mirrors AvatarItems, with four slots and a fashionId, but each slot holds a full EquipDetail.
 */
namespace VALBEZA
{
    public class PlayerAvatarItemDetails
    {
        /*装备详情*/
        public EquipDetail item0;
        /*装备详情*/
        public EquipDetail item1;
        /*装备详情*/
        public EquipDetail item2;
        /*装备详情*/
        public EquipDetail item3;
        public int fashionId;//PlayerAvatarItemDetails.fashionId   
    }
}
