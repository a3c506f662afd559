using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// String and time helpers. Timestamps are Unix seconds; dates are shown in local time.
/// </summary>
public static class SystemTools
{
    private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>Label text without NGUI markup ([b], [-], [ff0000], [url=..] ...).</summary>
    public static string GetStr(string str)
    {
        if (str == null) return string.Empty;
        return Regex.Replace(str, @"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?url(?:=[^\]]*)?|/?c)\]", string.Empty);
    }

    /// <summary>Turns \uXXXX escapes into their characters; other text is kept.</summary>
    public static string ToChinese(string str)
    {
        return Regex.Replace(str, @"\\u([0-9a-fA-F]{4})", m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }

    /// <summary>True when int.Parse would accept the text.</summary>
    public static bool IsInteger(string str)
    {
        int value;
        return int.TryParse(str, out value);
    }

    /// <summary>Every whole number in the text, in order: "3/10" gives 3 and 10.</summary>
    public static List<int> GetIntList(string str)
    {
        List<int> list = new List<int>();
        foreach (Match m in Regex.Matches(str, @"\d+"))
            list.Add(int.Parse(m.Value));
        return list;
    }

    /// <summary>Every number in the text, decimals included, in order.</summary>
    public static List<float> GetNumList(string str)
    {
        List<float> list = new List<float>();
        foreach (Match m in Regex.Matches(str, @"\d+(?:\.\d+)?"))
            list.Add(float.Parse(m.Value, CultureInfo.InvariantCulture));
        return list;
    }

    public static long GetSystemTimestamp()
    {
        return (long)(DateTime.UtcNow - Epoch).TotalSeconds;
    }

    /// <summary>Local year, month, day and hour, e.g. 2017051114.</summary>
    public static string GetSystemYmdh()
    {
        return DateTime.Now.ToString("yyyyMMddHH");
    }

    public static DateTime GetDateTimeByTimestamp(string timestamp)
    {
        return Epoch.AddSeconds(long.Parse(timestamp)).ToLocalTime();
    }

    public static long GetTimeStamp(DateTime time)
    {
        return (long)(time.ToUniversalTime() - Epoch).TotalSeconds;
    }

    public static string GetFormatTimeByTimestamp(int timestamp)
    {
        return GetDateTimeByTimestamp(timestamp.ToString()).ToString("yyyy-MM-dd HH:mm");
    }

    public static string GetTimeFormat(long timestamp)
    {
        return GetDateTimeByTimestamp(timestamp.ToString()).ToString("yyyy-MM-dd HH:mm");
    }

    /// <summary>Whole days left, counting a started day: 1 s gives 1.</summary>
    public static int GetDayCountBySecond(int seconds)
    {
        return seconds <= 0 ? 0 : (seconds - 1) / 86400 + 1;
    }

    /// <summary>Hours, minutes and seconds of a span.</summary>
    public static int[] GetTimeArray(int seconds)
    {
        return new int[] { seconds / 3600, seconds % 3600 / 60, seconds % 60 };
    }

    /// <summary>mm:ss, minutes not wrapped.</summary>
    public static string FormatTime(int seconds)
    {
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>hh:mm:ss from an hour up, mm:ss below.</summary>
    public static string AutoFormatTime(int seconds)
    {
        int[] t = GetTimeArray(seconds);
        return t[0] > 0 ? string.Format("{0:D2}:{1:D2}:{2:D2}", t[0], t[1], t[2]) : string.Format("{0:D2}:{1:D2}", t[1], t[2]);
    }

    /// <summary>hh:mm:ss; with showDay, whole days come first as "N天".</summary>
    public static string GetFormatTime(int seconds, bool showDay)
    {
        int[] t = GetTimeArray(seconds);
        if (showDay && t[0] >= 24)
            return string.Format("{0}天{1:D2}:{2:D2}:{3:D2}", t[0] / 24, t[0] % 24, t[1], t[2]);
        return string.Format("{0:D2}:{1:D2}:{2:D2}", t[0], t[1], t[2]);
    }
}
