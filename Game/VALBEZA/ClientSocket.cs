/*
 * A TCP client that connects to one server address, reads the stream on a background thread and
 * splits the received bytes into length-prefixed packets. Each packet is passed to the
 * AnalysisData delegate bound through IANA, so IANA must be set before packets arrive. The
 * listening loop runs while isListening is true. Stop, DownConnect, a zero-byte read, an
 * IOException or a bad length value end it. Send writes on the caller's thread, and errors from
 * both directions are stored in NetService.SocketError rather than thrown.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace VALBEZA
{
    public class ClientSocket
    {
        private TcpClient tcpClient;
        public IPEndPoint endPoint;

        private NetworkStream NetStream;
        private Thread ListenThread;

        private bool isListening;
        public bool IsConnectionSuccessful = false;
        private string socketexception;

        public string connectip;
        public int connectport;
        public AddressFamily connecttype;

        private __Buffer receiveBufferPool = new __Buffer();
        public ClientSocket(string ip, int port, AddressFamily ipType)
        {
            try
            {
                connectip = ip;
                connectport = port;
                connecttype = ipType;
                // If the address does not parse, the exception is caught here and endPoint stays
                // null, so a later ConnectToServer fails in its catch block.
                endPoint = new IPEndPoint(IPAddress.Parse(ip), port);
                Debug.Log(IPAddress.Parse(ip).AddressFamily);
                Debug.Log(IPAddress.Parse(ip).IsIPv6LinkLocal);
                Debug.Log(IPAddress.Parse(ip).IsIPv6Multicast);
                Debug.Log(IPAddress.Parse(ip).IsIPv6SiteLocal);
            }
            catch (Exception ex)
            {
                NetService.tools.DebugLog("Socket error" + ex.Message);
                if (NetWorkException != null)
                    NetWorkException.OnIPParseException(ex.Message);
            }
        }

        /// <summary>
        /// The inverse of isListening: setting Stop to true makes the listening loop leave after
        /// its current pass.
        /// </summary>
        public bool Stop
        {
            get { return !isListening; }
            set { isListening = !value; }
        }

        public delegate void AnalysisData(byte[] data);

        ClientSocket.AnalysisData ana;

        private IAnalysisData _iana;
        public IAnalysisData IANA
        {
            set
            {
                _iana = value;
                // The delegate is bound only on the first set; assigning a different handler later
                // changes IANA but packets still go to the first one.
                if (ana == null)
                {
                    ana = new AnalysisData(value.AnalySisData);
                }
            }
            get
            {
                return _iana;
            }
        }

        public INetWorkSocketException NetWorkException;

        public void ConnectToServer()
        {
            try
            {
                tcpClient = new TcpClient(connecttype);
                // Connect blocks the calling thread until it succeeds or throws.
                tcpClient.Connect(endPoint);
                NetStream = tcpClient.GetStream();

                isListening = true;

                // The listener starts before IsConnectionSuccessful is set, so packets can already
                // be handled at that point.
                ListenThread = new Thread(Listening);
                ListenThread.Start();

                IsConnectionSuccessful = true;
                Main.cmd.login.CheckServerState();
                NetService.tools.DebugLog("Connect Server Successed!");
            }
            catch (Exception socketException)
            {
                IsConnectionSuccessful = false;
                NetService.SocketError = socketException.Message;
                NetService.tools.DebugLog("与服务器连接失败，原因:" + socketException.Message);
            }
        }

        public void DownConnect()
        {
            if (tcpClient != null)
            {
                // The stream is closed before the client, and Join then blocks until Listening
                // leaves its loop, which needs isListening to become false.
                if (NetStream != null)
                    NetStream.Close();
                if (tcpClient != null)
                    tcpClient.Close();

                if (ListenThread != null)
                    ListenThread.Join();
            }
        }

        private void Listening()
        {
            while (isListening)
            {
                try
                {
                    // Blocks until bytes arrive, then parses only while still listening, so a
                    // zero-byte read that set Stop skips parsing.
                    this.ReceiveData(NetStream, 512);// socket接收字节流
                    if (isListening) GetBytePackage(receiveBufferPool);
                }
                catch (Exception socketException)
                {
                    NetService.tools.DebugLog("Socket receive data failure, Reason:" + socketException.Message);
                    if (isListening)
                    {
                        // Mono's NetworkStream names every failed read "Read failure"; .NET words it otherwise.
                        NetService.SocketError = socketException is System.IO.IOException ? "Read failure" : socketException.Message;
                        // Exceptions other than IOException leave isListening true, so the loop
                        // tries to read again.
                        if (NetService.SocketError == "Read failure")
                        {
                            this.Stop = true;
                        }
                    }
                }
            }
        }

        public void Send(byte[] data)
        {
            try
            {
                NetStream.Write(data, 0, data.Length);// Write the data and set it stream
                NetStream.Flush();
            }
            catch (Exception exm)
            {
                NetService.SocketError = exm.Message;
                NetService.tools.DebugLog("发送数据发生异常" + exm.Message);
            }
        }

        public void GetBytePackage(__Buffer a)
        {
            // Parses whole packets until fewer than two bytes remain or the next packet is
            // incomplete; a partial packet stays buffered for the next read.
            while (a.GetLength() >= 2)
            {
                // The length is read without consuming it and counts the two-byte header itself:
                // bytes 00 05 followed by three more give a 5-byte packet, header included.
                int readShort = (Int32)(a.ReadShort());//得到一个包数据的大小
                // A length below 2 could never consume its own header, so parsing stops the
                // connection; a big-endian value of 0x8000 or more reads as negative and ends up
                // here too.
                if (readShort < 2)
                {
                    // 包长度不足包头大小，数据流已无法继续解析
                    NetService.tools.DebugLog("Socket receive invalid package length:" + readShort);
                    this.Stop = true;
                    return;
                }
                if (readShort > a.GetLength())
                {
                    return;
                }
                byte[] bytePackage = new byte[readShort];
                a.RemoveBytes(bytePackage, readShort);//得到一个包的数据
                this.ana(bytePackage);
            }
        }

        public void ReceiveData(NetworkStream stream, int BufferSize)
        {
            if (stream.CanRead)// 如果可以读
            {
                do
                {
                    // Reads 512-byte chunks until the socket has nothing pending, so one call can
                    // append several chunks to the pool.
                    byte[] tmpBuffer = new byte[BufferSize];
                    int numBytes = stream.Read(tmpBuffer, 0, BufferSize);// 把socket上的字节读到数组中
                    if (numBytes > 0)// 如果数组有字节
                    {
                        receiveBufferPool.Write(tmpBuffer, numBytes);
                    }
                    else
                    {
                        // A read of zero bytes means the remote side closed the connection.
                        this.Stop = true;
                        return;
                    }
                } while (stream.DataAvailable);
            }
        }
    }
}
