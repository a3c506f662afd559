/*
 * Relays network events to the game each frame. Run reads the static NetService.SocketError
 * string. On a read, write or connect failure it drops queued messages, closes the socket and asks
 * for a reconnect. On a refused or unreachable connection it shows a network error tip. Otherwise
 * it drains NetCallBack's queue into Main.cmd.Analytical. Connect and getIPType set the address
 * family and start the login service, and CheckNetworkState turns Unity's reachability value into
 * a code.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net.Sockets;

public class NetManager{
	// Use this for initialization
	public NetManager()
	{
		Init();
	}
	
	/// <summary>
	/// While false, Run ignores socket errors; it becomes true again on any Run that sees no error
	/// or on Connect, and Close sets it false.
	/// </summary>
	private bool NetState = true;
	
	private void Init(){
		
	}
	
	public void Destroy(){
		Close();
	}
	public void Run(float _time){
		if(NetService.SocketError == "Write failure" || NetService.SocketError == "Read failure" ||
			NetService.SocketError == "Connect failure")
		{
			if(!NetState)
			{
				return ;
			}
			
			NetState = false;	
			
			NetCallBack.Current().paramQueue.Clear();
			Close();
			// Clearing the error lets the next Run take the else branch, so later failures are
			// handled again.
			NetService.SocketError = string.Empty;
			Main.monoTool.NetReconnect();
			return ;
			
		}//Connection refused无法与服务器建立连接
		else if(NetService.SocketError == "Connection refused" || NetService.SocketError == "Network is unreachable")
		{
			if(!NetState)
			{
				return ;
			}
			
			NetState = false;		
			if(NetService.SocketError == "Connection refused")
			{
				Debug.Log(NetService.SocketError);
				Main.tips.AlertTipNetError(ChineseConfig.Tips[(int)MonoTool.languageType][0],ChineseConfig.Tips[(int)MonoTool.languageType][3]);
			}else if(NetService.SocketError == "Network is unreachable")
			{
				Debug.Log(NetService.SocketError);
				Main.tips.AlertTipNetError(ChineseConfig.Tips[(int)MonoTool.languageType][0],ChineseConfig.Tips[(int)MonoTool.languageType][3]);
			}

			NetService.SocketError = string.Empty;

			return ;
		}else{
			NetState = true;
		}

		// Each queued entry holds a command id, a string and any further arguments; when only the
		// first two are present, null is passed as the argument array.
		lock(NetCallBack.Current().paramQueue){
			if(NetCallBack.Current().paramQueue.Count > 0){
				Array arr = NetCallBack.Current().paramQueue.ToArray();
				foreach(ArrayList arrayList in arr){

					ArrayList param = new ArrayList(arrayList);
					if(param[0]!=null)//int
					{
						int _cmd = (int)param[0];
						param.RemoveAt(0);
						string _str = (string)param[0];
						param.RemoveAt(0);
						object[] _param = param.Count>0?param.ToArray():null;
						if(Main.cmd!=null)
							Main.cmd.Analytical(_cmd,_str,_param);
					}
					// Entries are dequeued one per processed item, including those whose first
					// element is null.
					NetCallBack.Current().paramQueue.Dequeue(); 
				}
			}
		}
	}
	
	public void Connect()
	{
		NetState = true;
		Debug.Log(NetService.host+":"+NetService.port);
		NetService.ipType = AddressFamily.InterNetwork;
		NetService.LoginService.CurrentService().StartService();
	}
	
	public void Close()
	{
		NetState = false;
		NetService.LoginService.CurrentService().StopSocket();
	}

	public void getIPType(string serverIp,string serverPorts)
	{
		Debug.Log("getIPType");
		NetService.ipType = AddressFamily.InterNetwork;
		string result = CheckIPV.GetIPv6(serverIp,serverPorts);
		
		// Only a type of "ipv6" switches to IPv6; any other type keeps IPv4 but still takes the
		// returned host. An empty result leaves host unchanged.
		if(!string.IsNullOrEmpty(result))
		{
			string[] temp = System.Text.RegularExpressions.Regex.Split(result, "&&");
			if (temp != null && temp.Length >=2)
			{
				//  0 : ip  ; 1: ipType
				string type = temp[1];
				Debug.Log("IPType : " + type);
				if(type=="ipv6")
				{		
					NetService.host = temp[0];
					NetService.ipType = AddressFamily.InterNetworkV6;
				}else
				{
					NetService.host = temp[0];
				}
				Debug.Log("host : " + NetService.host);
			}
		}
		NetService.LoginService.CurrentService().StartService();
		
	}
	
	/// <summary>
	/// Returns -1 when unreachable, 2 on a carrier data network and 0 on a local area network.
	/// </summary>
	public int CheckNetworkState(){
		//检查网络状态
		int netType = -1;
		switch(Application.internetReachability){
		case NetworkReachability.NotReachable:
			break;
		case NetworkReachability.ReachableViaCarrierDataNetwork:
			netType = 2;
			break;
		case NetworkReachability.ReachableViaLocalAreaNetwork:
			netType = 0;
			break;
		}
		return netType;
	}
}
