using UnityEngine;

/// <summary>
/// Socket connection settings.
/// </summary>
public class DefNet
{
    public const string IP = "192.168.10.46";
    public const int PORT = 12001;
    /// <summary>
    /// These constants are compile-time values, so changing one needs a rebuild of every assembly
    /// that uses it.
    /// </summary>
    public const int SOCKET_HEAD = 4;

    public const int MAIN_CMD = 4;
    public const int SUB_CMD = 4;
    /// <summary>
    /// 链接状态枚举
    /// </summary>
    public enum ConnectState
    {
        /// <summary>
        /// 链接关闭
        /// </summary>
        CLOSE,
        /// <summary>
        /// 链接中
        /// </summary>
        CONNECTING,
        /// <summary>
        /// 链接成功
        /// </summary>
        COMPLETE,
        /// <summary>
        /// 链接失败
        /// </summary>
        FAIL,
        /// <summary>
        /// 链接错误
        /// </summary>
        ERROR,
        /// <summary>
        /// 链接超时
        /// </summary>
        TIMEOUT
    }
}
