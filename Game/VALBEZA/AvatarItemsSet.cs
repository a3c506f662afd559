/*
 * Holds three AvatarItems groups, an sbyte current value and an int array iconList as plain
 * fields.
 */
namespace VALBEZA
{
    /* 三组装备 */
    public class AvatarItemsSet
    {
        /*一组装备*/
        public AvatarItems set0;
        /*一组装备*/
        public AvatarItems set1;
        /*一组装备*/
        public AvatarItems set2;
        public sbyte current;//AvatarItemsSet.current   
        public int[] iconList;//AvatarItemsSet.iconList   
    }
}
