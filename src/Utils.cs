/*
 * Converts red-packet amounts to and from yuan at 10000 units per yuan, and builds countdown
 * strings from the time given by NetTime. Each countdown rebuilds a clock time for the same day by
 * re-parsing the date part of the current-culture string, then formats the remaining TimeSpan with
 * fractional seconds cut off. The Load* methods start coroutines on the Utils singleton and report
 * only success, through their callbacks. DownLoadSprite is static, so the caller has to start it.
 * It caches downloaded pictures in the persistent data folder.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 工具
/// </summary>
public class Utils : UnitySingleton<Utils>
{
    /// <summary>
    /// 开启提现功能
    /// </summary>
    public static bool canTixian
    {
        get
        {
            // The getter checks nothing, so it always returns true.
            return true;
        }
    }
    #region HongBao

    /// <summary>
    /// 从红包金额获得元数
    /// </summary>
    /// <param name="hb"></param>
    /// <returns></returns>
    public static float YuanFromHB(int hb)
    {
        // hb / 100 is integer division, so the last two digits are dropped before the float
        // divide: 12345 → 123 → 1.23, and any hb below 100 gives 0.
        return (hb / 100) / 100.0f;
    }

    /// <summary>
    /// 从元获得红包数
    /// </summary>
    /// <param name="cash"></param>
    /// <returns></returns>
    public static int YuanToHB(float cash)
    {
        // This is the reverse of YuanFromHB at 10000 units per yuan, rounded down: 1.23 → 12300,
        // and 0.00005 → 0.
        return Mathf.FloorToInt(cash * 10000);
    }
    public static float SaveFloat_Two(float f)
    {
        // Rounds to two decimals by formatting with "f2" and parsing back, for example 3.14159 →
        // "3.14" → 3.14. Both steps use the current culture, so they agree on the decimal
        // separator.
        return float.Parse(f.ToString("f2"));
    }

    /// <summary>
    /// Because this is a static IEnumerator, the caller must run it with StartCoroutine. Pass image
    /// as null to fill only the disk cache.
    /// </summary>
    public static IEnumerator DownLoadSprite(string headPath, Image image = null)
    {
        var saveHeadPath = Application.persistentDataPath;//获取沙盒
        var tempHeadPath = headPath.Replace("/", "");//去除斜杆 
        // The whole address names the cache file, so two pictures never share one.
        string path = saveHeadPath + "/" + tempHeadPath + ".png";//拼接路径
        string SaveFilePath = null;
        bool IsExist = false;//判断文件是否存在
        UnityWebRequest request;
        if (System.IO.File.Exists(path))
        {
            Debug.Log("存在此文件：" + path);
            IsExist = true;
            request = UnityWebRequest.Get("file://" + path);//本地路径
        }
        else
        {
            Debug.Log("*不存在此文件*：" + path);
            IsExist = false;
            // SaveFilePath is set only on this branch, which is what later lets the downloaded
            // bytes be written to disk.
            SaveFilePath = path;
            path = headPath;
            Debug.Log("网络加载此图片：" + path);
            request = UnityWebRequest.Get(path);//网络路径
        }
        yield return request.SendWebRequest();
        // Nothing is cached on failure. The Resources sprite "Default" is applied only when an
        // Image was passed.
        if (request.isNetworkError || request.isHttpError)
        {
            if (image != null)
            {
                Debug.LogError("获取头像失败，使用默认头像");
                image.sprite = Resources.Load<Sprite>("Default");
                yield return new WaitForSecondsRealtime(0.01f);
                Resources.UnloadUnusedAssets();
            }
        }
        else
        {
            Debug.Log("获取头像成功");
            byte[] bytes = request.downloadHandler.data;//获取下载的数据
            // LoadImage replaces the texture size with that of the decoded picture, so the sprite
            // rect built from width and height afterwards covers the whole image.
            Texture2D textureBack = new Texture2D(1920, 1080);//创建图片
            textureBack.LoadImage(bytes);//赋值
            yield return new WaitForSecondsRealtime(0.01f);

            //将Texture2D转Sprite
            Sprite sprite = Sprite.Create(textureBack, new Rect(0, 0, textureBack.width, textureBack.height), new Vector2(0.5f, 0.5f));
            if (image != null)
            {
                Debug.Log("图片赋值成功");
                image.sprite = sprite;
                yield return new WaitForSecondsRealtime(0.01f);
                Resources.UnloadUnusedAssets();
            }
            // Only network downloads are written, so a file that is already cached is never
            // refreshed from the web.
            if (IsExist == false)
            {
                if (SaveFilePath != null)
                {
                    Debug.Log("*不存在此文件，创建*：" + SaveFilePath);
                    //创建文件流
                    System.IO.FileStream fw = new System.IO.FileStream(SaveFilePath, System.IO.FileMode.Create);
                    //存储到文件中
                    fw.Write(bytes, 0, bytes.Length);
                    //清除缓存区
                    fw.Flush();
                    //关闭文件流
                    fw.Close();
                    //销毁文件流资源
                    fw.Dispose();
                }
            }
        }
        request.Dispose();
    }
    #endregion

    #region 网络图片加载
    // ---------------------------------------------网络图片------------------------
    /// <summary>
    /// 网络图片 
    /// </summary>
    /// <param name="url"></param>
    /// <param name="onLoaded"></param>
    public void LoadWebTexture(string url, Action<Texture2D> onLoaded)
    {
        // The coroutine runs on this singleton, so it stops if the singleton's GameObject is
        // disabled or destroyed.
        StartCoroutine(coLoadWebTexture(url, onLoaded));
    }

    IEnumerator coLoadWebTexture(string url, Action<Texture2D> onLoaded)
    {
        using (UnityWebRequest wr = new UnityWebRequest(url))
        {
            wr.downloadHandler = new DownloadHandlerTexture();
            yield return wr.SendWebRequest();
            // onLoaded runs only on success. On a network or HTTP error the failure is only logged
            // and the callback never fires, so callers get no failure signal.
            if (!wr.isDone || wr.isNetworkError || wr.isHttpError)
            {
                Debug.Log("get datetime failed from url : " + wr.url);
                Debug.Log(wr.error);
            }
            else
            {
                onLoaded?.Invoke(DownloadHandlerTexture.GetContent(wr));
            }
        }
    }
    /// <summary>
    /// 网络请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="onLoaded"></param>
    public void LoadWebText(string url, Action<string> onLoaded)
    {
        StartCoroutine(coLoadWebText(url, onLoaded));
    }
    IEnumerator coLoadWebText(string url, Action<string> onLoaded)
    {
        using (UnityWebRequest wr = new UnityWebRequest(url))
        {
            // DownloadHandlerBuffer keeps the raw body in memory, and its text property gives the
            // decoded string passed to onLoaded.
            wr.downloadHandler = new DownloadHandlerBuffer();// 用来使呢过返回为string数据
            yield return wr.SendWebRequest();
            if (!wr.isDone || wr.isNetworkError || wr.isHttpError)
            {
                Debug.Log("get datetime failed from url : " + wr.url);
                Debug.Log(wr.error);
            }
            else
            {
                onLoaded?.Invoke(wr.downloadHandler.text);
            }
        }
    }
    /// <summary>
    /// 网络请求 - 下载静态资源
    /// </summary>
    /// <param name="url"></param>
    /// <param name="onLoaded"></param>
    public void LoadWebResource(string url, Action<byte[]> onLoaded)
    {
        StartCoroutine(coLoadWebResource(url, onLoaded));
    }
    IEnumerator coLoadWebResource(string url, Action<byte[]> onLoaded)
    {
        using (UnityWebRequest wr = new UnityWebRequest(url))
        {
            wr.downloadHandler = new DownloadHandlerBuffer();
            yield return wr.SendWebRequest();
            if (!wr.isDone || wr.isNetworkError || wr.isHttpError)
            {
                Debug.Log("get datetime failed from url : " + wr.url);
                Debug.Log(wr.error);
            }
            else
            {
                // The raw bytes are handed over undecoded, for callers that parse or save them
                // themselves.
                onLoaded?.Invoke(wr.downloadHandler.data);
            }
        }
    }
    #endregion

    #region  时间
    /// <summary>
    /// 是否为同一天
    /// </summary>
    /// <param name="today"></param>
    /// <param name="last"></param>
    /// <returns></returns>
    public static bool IsOneDay(DateTime today, DateTime last)
    {
        // Only year, month and day are compared, ignoring time of day: 08:00 and 23:59 on one date
        // count as the same day.
        if (last.Year == today.Year && last.Month == today.Month && last.Day == today.Day)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 连续一天
    /// </summary>
    /// <param name="today"></param>
    /// <param name="last"></param>
    public static bool IsLXDay(DateTime today, DateTime last)
    {
        TimeSpan ts = today.Date.Subtract(last.Date);
        Debug.LogError("IsLXDay" + ts.Days);
        // Only the dates count: Monday 23:00 to Tuesday 08:00 is 1 day and true, Monday 08:00 to
        // Wednesday 07:00 is 2 days and false. A negative span also returns true.
        if (ts.Days > 1)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 距离次日0点剩余时间
    /// </summary>
    /// <returns></returns>
    public static string DisNextDayTime()
    {
        DateTime nowTime = UnitySingleton<NetTime>.This.GetTimeNow();
        // The target is 23:59:59 today, so this countdown ends one second before midnight.
        var time_0_0 = DateTime.Parse(nowTime.ToString().Split(' ')[0] + " 23:59:59");
        TimeSpan span = time_0_0.Subtract(nowTime);
        // Cutting at '.' drops fractional seconds: at 22:30:15.5 the span is 01:29:43.5, giving
        // "01:29:43".
        return span.ToString().Split('.')[0];
    }
    /// <summary>
    /// 12:0 ~ 23:59:59
    /// </summary>
    /// <returns></returns>
    public static string Dis_12_24_Time()
    {
        DateTime nowTime = UnitySingleton<NetTime>.This.GetTimeNow();

        TimeSpan span;
        var time_12_0 = DateTime.Parse(nowTime.ToString().Split(' ')[0] + " 12:00:00");
        span = time_12_0.Subtract(nowTime);
        // Before noon it counts to 12:00:00. After noon it counts to midnight, built as 23:59:59
        // plus one second. At exactly 12:00:00 the span is zero and stays on the noon branch.
        if (span.TotalMilliseconds < 0)
        {
            var time_0_0 = DateTime.Parse(nowTime.ToString().Split(' ')[0] + " 23:59:59");
            time_0_0 = time_0_0.AddSeconds(1);
            span = time_0_0.Subtract(nowTime);
        }

        // Less than one whole second left returns "0". Otherwise the result is the hh:mm:ss left,
        // for example 13:00:00 → "11:00:00".
        if ((int)(span.TotalMilliseconds / 1000) == 0)
        {
            return "0";
        }
        return span.ToString().Split('.')[0];
    }
    /// <summary>
    /// 是否到了指定时间
    /// </summary>
    /// <param name="setTime">格式" 21:59:59"</param>
    /// <returns></returns>
    public static bool Dis_SetTime(string setTime = " 07:00:00")
    {
        DateTime nowTime = UnitySingleton<NetTime>.This.GetTimeNow();
        // setTime is appended directly to the date, so it needs its leading space. The result is
        // true only once now is strictly past that time today: with the default, 06:59 → false and
        // 07:00:01 → true.
        var time_0_0 = DateTime.Parse(nowTime.ToString().Split(' ')[0] + setTime);
        TimeSpan span = time_0_0.Subtract(nowTime);
        if (span.TotalMilliseconds < 0)
        {
            return true;
        }
        return false;
    }

    public static (string, int) NextDayTimeDis_Progress()
    {
        DateTime nowTime = UnitySingleton<NetTime>.This.GetTimeNow();
        var time_0_0 = DateTime.Parse(nowTime.ToString().Split(' ')[0] + " 23:59:59");
        TimeSpan span = time_0_0.Subtract(nowTime);
        // The text before the first ':' is the whole hours left, because the span is under a day.
        // Progress is 24 minus that: at 22:30:15 the span is 01:29:44, which gives 23.
        string showT = span.ToString().Split(':')[0];
        int Pro = 24 - int.Parse(showT);
        return (span.ToString().Split('.')[0], Pro);
    }
    /// <summary>
    /// 两个时间差
    /// </summary>
    /// <param name="OneTime"></param>
    /// <param name="TwoTime"></param>
    /// <returns></returns>
    public static string DisTwoTime(DateTime OneTime, DateTime TwoTime)
    {
        TimeSpan timeSpan = TwoTime.Subtract(OneTime);
        Debug.LogError("timeSpan.Minutes:" + (9 - timeSpan.Minutes));
        if (timeSpan.TotalMilliseconds <= 0)
        {
            return "0";
        }
        Debug.LogError(timeSpan.ToString());
        var result = timeSpan.ToString().Split('.')[0];
        string[] arr = result.Split(':');
        // Only minutes and seconds are kept, and hours are dropped: 01:07:05.3 → "07:05". Zero or
        // negative spans give "0".
        return arr[1] + ":" + arr[2];
    }
    public static (string, int) Dis_ProTwoTime(DateTime OneTime, DateTime TwoTime, int MaxPro = 10)
    {
        TimeSpan timeSpan = TwoTime.Subtract(OneTime);
        // Progress is MaxPro − 1 − whole minutes left. MaxPro 10 with 07:05 left gives 2, spans
        // longer than MaxPro − 1 minutes give a negative value, and a finished span returns
        // MaxPro.
        int Pro = MaxPro - 1 - (int)timeSpan.TotalMinutes;
        if (timeSpan.TotalMilliseconds <= 0)
        {
            return ("0", MaxPro);
        }
        var result = timeSpan.ToString().Split('.')[0];
        string[] arr = result.Split(':');
        return (arr[1] + ":" + arr[2], Pro);
    }
    /// <summary>
    /// 血条时间合成
    /// </summary>
    /// <param name="OneTime"></param>
    /// <param name="TwoTime"></param>
    /// <param name="MaxPro"></param>
    /// <returns></returns>
    public static (string, int) Dis_ProTwoTime_TimeHb(DateTime OneTime, DateTime TwoTime, int MaxPro)
    {
        TimeSpan timeSpan = TwoTime.Subtract(OneTime);
        int Pro = MaxPro - 1 - (int)timeSpan.TotalMinutes;
        if (timeSpan.TotalMilliseconds <= 0)
        {
            return ("0", MaxPro);
        }
        var result = timeSpan.ToString().Split('.')[0];
        // Uses the same progress rule, but the text keeps the hours, for example "01:07:05".
        return (result, Pro);
    }

    /// <summary>
    /// 时间戳转时间
    /// </summary>
    /// <param name="t"></param>
    /// <returns></returns>
    public static string SecondDateTime(int t)
    {
        DateTime dt = new DateTime(1970, 1, 1);
        // No time-zone conversion is applied, and only the time of day is formatted in the
        // culture's long-time pattern, so whole days are lost: 90061 → 01:01:01.
        dt = dt.AddSeconds(t);
        return dt.ToLongTimeString();
    }
    /// <summary>
    /// 当前时间转为时间戳
    /// </summary>
    /// <param name="date"></param>
    public static int GetSJcuo(string date)
    {
        // The parsed time is moved from local to UTC and counted in seconds from 1970. Values past
        // int.MaxValue make int.Parse throw OverflowException.
        return int.Parse(Convert.ToInt64((DateTime.Parse(date).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds) + "");
    }
    /// <summary>
    /// 当前时间转为时间戳
    /// </summary>
    /// <param name="date"></param>
    public static long GetLongSJcuo(string date)
    {
        return long.Parse(Convert.ToInt64((DateTime.Parse(date).ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds) + "");
    }
    /// <summary>
    /// 时间转日期
    /// </summary>
    /// <param name="SJcuo"></param>
    /// <returns></returns>
    public static string GetSJcuoToData(string SJcuo)
    {
        DateTime dt = System.TimeZoneInfo.ConvertTimeFromUtc(new DateTime(1970, 1, 1), System.TimeZoneInfo.Local);
        // The input is read as milliseconds, and four added zeros turn it into ticks: "1000" →
        // 10000000 ticks, which is one second. A non-numeric string throws FormatException.
        long lTime = long.Parse(SJcuo + "0000");//加四个零  
        TimeSpan toNow = new TimeSpan(lTime);
        return dt.Add(toNow).ToString();
    }
    #endregion
}
