namespace VALBEZA
{
    /// <summary>
    /// cols and rows are sbyte arrays, so every index stays within -128..127.
    /// </summary>
    public class BoardRemove
    {
        public Cell[] cellList;//for  loop   1  to Cell
        public sbyte type;//BoardRemove.type  0 随机 1-3 直线  1：男 2：女 3：男女
        public sbyte[] cols;//for  loop   1  to BoardRemove.type<3
        public sbyte[] rows;//for  loop   1  to BoardRemove.type<3
        public int sourceId;//BoardRemove.sourceId   
    }
}
