/*
 * Decodes a server message with a result code, an sbyte idx, and then the same optional
 * avatar-slot and player-properties blocks as SC_AvatarItemOff, each gated by an sbyte flag equal
 * to 1. The only layout difference is idx, read straight after result. A change to the shared
 * blocks therefore needs the same edit in both decoders to keep them in step.
 */
namespace ProtocolClient
{
    public class SC_AvatarItemOn : IReadMessage
    {    
        public sbyte result;
        public sbyte idx;
        public VALBEZA.AvatarItems avatar;
        public VALBEZA.PlayerProperties properties;
        public SC_AvatarItemOn(VALBEZA.OutStream buffer)
        {
             result = buffer.ReadSByte();      
             // idx sits between result and avatarFlag. Without this read, the idx byte would be
             // taken as the avatar flag and every later field would shift.
             idx = buffer.ReadSByte();		
             sbyte avatarFlag = buffer.ReadSByte();
             if (avatarFlag == 1) {
                 this.avatar = new VALBEZA.AvatarItems();
             	// Slots are flagged one by one. With flags 1, 0, 0, 1 only item0 and item3 are
             	// built; item1 and item2 stay null.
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
                 // fashionId is read after all four slot flags have been handled, whether or not
                 // any slot was present.
                 this.avatar.fashionId = buffer.ReadInt();		
             }
             sbyte properFlag = buffer.ReadSByte();
             // properties is left null when properFlag is not 1, whether or not avatar was
             // present.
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
