/*
 * Keeps a clock based on network time. GetDateTimeFromNet seeds datetimeStart from the local
 * clock, then a coroutine sends requests to several sources every ServeTimeOut+1 seconds until one
 * returns a parseable Date response header. The first answer stores the network time minus
 * Time.unscaledTime and sets IsGetInitDateTime, which ends the retry loop and makes later answers
 * ignored. Readers then get datetimeStart plus the current unscaledTime; before that, or when
 * isLocalTime is set, they get the device clock.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.Networking;
using System.Xml.Serialization;


public class NetTime : UnitySingleton<NetTime>
{
    /// <summary>
    /// Per-request timeout in seconds; the retry loop waits one second more than this between
    /// rounds, so each round's requests have timed out by then.
    /// </summary>
    int ServeTimeOut = 5;

    public bool isLocalTime;
    public void GetDateTimeFromNet()
    {
        // The seed is the local time at startup, computed as now minus the unscaled seconds since
        // start, the same form the network answer is stored in.
        datetimeStart = DateTime.Now;
        datetimeStart = datetimeStart.AddSeconds(-Time.unscaledTime);
        StartCoroutine(tryGetDateTimeFromNet());
    }
    public bool IsGetInitDateTime = false;


    private IEnumerator tryGetDateTimeFromNet()
    {
        while (!IsGetInitDateTime)
        {
            // Every source is requested in parallel each round; the flag is checked again only
            // after the wait.
            foreach (var url in dateUrls)
            {
                StartCoroutine(requestDateTime(url));
            }
            yield return new WaitForSecondsRealtime(ServeTimeOut + 1);
        }
    }
    

    static string[] dateUrls = new string[]
            {
                "https://cfg.time-config.example/getTime",
                 "https://en.time-media.example/getTime",
                  "http://www.baidu.com",
            };

    private IEnumerator requestDateTime(string url)
    {

        if (!IsGetInitDateTime)
        {
            using (UnityWebRequest wr = new UnityWebRequest(url))
            {
                wr.timeout = ServeTimeOut;
                Debug.Log("getting datetime from url : " + wr.url);
                yield return wr.SendWebRequest();
                if (wr.isNetworkError || wr.isHttpError)
                {
                    Debug.Log("get datetime failed from url : " + wr.url);
                    Debug.Log(wr.error);
                }
                else
                {
                    // Only the Date response header is read, not the body, so any reachable server
                    // that sends that header will do.
                    if (DateTime.TryParse(wr.GetResponseHeader("Date"), out DateTime netTime))
                    {
                        // Checked again because the requests of one round run concurrently; only
                        // the first to finish sets the time.
                        if (!IsGetInitDateTime)
                        {
                            // Example: a Date of 12:00:10 received at unscaledTime 10 stores
                            // 12:00:00, and at unscaledTime 70 GetTimeNow returns 12:01:00.
                            datetimeStart = netTime.AddSeconds(-Time.unscaledTime);
                            IsGetInitDateTime = true;
                            Debug.Log("get datetime " + datetimeStart + " from url : " + wr.url);
                            yield break;
                        }
                        else
                        {
                            Debug.Log("get datetime but slow from url : " + wr.url);
                            yield break;
                        }
                    }
                }
            }
        }
        
    }

    public DateTime datetimeStart = DateTime.Now;
    /// <summary>
    /// isLocalTime overrides everything; otherwise DateTime.Now is used until the network time has
    /// arrived.
    /// </summary>
    public DateTime GetTimeNow()
    {
        if (isLocalTime)
        {
            return DateTime.Now;
        }
        else
        {
            if (!TryGetTimeNow(out DateTime dt))
            {
                dt = DateTime.Now;
            }
            return dt;
        }
    }
    /// <summary>
    /// 尝试获取当前网络时间
    /// </summary>
    /// <param name="dt">当前网络时间</param>
    /// <returns>非法值 true：网络时间 false：本地时间</returns>
    private bool TryGetTimeNow(out DateTime dt)
    {
        // dt is shifted by unscaledTime only once the network time is known; otherwise the method
        // returns false and callers replace dt.
        dt = datetimeStart;
        if (IsGetInitDateTime)
            dt = dt.AddSeconds(Time.unscaledTime);

        return IsGetInitDateTime;
    }

    /// <summary>
    /// Returns midnight of the current network day, for example 23:59 becomes 00:00 of the same
    /// day, or DateTime.Today before network time arrives.
    /// </summary>
    public DateTime GetTimeToday()
    {
        if (!TryGetTimeToday(out DateTime dt))
            dt = DateTime.Today;
        return dt;
    }
    /// <summary>
    /// 尝试获取今天网络时间
    /// </summary>
    /// <param name="dt">今天网络时间</param>
    /// <returns>非法值 true：网络时间 false：本地时间</returns>
    private bool TryGetTimeToday(out DateTime dt)
    {
        dt = datetimeStart;
        if (IsGetInitDateTime)
            dt = dt.AddSeconds(Time.unscaledTime);
        dt = dt.Date;

        return IsGetInitDateTime;
    }

    
}
