/*
 * Decodes a result code and then, only when the following flag byte equals 1, a Role record;
 * otherwise role stays null.
 */
namespace ProtocolClient
{
    public class SC_CreateRole : IReadMessage
    {    
        public sbyte result;
        public VALBEZA.Role role;
        public SC_CreateRole(VALBEZA.OutStream buffer)
        {
			this.result = buffer.ReadSByte();		
		    //是否新角色的数据
		    sbyte roleDataFlag = buffer.ReadSByte();
        	// Role fields mix widths: short power and nameModifyTimes, long silver and gold, sbyte
        	// gender, and ints for the rest. Each Read call's width must match the sender field by
        	// field.
        	if (roleDataFlag == 1) {
        		this.role = new VALBEZA.Role();
        		this.role.id = buffer.ReadInt();	
        		this.role.name = buffer.ReadString();	
        		this.role.power = buffer.ReadShort();	
        		this.role.fa = buffer.ReadInt();	
        		this.role.silver = buffer.ReadLong();	
        		this.role.gold = buffer.ReadLong();
        		this.role.gender = buffer.ReadSByte();
        		this.role.pvpPoint = buffer.ReadInt();
        		this.role.iconId = buffer.ReadInt();
        		this.role.nameModifyTimes = buffer.ReadShort();	
        	}
        }
    }
}
