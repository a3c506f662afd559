using System;
using System.IO;

/// <summary>
/// The blocking GET the loading step uses (CmdLogin.GetServerInfo): Request waits for the answer,
/// then IsRequestComplete is true and GetData reads the body. With GAME_HTTP_REDIRECT set, the
/// request goes to that base instead of the URL's scheme, host and port, keeping path and query.
/// </summary>
public class LoadingWebRequest : Lab_WebRequest
{
    private volatile bool isComplete;
    private StreamReader data;

    public override void Request(string _url, string _postData = "")
    {
        isComplete = false;
        string redirect = Environment.GetEnvironmentVariable("GAME_HTTP_REDIRECT");
        if (!string.IsNullOrEmpty(redirect))
        {
            _url = redirect.TrimEnd('/') + new Uri(_url).PathAndQuery;
        }
        base.Request(_url, _postData);
    }

    public bool IsRequestComplete()
    {
        return isComplete;
    }

    public StreamReader GetData()
    {
        return data;
    }

    protected override void ResponseComplete(StreamReader _reader)
    {
        data = _reader;
        isComplete = true;
    }
}
