/*
 * Reads two shorts, an sbyte flag and a long remaining time, in that fixed order; isFullPower
 * arrives as an sbyte, not a bool.
 */
using VALBEZA;


namespace ProtocolClient
{
	public class SC_PlayerPowerInfo : IReadMessage
	{
		public short power;

		public short powerMax;

		public sbyte isFullPower;

		public long powerRemainTime;

		public SC_PlayerPowerInfo (OutStream buffer)
		{
			this.power = buffer.ReadShort ();
			this.powerMax = buffer.ReadShort ();
			this.isFullPower = buffer.ReadSByte ();
			this.powerRemainTime = buffer.ReadLong ();
		}
	}
}
