/*
 * Plain record of an int index and a string content.
 */
namespace VALBEZA
{
    public class BillBoardInfo
    {
        public int index;//BillBoardInfo.index   
        public string content;//BillBoardInfo.content   
    }
}
