/// <summary>
/// Sends a request for the notification list; its reply handler receives the response and leaves it
/// unused.
/// </summary>
public class CmdIndex : CmdBase {
	public CmdIndex() {
	}
	
	public void Remind() { 
		ProtocolClient.CS_NotifyList _proc = new ProtocolClient.CS_NotifyList();
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		byte[] _buff = _msg.ToBytes();
		NetService.LoginService.CurrentService().SendCmd(_buff);
	}
	
	public void RtRemind(ProtocolClient.SC_NotifyList _buff) {
	}
}
