/*
 * Serializes a move request (protocol 303) as two optional points, from then to, each written as a
 * 1 byte plus x and y sbytes, or a single 0 byte when null.
 */
using VALBEZA;

namespace ProtocolClient 
{
	public class CS_GameMove:IWriteMessage
	{
		public CellPoint from;//<br> * from field
		public CellPoint to;//<br> * from field
		
		/** 
	 * Constructor
	 */ 
		public CS_GameMove()
		{
		}
		
		/** 
	 * Write to buffer
	 */ 
		public void write(InStream buffer)
		{
			if (null != from)
			{
				buffer.WriteSByte(1);
				buffer.WriteSByte(from.x);
				buffer.WriteSByte(from.y);
			}
			else
			{
				buffer.WriteSByte(0);
			}
			if (null != to)
			{
				buffer.WriteSByte(1);
				buffer.WriteSByte(to.x);
				buffer.WriteSByte(to.y);
			}
			else
			{
				buffer.WriteSByte(0);
			}
		}
		public short getProtocol()
		{
			return 303;
		}
	}
}
