/*
 * Sends signed request objects to a remote server over HTTP POST and delivers typed responses to
 * success or failure callbacks. Each request is signed, serialized with JsonUtility, passed
 * through Encoder.EncodeBase64 and sent as UTF-8 bytes to the address chosen by Url.
 * SendToServerAsync writes the body on the calling thread and handles the response in a completion
 * callback, while SendToServer blocks until the response arrives. Both take the same decisions:
 * the success callback runs only when the response has error 0 and isSignValid accepts it against
 * the original request; any exception produces a fresh response with error set to 1 for the
 * failure callback.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

public abstract class HongbaoSender
{
    /// <summary>
    /// Expression-bodied, so every read returns false.
    /// </summary>
    public static bool isTest => false;
    // HONGBAO_SERVER (e.g. http://127.0.0.1:6601) replaces the scheme://host:port of each request's url
    public static string Url(HongbaoRequest request)
    {
        string server = Environment.GetEnvironmentVariable("HONGBAO_SERVER");
        // Keeps only PathAndQuery of the request url and drops one or more trailing slashes from
        // the server value, so a server ending in "/" plus "/api/x?y=1" still gives a single
        // slash; an unset or empty variable leaves request.url untouched.
        return string.IsNullOrEmpty(server) ? request.url : server.TrimEnd('/') + new Uri(request.url).PathAndQuery;
    }
    public static void SendToServerAsync<TReq, TRes>(TReq request, Action<TRes> act, Action<TRes> actFail,
        int timeout = 10000)
        where TReq : HongbaoRequest
        where TRes : HongbaoResponse<TReq>, new()
    {
        // Signing comes before serialization so whatever CalcSign sets on the request is part of
        // the JSON; the same request object is later handed to isSignValid.
        request.CalcSign();
        string json = JsonUtility.ToJson(request);
        Debug.Log(json);
        json = Encoder.EncodeBase64(json, "UTF-8");
        byte[] byteArray = Encoding.UTF8.GetBytes(json);
        Debug.Log ("SendToServer " + request.url);
        // The log above shows request.url, but the connection goes to the possibly rewritten
        // address from Url.
        HttpWebRequest webrequest = WebRequest.Create(Url(request)) as HttpWebRequest;
        webrequest.ContentType = "application/json";
        webrequest.ContentLength = byteArray.Length;
        webrequest.Method = "POST";
        webrequest.Timeout = timeout;

        try
        {
            // The body is written synchronously even in this variant, so connection or write
            // failures land in the outer catch and reach actFail on the caller's thread.
            Stream dataStream = webrequest.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            dataStream.Close();
            Debug.Log("写入数据");
            // This lambda runs on a thread-pool thread, so act and actFail are invoked off the
            // Unity main thread here.
            IAsyncResult result = webrequest.BeginGetResponse(asyncResult =>
            {
                Debug.Log("发送的数据接收到了响应");
                HttpWebResponse response = null;
                try
                {
                    response = webrequest.EndGetResponse(asyncResult) as HttpWebResponse;
                    StreamReader reader = new StreamReader(response.GetResponseStream());
                    string resString = reader.ReadToEnd();
                    reader.Close();
                    Debug.Log("发送的数据接收到了响应: " + resString);
                    TRes resPack = JsonUtility.FromJson<TRes>(resString);
                    // Three outcomes: error 0 with a valid signature goes to act; error 0 with a
                    // bad signature and any nonzero error both go to actFail with the parsed
                    // response, so actFail can receive error 0.
                    if (resPack.error == 0)
                    {
                        if (resPack.isSignValid(request))
                        {
                            Debug.Log("发送的数据接收到了响应: " + "处理完成");
                            act?.Invoke(resPack);
                        }
                        else
                        {
                            Debug.Log("发送的数据接收到了响应: " + "校验错误");
                            actFail?.Invoke(resPack);
                        }
                    }
                    else
                    {
                        Debug.Log("发送的数据接收到了响应: " + "错误");
                        actFail?.Invoke(resPack);
                    }
                }
                catch (Exception e)
                {
                    Debug.Log("异常." + e);
                    // The new() constraint on TRes is what lets a failure response be built when
                    // nothing could be parsed.
                    TRes resPack = new TRes();
                    resPack.error = 1;
                    actFail?.Invoke(resPack);
                }
                finally
                {
                    if (response != null)
                    {
                        response.Close();
                    }
                    response?.Dispose ();

                }
            } , webrequest);
            // HttpWebRequest.Timeout does not cover BeginGetResponse, so this one-shot wait aborts
            // the request after timeout ms; the abort makes EndGetResponse throw and the catch
            // reports error 1.
            System.Threading.ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, (state, timedOut) => { if (timedOut) webrequest.Abort(); }, null, timeout, true);
        }
        catch (Exception e)
        {
            Debug.Log("写入数据失败" + e);
            Debug.Log(e.Message);
            TRes resPack = new TRes();
            resPack.error = 1;
            actFail?.Invoke(resPack);
        }
    }
    
    /// <summary>
    /// Blocks the caller for the whole round trip, up to timeout ms, and runs both callbacks on
    /// that same thread.
    /// </summary>
    public static void SendToServer<TReq, TRes> (TReq request, Action<TRes> act, Action<TRes> actFail, int timeout = 10000)
        where TReq : HongbaoRequest
        where TRes : HongbaoResponse<TReq>, new()
    {
        request.CalcSign();
        string json = JsonUtility.ToJson(request);
        Debug.Log("SendToServer json: " + json);
        json = Encoder.EncodeBase64(json, "UTF-8");
        byte[] byteArray = Encoding.UTF8.GetBytes(json);
        Debug.Log ("SendToServer " + request.url);
        HttpWebResponse response = null;
        HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(Url(request));
        webrequest.ContentType = "application/json";
        webrequest.ContentLength = byteArray.Length;
        webrequest.Method = "POST";
        webrequest.Timeout = timeout;
        
        try
        {
            using (Stream dataStream = webrequest.GetRequestStream()) dataStream.Write(byteArray, 0, byteArray.Length);
            Debug.Log("写入数据");
            // GetResponse throws for non-success HTTP statuses, so those end in the catch as error
            // 1 rather than being parsed.
            response = (HttpWebResponse)webrequest.GetResponse();
            Debug.Log("发送的数据接收到了响应");
            string resString = new StreamReader(response.GetResponseStream()).ReadToEnd();
            Debug.Log("发送的数据接收到了响应: " + resString);
            TRes resPack = JsonUtility.FromJson<TRes>(resString);
            if (resPack.error == 0) 
            {
                if (resPack.isSignValid(request))
                {
                    Debug.Log("发送的数据接收到了响应: " + "处理完成");
                    if (act != null)
                    {
                        act(resPack);
                    }
                }
                else
                {
                    Debug.Log("发送的数据接收到了响应: " + "校验错误");
                    if (actFail != null)
                    {
                        actFail(resPack);
                    }
                }
            }
            else
            {
                Debug.Log("发送的数据接收到了响应: " + "错误");
                if (actFail != null)
                {
                    actFail(resPack);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("写入数据失败" + e);
            Debug.Log(e.Message);
            TRes resPack = new TRes();
            resPack.error = 1;
            if (actFail != null)
            {
                actFail(resPack);
            }
        }
        finally
        {
            if (response != null)
            {
                response.Close();
            }
            response?.Dispose();
            // Runs on every path, after the response is closed, so the request is aborted whether
            // or not it succeeded.
            webrequest.Abort();
        }
    }
}
