namespace VALBEZA
{
    /// <summary>
    /// exchangeList can hold several swaps, but one type and one sourceId apply to the whole
    /// object.
    /// </summary>
    public class BoardExchange
    {
        public Exchange[] exchangeList;//for  loop   1  to Exchange
		
        public sbyte type;//BoardExchange.type  0: 俩俩交换   非0：概率改变   
        public int sourceId;//BoardExchange.sourceId  0：初始化棋盘 1-4：普通技能 5-8:天赋技能 9-12：充能技能 0x1-0xF：物品字符 0x10-0x1F：EX物品宝石   
    }
}
