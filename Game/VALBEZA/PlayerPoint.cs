/*
 * Plain record of three ints: playerId, point and add.
 */
namespace VALBEZA
{
    public class PlayerPoint
    {
        public int playerId;//PlayerPoint.playerId   
        public int point;//PlayerPoint.point   
        public int add;//PlayerPoint.add   
    }
}
