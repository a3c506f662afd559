// The game-server stand-in's challenge of a friend: the invite, the invitee's answer, both sides getting ready, and the match
// that starts as matchmaking's does; either side may call it off.
using System;
using System.Linq;
using VALBEZA;

namespace GameServer
{
	/// <summary>A challenge between two friends: accepted by the target, and who of the two is ready.</summary>
	public class PvpInvite { public Account Inviter, Target; public bool Accepted, InviterReady, TargetReady; }

	public partial class Account { public PvpInvite Invite; }

	public static partial class Handlers
	{
		/// <summary>SC_PvPInviteCancel (471) to both sides: result, inviterId, targetId; the invite is gone.</summary>
		static void EndInvite(PvpInvite v, sbyte result)
		{
			v.Inviter.Invite = v.Target.Invite = null;
			foreach (Account a in new[] { v.Inviter, v.Target })
				Push(a.PvpSession, 471, b => { b.WriteSByte(result); b.WriteInt(v.Inviter.Role.Id); b.WriteInt(v.Target.Role.Id); });
		}

		// CS_PvPInvite (468): playerId → SC_PvPInvite (469): result, playerId; -1 not an online friend, -2 in a match or the
		// queue, -3 either side already has a challenge. The friend gets SC_PvPInviteNotify (472): 1, the inviter's Role.
		[Request(468)]
		static void PvpInvite(Session s, OutStream r)
		{
			Pvp.Start();
			Account me = s.Account, target = Player(s, r.ReadInt());
			sbyte result = 0;
			if (target == null || !me.Friends.Contains(target.Role.Id) || target.Online == null) result = -1;
			else if (target.Match != null || Pvp.Queue.Contains(target) || me.Match != null || Pvp.Queue.Contains(me)) result = -2;
			else if (target.Invite != null || me.Invite != null) result = -3;
			s.Send(469, b => { b.WriteSByte(result); b.WriteInt(target == null ? 0 : target.Role.Id); });
			if (result != 0) return;
			me.PvpSession = s; target.PvpSession = target.Online;
			me.Invite = target.Invite = new PvpInvite { Inviter = me, Target = target };
			Push(target, 472, b => { b.WriteSByte(1); Pvp.WriteRole(b, Pvp.Side(me)); });
		}

		// CS_PvPInviteResponse (473): response (0 accept, 1 refuse, 2 busy matching) → accept: SC_PvPInvitePrepare (474):
		// inviterId, targetId to both; refuse: SC_PvPInviteCancel result 3, busy: result 4.
		[Request(473)]
		static void PvpInviteResponse(Session s, OutStream r)
		{
			sbyte response = r.ReadSByte();
			PvpInvite v = s.Account.Invite;
			if (v == null || v.Target != s.Account || v.Accepted) return;
			if (response != 0) { EndInvite(v, (sbyte)(response == 2 ? 4 : 3)); return; }
			v.Accepted = true;
			foreach (Account a in new[] { v.Inviter, v.Target })
				Push(a.PvpSession, 474, b => { b.WriteInt(v.Inviter.Role.Id); b.WriteInt(v.Target.Role.Id); });
		}

		// CS_PvPInviteReady (475) → SC_PvPInviteReady (485): playerId, to both; when both are ready the match begins.
		[Request(475)]
		static void PvpInviteReady(Session s, OutStream r)
		{
			PvpInvite v = s.Account.Invite;
			if (v == null || !v.Accepted) return;
			if (v.Inviter == s.Account) v.InviterReady = true; else v.TargetReady = true;
			foreach (Account a in new[] { v.Inviter, v.Target }) Push(a.PvpSession, 485, b => b.WriteInt(s.Account.Role.Id));
			if (!v.InviterReady || !v.TargetReady) return;
			v.Inviter.Invite = v.Target.Invite = null;
			Pvp.Begin(v.Inviter, v.Target);
		}

		// CS_PvPInviteCancel (470): either side calls the challenge off → SC_PvPInviteCancel to both: result 0 by the inviter, 2 by the target.
		[Request(470)]
		static void PvpInviteCancel(Session s, OutStream r)
		{
			PvpInvite v = s.Account.Invite;
			if (v != null) EndInvite(v, (sbyte)(v.Inviter == s.Account ? 0 : 2));
		}
	}
}
