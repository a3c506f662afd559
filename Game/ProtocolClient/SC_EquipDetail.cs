/*
 * Decodes a result code, a string pId and an optional EquipDetail, laid out like the detail inside
 * SC_EquipBag entries. The detail is built only when its flag is 1, and its properties only when a
 * second flag is 1; otherwise the field stays null.
 */
namespace ProtocolClient
{
    public class SC_EquipDetail : IReadMessage
    {    
        public sbyte result;
        public string pId;
        public VALBEZA.EquipDetail detail;
        public SC_EquipDetail(VALBEZA.OutStream buffer)
        {
             result = buffer.ReadSByte();      
             // pId is read before the detail flag, so it is set even when detail is null.
             pId = buffer.ReadString();		
             sbyte detailFlag = buffer.ReadSByte();
             if (detailFlag == 1) {
                 this.detail = new VALBEZA.EquipDetail();
                 this.detail.pId = buffer.ReadString();		
                 this.detail.itemId = buffer.ReadInt();		
                 this.detail.strengthenTimes = buffer.ReadShort();		
                 sbyte propFlag = buffer.ReadSByte();
                 if (propFlag == 1) {
                     this.detail.properties = new VALBEZA.EquipmentProperties();
                     this.detail.properties.atk = buffer.ReadDouble();		
                     this.detail.properties.hp = buffer.ReadDouble();		
                     this.detail.properties.doubleAtk = buffer.ReadDouble();		
                     this.detail.properties.luckly = buffer.ReadDouble();		
                     this.detail.properties.morale = buffer.ReadDouble();		
                 }
                 // The two sell values are read whether or not properties were present.
                 this.detail.sellGold = buffer.ReadInt();		
                 this.detail.sellSliver = buffer.ReadInt();		
             }
        }
    }
}
