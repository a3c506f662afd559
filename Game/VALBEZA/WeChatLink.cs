namespace VALBEZA
{
    /// <summary>
    /// type is a single sbyte; the identity, rank and icon fields are ints.
    /// </summary>
    public class WeChatLink
    {
        public sbyte type;//WeChatLink.type  0：平台返回 1：客户端废除 2：服务器返回   
        public int index;//WeChatLink.index   
        public int playerId;//WeChatLink.playerId   
        public int playerPVPPoint;//WeChatLink.playerPVPPoint   
        public int playerVipLevel;//WeChatLink.playerVipLevel   
        public int playerIcon;//WeChatLink.playerIcon   
        public string name;//WeChatLink.name   
        public string content;//WeChatLink.content   
    }
}
