/*
 * Holds an sbyte array weekSignNum, two sbyte month counts and a short monthSignFixGold.
 */
namespace VALBEZA
{
    public class SignDetail
    {
        /*星期几已签到*/
        public sbyte[] weekSignNum;
        public sbyte monthSignNum;//SignDetail.monthSignNum   
        public sbyte monthSignFixNum;//SignDetail.monthSignFixNum  补签次数   
        public short monthSignFixGold;//SignDetail.monthSignFixGold   
    }
}
