/*
 * Decodes a reply that carries a type, a result code and a length-prefixed list of link entries,
 * each entry read field by field in wire order.
 */
using VALBEZA;

namespace ProtocolClient {

    public class SC_WeChatLink: IReadMessage {
        public sbyte type;
        public sbyte result;
        public WeChatLink[] weChatLink;

        public SC_WeChatLink(OutStream buffer) {
            this.type = buffer.ReadSByte();
            this.result = buffer.ReadSByte();
            // A 16-bit count sizes the array, so zero gives an empty array rather than null, and a
            // negative count makes the array creation throw.
            short weChatLinkLength = buffer.ReadShort();
            this.weChatLink = new WeChatLink[weChatLinkLength];
            // Each entry reads one signed byte, five ints and two strings, and reordering any read
            // shifts every field after it.
            for(short i = 0; i < weChatLinkLength; i++) {
                this.weChatLink[i] = new WeChatLink();
                this.weChatLink[i].type = buffer.ReadSByte();
                this.weChatLink[i].index = buffer.ReadInt();
                this.weChatLink[i].playerId = buffer.ReadInt();
                this.weChatLink[i].playerPVPPoint = buffer.ReadInt();
                this.weChatLink[i].playerVipLevel = buffer.ReadInt();
                this.weChatLink[i].playerIcon = buffer.ReadInt();
                this.weChatLink[i].name = buffer.ReadString();
                this.weChatLink[i].content = buffer.ReadString();
            }
        }

    }

}
