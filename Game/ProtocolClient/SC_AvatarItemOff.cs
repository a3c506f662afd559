/*
 * Decodes a server message with a result code, an optional set of four avatar slots plus a fashion
 * id, and an optional block of player properties. Each optional part is preceded by an sbyte flag
 * and is read only when that flag equals 1; otherwise the matching field stays null. Reads follow
 * the wire order exactly, so flags and fields cannot be reordered on their own.
 */
namespace ProtocolClient
{
    public class SC_AvatarItemOff : IReadMessage
    {    
        public sbyte result;
        public VALBEZA.AvatarItems avatar;
        public VALBEZA.PlayerProperties properties;
        public SC_AvatarItemOff(VALBEZA.OutStream buffer)
        {
             result = buffer.ReadSByte();      
             sbyte avatarFlag = buffer.ReadSByte();
             // When avatarFlag is not 1, the whole avatar block is absent, fashionId included, and
             // the next byte read is properFlag.
             if (avatarFlag == 1) {
                 this.avatar = new VALBEZA.AvatarItems();
             	// Each of the four slots has its own flag, so any slot can be empty. An empty slot
             	// leaves its item field null while the later slots are still read in order.
             	sbyte item0Flag = buffer.ReadSByte();
             	if (item0Flag == 1) {
             	    this.avatar.item0 = new VALBEZA.AvatarItem();
             	    this.avatar.item0.itemId = buffer.ReadInt();		
             	    this.avatar.item0.pId = buffer.ReadString();		
             	    this.avatar.item0.itemLevel = buffer.ReadInt();	
             	}
                 sbyte item1Flag = buffer.ReadSByte();
             	if (item1Flag == 1) {
             	    this.avatar.item1 = new VALBEZA.AvatarItem();
             	    this.avatar.item1.itemId = buffer.ReadInt();		
             	    this.avatar.item1.pId = buffer.ReadString();		
             	    this.avatar.item1.itemLevel = buffer.ReadInt();	
             	}
                 sbyte item2Flag = buffer.ReadSByte();
             	if (item2Flag == 1) {
             	    this.avatar.item2 = new VALBEZA.AvatarItem();
             	    this.avatar.item2.itemId = buffer.ReadInt();		
             	    this.avatar.item2.pId = buffer.ReadString();		
             	    this.avatar.item2.itemLevel = buffer.ReadInt();	
             	}
                 sbyte item3Flag = buffer.ReadSByte();
             	if (item3Flag == 1) {
             	    this.avatar.item3 = new VALBEZA.AvatarItem();
             	    this.avatar.item3.itemId = buffer.ReadInt();		
             	    this.avatar.item3.pId = buffer.ReadString();		
             	    this.avatar.item3.itemLevel = buffer.ReadInt();	
             	}
                 // fashionId is read even when all four slot flags are 0. The smallest possible
                 // avatar block is therefore four flag bytes followed by this int.
                 this.avatar.fashionId = buffer.ReadInt();		
             }
             sbyte properFlag = buffer.ReadSByte();
             // The properties block is six doubles followed by one int, ab. Each read width must
             // match what the sender wrote, or every later value is misread.
             if (properFlag == 1) {
                 this.properties = new VALBEZA.PlayerProperties();
                 this.properties.powerRecover = buffer.ReadDouble();		
                 this.properties.atk = buffer.ReadDouble();		
                 this.properties.hp = buffer.ReadDouble();		
                 this.properties.doubleAtk = buffer.ReadDouble();		
                 this.properties.morale = buffer.ReadDouble();		
                 this.properties.sta = buffer.ReadDouble();		
                 this.properties.ab = buffer.ReadInt();		
             }
        }
    }
}
