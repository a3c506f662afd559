/*
 * Sends HTTP requests and downloads files with System.Net WebRequest, and reports results through
 * virtual hooks that subclasses override. Request sends a GET, or a form-encoded UTF-8 POST when
 * post data is given. It then starts an asynchronous response and blocks the caller for up to
 * OUT_TIME milliseconds, while ResponseCallBack passes a UTF-8 reader to ResponseComplete or calls
 * ResponseFail. Download runs synchronously and writes into persistentDataPath.
 */
using System;
using System.IO;
using System.Text;
using System.Net;

public class Lab_WebRequest{
    /// <summary>
    /// Wait limit in milliseconds for WaitOne in Request: 10000 is 10 seconds.
    /// </summary>
    protected const int OUT_TIME = 10000;

    /// <summary>
    /// Replaced by each Request or Download call, so ResponseCallBack aborts whichever request was
    /// created last.
    /// </summary>
    protected WebRequest webReq;

    public Lab_WebRequest(){
        Init();
    }

    protected void Init()
    {}

    public void Destroy()
    {}

    public virtual void Request(string _url, string _postData = ""){
        Uri uri = new Uri(_url);

        webReq = WebRequest.Create(uri);

        // Null or empty post data selects GET.
        if (!string.IsNullOrEmpty(_postData)){
            byte[] data = Encoding.UTF8.GetBytes(_postData);

            webReq.Method = "POST";
            webReq.ContentType = "application/x-www-form-urlencoded";
            webReq.ContentLength = data.Length;

            // The body is written before BeginGetResponse, after ContentLength has been set to
            // match it.
            Stream stream = webReq.GetRequestStream();

            stream.Write(data, 0, data.Length);
            stream.Close();
        }else{
            webReq.Method = "GET";
        }

        WebRequestState webState = new WebRequestState();
        webState.webRequest = webReq;



        IAsyncResult result = webReq.BeginGetResponse(new AsyncCallback(ResponseCallBack), webState);
        
        // On timeout the pending request is not aborted here, so ResponseCallBack may still run
        // after RequestTimeOut.
        bool waitToggle = result.AsyncWaitHandle.WaitOne(OUT_TIME, true);
        if (!waitToggle){
            UnityEngine.Debug.Log("web response time Out !");
            RequestTimeOut();
        }
        result.AsyncWaitHandle.Close();
    }



    public virtual void Download(string _url){
        Uri uri = new Uri(_url);

        webReq = WebRequest.Create(uri);
        string[] strs = _url.Split('/');

        string fileName  = UnityEngine.Application.persistentDataPath + "/" + strs[strs.Length - 1];
        
        FileStream fileStream = new FileStream(fileName, FileMode.Create);

        try{
            Stream downloadStream = webReq.GetResponse().GetResponseStream();

            int packetSize = 512;
            byte[] data = new byte[packetSize];
            int count = 0;
            count = downloadStream.Read(data, 0, packetSize);

            // Copies in 512-byte chunks until Read returns 0.
            while (count > 0){
                fileStream.Write(data, 0, count);
                count = downloadStream.Read(data, 0, packetSize);
            }
            
            fileStream.Close();
            downloadStream.Close();

            // Passes null because the body went to the file, not to a reader.
            ResponseComplete(null);
        }catch (Exception){
            fileStream.Close();
            ResponseFail();
        }

    }
    
    protected void ResponseCallBack(IAsyncResult _result){
        try{
            WebRequestState webState = (WebRequestState)_result.AsyncState;
            webState.webResponse = webState.webRequest.EndGetResponse(_result);

            StreamReader reader = new StreamReader(webState.webResponse.GetResponseStream(), Encoding.UTF8);

            ResponseComplete(reader);
        }catch(WebException _ex){
            UnityEngine.Debug.Log("web response call back error : " + _ex.Message);

            webReq.Abort();

            ResponseFail();
        }
    }
    
    protected virtual void RequestTimeOut()
    {}
    
    protected virtual void ResponseComplete(StreamReader _reader)
    {}
    
    protected virtual void ResponseFail(string _fialRes = "")
    {}
}
