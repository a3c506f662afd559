/*
 * Holds the static connection settings and the last socket error, plus a LoginService singleton
 * that wraps a ClientSocket built from host, port and ipType when it is created. StopSocket
 * discards both the socket and the singleton, so settings changed afterwards apply to the next
 * CurrentService. Each received buffer is parsed by a new NetCallBack, and Message objects are
 * serialised and sent on the socket.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using VALBEZA;
using ProtocolClient;

public class NetService{
	public static string host;
	public static int port;	
	public static AddressFamily  ipType;
	public static string SocketError = string.Empty;
	
	public class LoginService:NetService,IAnalysisData{
		
		private static LoginService _loginSer;
		
		private ClientSocket LoginSocket;
		
		/// <summary>
		/// The socket is created here only, so host, port and ipType must be set before the first
		/// CurrentService call.
		/// </summary>
		public LoginService(){
			if(LoginSocket==null)
			{
				LoginSocket = new ClientSocket(host,port,ipType);
			}
		}
		
		public static LoginService CurrentService()
		{
			if(_loginSer==null)
			{
				_loginSer = new LoginService();	
				
			}
			return _loginSer;
		}
		
		public void StartService(){
			
			LoginSocket.Stop = true;
			LoginSocket.IANA = this;
			LoginSocket.ConnectToServer();
		}
		
		public bool GetServiceState(){
			return LoginSocket.IsConnectionSuccessful;
		}
		
		public void SetServiceStateFalse(){
			LoginSocket.IsConnectionSuccessful = false;
		}
		
		public void StopSocket()
		{
			LoginSocket.Stop = true;
			LoginSocket.DownConnect();
			LoginSocket = null;
			
			_loginSer = null;
		}
		
		/// <summary>
		/// Leftover bytes after parsing are logged. On an exception, the first two shorts of the
		/// buffer are logged from a fresh stream.
		/// </summary>
		public void AnalySisData(byte[] data){
			try{
				OutStream mOut = new OutStream(data);
				MessageHandler mMessageHandler = new NetCallBack();
				mMessageHandler.parseMessage(null,mOut);
				if(mOut.getRemain()>0)
				{
                    NetService.tools.DebugLog("parse data error,remains: "+mOut.getRemain());
				}
			}catch(Exception _ex){
				OutStream mOut = new OutStream(data);
				Debug.Log("parse data error:"+_ex.StackTrace);
				Debug.Log("parse data error length:"+data.Length);
				Debug.Log("parse data error:"+mOut.ReadShort());
				Debug.Log("parse data error:"+mOut.ReadShort());
				NetService.tools.DebugLog("parse login data errer: "+_ex.Message);
			}
			

		}
		
		public void SendCmd(byte[] data){
			LoginSocket.Send(data);
		} 

		public void SendCmd(Message msg){		
			SendCmd(msg.ToBytes());

		}
	}
	
	
	public class tools{
		private const bool dbgEnabled = true;
		
		public static void DebugLog(string text){
			Debug.Log("log:"+text);
		}
	}

}
