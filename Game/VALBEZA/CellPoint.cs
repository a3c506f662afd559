/*
 * Plain pair of sbyte x and y coordinates, each limited to -128..127.
 */
namespace VALBEZA
{
    public class CellPoint
    {
        public sbyte x;//CellPoint.x   
        public sbyte y;//CellPoint.y   
    }
}
