// Stands in for the native CheckIPV plugin: device language, the game server's address family, WeChat app check.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

public static class CheckIPV
{
    /// 0 = simplified Chinese, 1-3 = traditional Chinese regions (MonoTool.languageInfo); setting GAME_LANGUAGE picks one.
    public static int GetLocalLanguage()
    {
        string s = Environment.GetEnvironmentVariable("GAME_LANGUAGE");
        return string.IsNullOrEmpty(s) ? 0 : int.Parse(s);
    }

    /// Resolves host and returns "address&&ipv4" or "address&&ipv6" (IPv4 preferred); "" when it does not resolve.
    public static string GetIPv6(string host, string port)
    {
        IPAddress[] all;
        try { all = Dns.GetHostAddresses(host); }
        catch (SocketException) { return ""; }
        IPAddress a = all.FirstOrDefault(x => x.AddressFamily == AddressFamily.InterNetwork) ?? all.FirstOrDefault();
        if (a == null) return "";
        return a + "&&" + (a.AddressFamily == AddressFamily.InterNetworkV6 ? "ipv6" : "ipv4");
    }

    public static bool IsWXAppInstalled() { return true; }
}
