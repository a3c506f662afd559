/*
 * Checks the wire format in both directions: a login request must serialize to exact
 * length-prefixed bytes, and a hand-built reply must land in NetCallBack's shared queue as module,
 * method name and message.
 */
using System.Collections;
using ProtocolClient;
using VALBEZA;
using Xunit;

/// <summary>The wire protocol as the program joins it: requests framed by Message, replies parsed into NetCallBack's queue.</summary>
public class ProtocolTests
{
	[Fact]
	public void RequestIsFramedWithItsLengthIdAndBigEndianFields()
	{
		byte[] bytes = new Message(new CS_Login { username = "ab", password = "é", version = "1", useInfoId = null }).ToBytes();
		// 17 bytes: a 2-byte length counting itself, a 2-byte id, then each string as a big-endian
		// byte count and its UTF-8 bytes ("é" is C3 A9). The null useInfoId becomes 0, 0.
		Assert.Equal(new byte[] { 0, 17, 0x0C, 0x03, 0, 2, (byte)'a', (byte)'b', 0, 2, 0xC3, 0xA9, 0, 1, (byte)'1', 0, 0 }, bytes);
	}

	[Fact]
	public void ReplyReachesTheQueueAsModuleMethodAndMessage()
	{
		var reply = new InStream();
		// Placeholder for the length, filled in once the size is known.
		reply.WriteShort((short)0);
		reply.WriteShort((short)3074);
		reply.WriteBool(true);
		reply.WriteLong(77L);
		reply.WriteShort(0, (short)reply.GetSize());
		Queue queue = NetCallBack.Current().paramQueue;
		// The queue is shared, so leftover entries would be dequeued first.
		queue.Clear();
		new NetService.LoginService().AnalySisData(reply.GetByteStream());
		var entry = (ArrayList)queue.Dequeue();
		Assert.Equal(1, entry[0]);
		Assert.Equal("RtCheckVersion", entry[1]);
		var message = Assert.IsType<SC_CheckProtocol>(entry[2]);
		Assert.True(message.match);
		Assert.Equal(77L, message.xmlVersion);
	}
}
