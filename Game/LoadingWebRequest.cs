using System.IO;

/// <summary>
/// The blocking GET of CmdLogin.GetServerInfo (the login scene asks for the server info with WWW instead):
/// Lab_WebRequest.Request waits for the answer (up to its time-out); once the body has come, IsRequestComplete
/// is true and GetData reads it. A request that fails or times out never completes.
/// </summary>
public class LoadingWebRequest : Lab_WebRequest
{
    private volatile bool isComplete;
    private StreamReader data;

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
