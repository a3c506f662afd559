// The game-server stand-in's TCP session: splits the client's stream into packets (int16 big-endian length counting itself, int16 id, body) and answers each through Handlers.Table.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using VALBEZA;

namespace GameServer
{
	public class Session
	{
		/// <summary>Requests answered before an account is logged in; every other request needs one.</summary>
		static readonly HashSet<short> beforeLogin = new HashSet<short> { 225, 230, 3073, 492, 3075, 258, 3077, 3083, 3079, 3081 };
		readonly TcpClient client;
		readonly NetworkStream stream;
		public string Id;
		public Account Account;
		public int Heartbeats, FailedLogins;
		bool dropped;
		public World World { get { return Program.World; } }

		public Session(TcpClient client)
		{
			this.client = client;
			stream = client.GetStream();
		}

		public void Run()
		{
			try
			{
				byte[] head = new byte[2];
				while (!dropped && Read(head, 0, 2))
				{
					int len = (head[0] << 8) | head[1];
					if (len < 4) break;
					byte[] packet = new byte[len];
					packet[0] = head[0]; packet[1] = head[1];
					if (!Read(packet, 2, len - 2)) break;
					OutStream r = new OutStream(packet);
					r.ReadShort();
					short id = r.ReadShort();
					Action<Session, OutStream> handler;
					if (!Handlers.Table.TryGetValue(id, out handler)) Console.Error.WriteLine("tcp: no reply for request " + id);
					else if (Account == null && !beforeLogin.Contains(id)) Console.Error.WriteLine("tcp: request " + id + " before login");
					else lock (World) { handler(this, r); Handlers.SendNewHandChanges(this); World.Changed(); }
				}
			}
			catch (Exception e) { Console.Error.WriteLine("tcp: " + e.Message); }
			finally { if (dropped) client.Client.Close(0); client.Close(); if (Account != null) lock (World) { if (Account.PvpSession == this) Account.PvpSession = null; Handlers.Presence(this, false); World.Changed(); } }
		}

		/// <summary>Drops the connection after this request as a failing network does: reset, not closed in order.</summary>
		public void Drop() { dropped = true; }

		bool Read(byte[] b, int at, int count)
		{
			while (count > 0)
			{
				int n = stream.Read(b, at, count);
				if (n <= 0) return false;
				at += n; count -= n;
			}
			return true;
		}

		/// <summary>Writes one reply framed as the client's Message.ToBytes frames a request.</summary>
		public void Send(short id, Action<InStream> body)
		{
			InStream b = new InStream();
			b.WriteShort(0);
			b.WriteShort(id);
			body(b);
			b.WriteShort(0, (short)b.GetSize());
			byte[] bytes = b.GetByteStream();
			lock (stream) stream.Write(bytes, 0, bytes.Length);
		}

		/// <summary>Binds the session to an account, remembering it for a reconnect with this session id.</summary>
		public void LogIn(Account a)
		{
			Account = a;
			if (a != null && Id != null) World.Sessions[Id] = a.Name;
			if (a != null) Handlers.Presence(this, true);
		}
	}

	public static class Wire
	{
		/// <summary>OutStream.ReadDouble reads the eight bytes of the IEEE 754 value as a long.</summary>
		public static void WriteDouble(this InStream b, double v) { b.WriteLong(BitConverter.DoubleToInt64Bits(v)); }

		/// <summary>A VALBEZA.Item as the SC_* readers take it: itemId, count, itemType, skillid, level.</summary>
		public static void WriteItem(this InStream b, int itemId, int count, int itemType, int skillId, int level)
		{
			b.WriteInt(itemId); b.WriteInt(count); b.WriteInt(itemType); b.WriteInt(skillId); b.WriteInt(level);
		}

		public static void WriteInts(this InStream b, ICollection<int> list)
		{
			b.WriteShort((short)list.Count);
			foreach (int v in list) b.WriteInt(v);
		}
	}
}
