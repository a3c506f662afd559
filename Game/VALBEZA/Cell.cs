namespace VALBEZA
{
    /// <summary>
    /// A board cell: its point plus two single-byte codes, type and state.
    /// </summary>
    public class Cell
    {
        /*棋盘编号*/
        public CellPoint point;
        /*类型*/
        public sbyte type;//Cell.type  0: type=boardId 1: 宝物  2: 物品   3: 水晶球   4: 力量   5: 体力  1-7   
        public sbyte state;//Cell.state  0: 锁定 1：自由 2：普通图标   
    }
}
