/// <summary>
/// Loads and saves the tutorial step on the server. When the loaded step comes back, it is stored
/// in guide data and the guide is started.
/// </summary>
public class CmdGuide : CmdBase {
	public CmdGuide() {
	}
	
	public void GetStep() { 
		ProtocolClient.CS_GetGuideStep _proc = new ProtocolClient.CS_GetGuideStep();
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		byte[] _buff = _msg.ToBytes();
		NetService.LoginService.CurrentService().SendCmd(_buff);
	}
	
	public void RtGetStep(ProtocolClient.SC_GetGuideStep _buff) { 
		Main.data.guide.step = _buff.step;
		// The step must already be set before Start runs, since the guide begins from guide data.
		Main.guide.Start();
	}
	
	public void SaveStep(int _step) { 
		ProtocolClient.CS_SaveGuideStep _proc = new ProtocolClient.CS_SaveGuideStep();
		// The step is cast to short before sending.
		_proc.step = (short)_step;
		ProtocolClient.Message _msg = new ProtocolClient.Message(_proc);
		byte[] _buff = _msg.ToBytes();
		NetService.LoginService.CurrentService().SendCmd(_buff);
	}
	
	public void RtSaveStep(ProtocolClient.SC_SaveGuideStep _buff) { 
		if(_buff.result == 0) { 
		} else { 
			// On a failed save it only looks up localized text 1020.
			string str = Main.config.language.GetInfoByIndex(1020);
			if(Main.scene.currentScene != null) {
			}
		}
	}
}
