/*
 * Static wrapper that forwards ad requests to ADManager.Instance by ad name, covering
 * interstitials ("plaque"), the banner, rewarded video, positioned message ads and the "Hutui"
 * slot. A shared skip flag short-circuits most open calls: video and the callback form of
 * OpenPlaque report success at once, and the other opens just return. Video and plaque results
 * come back through a delegate that switches on ADResult and calls the matching caller action. A
 * video success also stores ecpm and bumps the watch count in UserData. The layout helpers turn
 * screen size or RectTransform bounds into a pixel rectangle before calling OpenYsAd.
 */
using UnityEngine;
using Obdatec;

public class AD
{

    /// <summary>
    /// Public and static, so any caller can set it. Every read goes through SkipAD, and while it is
    /// true IsVideoReady reports ready without asking the manager.
    /// </summary>
    public static bool isSkipVideo = false;
   
    private static bool SkipAD {
        get {
            return isSkipVideo;
        }
    }

    public static void CloseAD(string adName)
    {
        // A null or empty name returns without asking the manager to close anything.
        if (string.IsNullOrEmpty(adName))
        {
            return;
        }
        ADManager.Instance.CloseAd(adName);
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    public static void OpenPlaque(string adName)
    {
        // An empty name and skip mode both take this branch, so the skip tip is shown in either
        // case.
        if (string.IsNullOrEmpty(adName) || SkipAD)
        {
            GameContral.This.ShowTips("跳过Plaque广告：" + adName);
            return;
        }
        Debug.Log("=========> OpenPlaque " + adName);
        ADManager.Instance.OpenAd(adName, delegate (ADResult result, ADParam param)
        {
        });
    }

    /// <summary>
    /// 关闭插屏广告
    /// </summary>
    public static void ClosePlaque(string adName)
    {
        if (string.IsNullOrEmpty(adName))
        {
            return;
        }
        Debug.Log("=========> ClosePlaque " + adName);
        ADManager.Instance.CloseAd(adName);
    }

    /// <summary>
    /// Set right after the open request whatever its outcome, so it tracks this class's requests
    /// rather than a confirmed display.
    /// </summary>
    private static bool haveOpenedBanner;
    public static bool isBannerShowing {
        get {
            return haveOpenedBanner;
        }
    }
    /// <summary>
    /// 开启banner
    /// </summary>
    public static void OpenBanner()
    {
        if (SkipAD)
            return;
        // Keeps repeated calls from reopening "banner". Another open happens only after
        // CloseBanner clears the flag.
        if (haveOpenedBanner)
            return;
        ADManager.Instance.OpenAd("banner", null);
        haveOpenedBanner = true;
    }

    /// <summary>
    /// 关闭banner
    /// </summary>
    public static void CloseBanner()
    {
        // The flag is cleared unconditionally, before the close request, even if no banner was
        // opened.
        haveOpenedBanner = false;
        ADManager.Instance.CloseAd("banner");
    }

    //视频广告
    public static bool IsVideoReady(string adName)
    {
        Debug.Log("unity:IsVideoReady:" + adName);
        // When skipping, the manager is not queried and the result is true, which matches
        // OpenVideo granting success without playing.
        bool isReady = SkipAD || ADManager.Instance.IsAdReady(adName);
        Debug.Log("=========> AD " + adName + " isReady = " + isReady);
        return isReady;
    }

    /// <summary>
    /// 广告监听之视频
    /// </summary>
    public static void OpenVideo(string adName,System.Action PlaySuccessaction = null, System.Action PlayFailedaction = null, System.Action NotLoadedaction = null)
    {
        Debug.Log("unity:OpenVideo:" + adName);
        // In skip mode the success action runs synchronously before returning. The failed and
        // not-loaded actions never run on this path.
        if (SkipAD)
        {
            if (PlaySuccessaction != null)
                PlaySuccessaction();
            GameContral.This.ShowTips("跳过Video广告：" + adName);
            return;
        }
        ADManager.Instance.OpenAd(adName, delegate (ADResult result, ADParam param)
        {
            switch (result)
            {
                case ADResult.Success:
                    // The ecpm and watch-count bookkeeping sits inside this null check, so a
                    // success with no success action records nothing.
                    if (PlaySuccessaction != null)
                    {
                        // Only results whose open type is "video" update ecpm. Other types still
                        // count toward LookVideoTimes.
                        if (param.GetOpenType() == "video")
                        {
                            Debug.LogError("ecpm" + ecpm);
                            ecpm = param.GetEcpm();
                            UserData.Ecpm = ecpm;

                        }
                        UserData.saveTasks.LookVideoTimes++;
                        PlaySuccessaction();
                    }
                    break;
                case ADResult.Failed:
                    if (PlayFailedaction != null)
                        PlayFailedaction();
                    break;
                case ADResult.NotReady:
                    if (NotLoadedaction != null)
                        NotLoadedaction();
                    break;
                default:
                    break;
            }
        });
    }
    
    /// <summary>
    /// Holds the ecpm from the last video success handled by OpenVideo, mirrored into
    /// UserData.Ecpm.
    /// </summary>
    public static int ecpm;
    /// <summary>
    /// Follows the same flow as OpenVideo, without the ecpm or watch-count updates and without an
    /// empty-name check. A call with only a name binds to the one-argument OpenPlaque above,
    /// because C# prefers the overload that needs no default arguments.
    /// </summary>
    public static void OpenPlaque(string adName, System.Action PlaySuccessaction = null, System.Action PlayFailedaction = null, System.Action NotLoadedaction = null)
    {
        Debug.Log("unity:OpenPlaque:" + adName);
        if (SkipAD)
        {
            if (PlaySuccessaction != null)
                PlaySuccessaction();
            GameContral.This.ShowTips("跳过Plaque广告：" + adName);
            return;
        }
        ADManager.Instance.OpenAd(adName, delegate (ADResult result, ADParam param)
        {
            switch (result)
            {
                case ADResult.Success:
                    if (PlaySuccessaction != null)
                    {
                        Debug_ger.LogError("OpenPlaque PlaySuccessaction  ");
                        PlaySuccessaction();

                    }
                    break;
                case ADResult.Failed:
                    if (PlayFailedaction != null)
                        PlayFailedaction();
                    break;
                case ADResult.NotReady:
                    if (NotLoadedaction != null)
                        NotLoadedaction();
                    break;
                default:
                    break;
            }
        });
    }

    /// <summary>
    /// 广告监听之插屏
    /// </summary>
    public void ADCall(ADResult result, ADParam param)
    {
    }
    /// <summary>  
    /// 避免全屏页面刷新使用，播放消息广告
    /// </summary>  
    /// <param name="name">广告名.</param>  
    public static void PlayMsgVideo(string name,int width,int height,int x,int y)
    {
        // In skip mode this returns without showing anything or invoking any callback.
        if (SkipAD) return;
        Debug.LogError("SCREEENh:" + Screen.height);
        Debug.LogError("H:" + y);
        // Opens only when the manager reports ready. Otherwise it only logs, with no retry.
        if (ADManager.Instance.IsAdReady(name))
        {
            Debug.LogError(name + "广告已就绪");
            ADManager.Instance.OpenYsAd(name, width, height, x, y);
        }
        else
        {
            Debug.LogError(name + "广告未就绪");
        }
    }

    public static void OpenBottomMSG()
    {

    }

    //load界面
    /// <summary>
    /// 打开MSG广告(load 界面)
    /// </summary>
    /// <param name="rate">界面打开，开始加载</param>
    public static void OpenLoadMsg(float rate = 1)
    {
        if (SkipAD) return;
        Debug.Log("=========> AD OpenLoadMsg");
        int winW = Screen.width;
        int winH =Screen.height;
        float adAspect = 1;
        // Height over width, so a value above 1 means portrait.
        float winAspect = (float)winH / winW;
        if (winAspect < adAspect)
        {
            // In landscape the usable width is capped to the height so the square ad fits. For
            // example, 1920x1080 gives winW 1080.
            winW = Mathf.RoundToInt(winH / adAspect);
        }
        // In portrait, a rate below 1 is raised by the excess aspect. For 1080x1920 with rate 0.5,
        // the rate becomes about 1.28, and the clamp brings it back to 1.
        if (rate < 1 && winAspect > adAspect)
        {
            rate += winAspect - adAspect;
        }
        rate = Mathf.Clamp01(rate);
        // Subtracting 40 leaves 20-pixel margins at rate 1. At 1080x1920 this gives width and
        // height 1040, x = 20 and y = 1920 - 1040 - 20 = 860.
        int width = Mathf.FloorToInt(winW * rate - 40);
        int height = width;
        // Centred on the full screen width, not the capped winW. For 1920x1080 this gives x =
        // (1920 - 1040) / 2 = 440.
        int x = (Screen.width - width) / 2;
        int y = winH - height - 20;
        ADManager.Instance.OpenYsAd("load_msg", width, height, x, y, Screen.width, Screen.height);
    }
    /// <summary>
    /// 使用rectTransform中心点之，之前计算没有滚动
    /// </summary>
    public static void OpenMSGRect(RectTransform rect)
    {
        if (SkipAD)
            return;
        // Uses the same "load_msg" name as OpenLoadMsg, so CloseMSG closes the ad from either
        // method.
        ADManager.Instance.OpenYsAd(rect, "load_msg");
    }

    /// <summary>
    /// 关闭load MSG广告
    /// </summary>
    public static void CloseMSG()
    {
        ADManager.Instance.CloseAd("load_msg");
    }

    //设置界面
    /// <summary>
    /// 打开消息广告（设置界面）
    /// 需要Msg广告审核通过以后再打开
    /// </summary>
    public static void OpenMSG()
    {

    }

    /// <summary>
    /// 显示互推
    /// </summary>
    public static void ShowHutui()
    {
        Debug.Log("=========> ShowHutui");
    }

    /// <summary>
    ///隐藏互推
    /// </summary>
    public static void HideHutui(bool willRestore = false)
    {
        Debug.Log("=========> HideHutui");
    }

    /// <summary>
    /// 恢复互推
    /// </summary>
    public static void RestoreHutui()
    {
        Debug.Log("=========> RestoreHutui");
    }

    /// <summary>
    /// 打开互推
    /// </summary>
    /// <param name="rect">显示它们 </param>
    public static void OpenHutui(RectTransform rect)
    { 
        RectTransform parent = rect;
        // Climbs to the topmost RectTransform ancestor so both bounds share one space. The loop
        // stops at a null parent or a parent that is not a RectTransform.
        while (parent.parent && parent.parent is RectTransform)
        {
            parent = parent.parent as RectTransform;
        }
        Bounds adBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(parent, rect);
        Bounds winBounds = RectTransformUtility.CalculateRelativeRectTransformBounds(parent, parent);
        // x is the offset from the left edge, and y is the offset from the top, because UI y grows
        // upward. For window bounds (-540,-960)-(540,960) and ad bounds (-200,700)-(200,900), x =
        // 340 and y = 60.
        OpenHutui(adBounds.min.x - winBounds.min.x, winBounds.max.y - adBounds.max.y, adBounds.size, winBounds.size);
    }
    /// <summary>
    /// 打开互推
    /// </summary>
    /// <param name="size">广告互推的尺寸</param>
    /// <param name="winSize">游戏界面尺寸</param>
    public static void OpenHutui(float x, float y, Vector2 size, Vector2 winSize)
    {
        OpenHutui(x, y, size.x, size.y, winSize.x, winSize.y);
    }

    /// <summary>
    /// Unlike the other open methods, this does not check SkipAD.
    /// </summary>
    public static void OpenHutui(float x, float y, float width, float height, float winWidth, float winHeight)
    {
        Debug.Log("=========> AD OpenHutui");
        ADManager.Instance.OpenYsAd("Hutui", width, height, x, y, winWidth, winHeight);
    }

    /// <summary>
    /// 关闭互推
    /// </summary>
    public static void CloseHutui()
    {
        Debug.Log("=========> AD CloseHutui");
        // Closes by the same "Hutui" name that OpenHutui opens.
        ADManager.Instance.CloseAd("Hutui");
    }
}
