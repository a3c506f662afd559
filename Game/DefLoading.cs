/*
 * Settings for loading resources. Each LoadingRes says where a file comes from (web, socket or
 * local) and how it is read (JSON or XML), and it names a config type and a config function. The
 * web paths and versions are static, non-readonly fields, so they can change at run time.
 */
using UnityEngine;
using VALBEZA;

public class DefLoading
{
    public struct LoadingRes
    {
        public LoadingType loadingType;
        public ReadType readType;
        public string address;
        public int configType;
        public string configFun;
        public string fileName;
    }

    /// <summary>
    /// 语言类型
    /// </summary>
    public enum LoadingLanguage
    {
        ZH ,
        TW
    }

    /// <summary>
    /// Ends with a slash so that a file name can be appended directly.
    /// </summary>
    public const string LOCAL_XML_ADDRESS = "Xml/";

    //服务器文件列表地址
    public static string WEB_XML_ADDRESS = "http://192.168.13.85:100/xml/";
    public static string WEB_RES_ADDRESS = "http://192.168.13.85:100/xml/";
    public static int WEB_XML_VERSION;
    public static int WEB_RES_VERSION;

    public enum LoadingType
    {
        NULL,
        WEB,
        SOCKET,
        LOCAL
    }

    public enum ReadType
    {
        NULL,
        JSON,
        XML
    }
}
