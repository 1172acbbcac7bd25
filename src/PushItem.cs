/*
 * Shows one promotion item from XyxManager's push list under pushKey, either as an image in
 * iconRawImage or as a video in mediaPlayer, and moves to the next item on click or on a timer.
 * Media is downloaded once and cached under the persistent data folder, named by the hash code of
 * its URL, and later loads read the cached file. bindObj stays at zero scale until its content is
 * loaded and the component is visible. A one-second heartbeat replaces video items every loopTime
 * seconds, and XyxManager's active flag forces a refresh.
 */
using System.Collections;
using System.Collections.Generic;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

public class PushItem : MonoBehaviour
{

    public string pushKey = "adlist";

    /// <summary>
    /// A value of -1 means no item is held. Otherwise the index is handed back to XyxManager before
    /// a new one is taken, and again on destroy.
    /// </summary>
    private int dataIndex = -1;
    private Vector3 showScaleV3 = Vector3.one;
    /// <summary>
    /// Seconds of visible display before a video item is replaced. Image items are never replaced
    /// by this timer.
    /// </summary>
    [SerializeField] private int loopTime = 15;
    /// <summary>
    /// A frame countdown used while XyxManager is active. The refresh happens on the second such
    /// frame, and the counter then resets to 2.
    /// </summary>
    private int reloopTime = 2;

    public MediaPlayer mediaPlayer;
    public GameObject bindObj;
    private NativeListItem xyxItem;
    private XYXFileType fileType = XYXFileType.Image;
    private int cLoopTime = 0;
    private bool isLoaded = false; //true 如果文件下载完成或已存在

    private enum XYXFileType
    {
        Video,
        Image
    }

    //视频本地文件存放目录
    public string videoCachePath {
        get { return Application.persistentDataPath+"/VideoCache/";}
    }
    //图片本地文件存放目录
    public string imageCachePath {
        get { return Application.persistentDataPath+"/ImageCache/";}
    }
    
    public RawImage iconRawImage;
    private bool isVisible = true;

    private void Awake()
    {
        Init();
    }

    public void OnEnable()
    {
        SetVisible(true);
    }

    public void OnDisable()
    {
        SetVisible(false);
    }

    private bool isInited = false;

    /// <summary>
    /// Captures bindObj's configured scale once. It must run before OnClick or SetVisible set the
    /// scale to zero, or the shown scale would be captured as zero. SetVisible also calls it.
    /// </summary>
    private void Init()
    {
        if (isInited)
        {
            return;
        }

        isInited = true;
        showScaleV3 = bindObj.transform.localScale;
    }

    void Start()
    {
        Debug.Log("PushItem Start~~~~~~~~~~");

        if (!System.IO.Directory.Exists (videoCachePath)) {
            System.IO.Directory.CreateDirectory (videoCachePath);
        }
        if (!System.IO.Directory.Exists (imageCachePath)) {
            System.IO.Directory.CreateDirectory (imageCachePath);
        }
        
        // dataIndex is still -1 here, so no click is handled and no index is returned. This call
        // only picks the first item.
        OnClick();
        mediaPlayer.Events.AddListener(OnMediaPlayerEvent);
    }

    public void OnMediaPlayerEvent(MediaPlayer mp, MediaPlayerEvent.EventType et, ErrorCode errorCode)
    {
        switch (et)
        {
            case MediaPlayerEvent.EventType.Started:

                break;
            case MediaPlayerEvent.EventType.FirstFrameReady:
                Debug.Log("OnMediaPlayerEvent Started");
                // A video is revealed here, on its first ready frame. isLoaded was already set
                // when the file was opened.
                if (isVisible)
                {
                    SetVisible(true);
                }
                
                break;
            case MediaPlayerEvent.EventType.FinishedPlaying:
                Debug.Log("OnMediaPlayerEvent FinishedPlaying");
                break;
        }
    }

    private XYXFileType GetFileType(NativeListItem item)
    {
        // Only a renderType of "icon", in any letter case, counts as an image. Every other value
        // is treated as video.
        if (item.renderType.ToLower().Equals("icon"))
        {
            return XYXFileType.Image;
        }

        return XYXFileType.Video;
    }

    private delegate void HandleFinishDownload(UnityWebRequest request);
    private IEnumerator DownLoad(string url, XYXFileType fileType, HandleFinishDownload finishFun)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        request.timeout = 30;
        // Images use a texture handler so the callback can call DownloadHandlerTexture.GetContent.
        // Videos keep the default buffer handler from UnityWebRequest.Get and are read as raw
        // bytes.
        if (fileType == XYXFileType.Image)
        {
            request.downloadHandler = new DownloadHandlerTexture();
        }
        
        yield return request.SendWebRequest();
 
        // On failure only a log entry is written. finishFun is not called, so isLoaded stays false
        // and the item stays hidden until the next OnClick.
        if (request.isHttpError || request.isNetworkError)
        {
            Debug.Log("download error  =>   " + request.error);
        }
        else
        {
            if (finishFun != null)
            {
                finishFun(request);
            }
        }
        // The request is disposed as soon as finishFun returns, so the callback must read the data
        // before returning.
        request.Dispose();
    }

    private string SaveImageCache(string url, byte[] data)
    {
        // This file name must match the path OnClick checks for cached images.
        string path = imageCachePath + url.GetHashCode() + ".png";
        System.IO.File.WriteAllBytes (path, data);
        return path;
    }

    private string SaveVideoCache(string url, byte[] data)
    {
        // Empty data is logged and not written, but the path is still returned.
        if (data.Length == 0)
        {
            Debug.LogError("SaveVideoCache:data length is 0");
        }
        string path = videoCachePath + url.GetHashCode() + ".mp4";
        if (data.Length > 0)
            System.IO.File.WriteAllBytes (path, data);
        return path;
    }

    public void OnClick()
    {
        OnClick(true);
    }
    
    /**
     * isHandleClick : 是否要处理 xyxItem.handlers logic
     */
    public void OnClick(bool isHandleClick)
    {
        Debug.Log("OnClick "+isHandleClick);
        cLoopTime = 0;
        // The previously held item is handled as clicked only when asked. Its index is then
        // returned to the pool before a new one is requested.
        if (dataIndex >= 0)
        {
            if (isHandleClick)
            {
                HandleClick();
            }
            
            MonoSingleton<XyxManager, XyxBase>.Instance.PushToEnablePushData(dataIndex, pushKey);
        }
        int index = MonoSingleton<XyxManager, XyxBase>.Instance.GetEnablePushIndex(pushKey);
        // A negative index means no item is available, so bindObj is deactivated and nothing is
        // loaded.
        if (index < 0)
        {
            bindObj.SetActive(false);
            return;
        }

        dataIndex = index;
        xyxItem = MonoSingleton<XyxManager, XyxBase>.Instance.GetPushData(dataIndex, pushKey);
        
        // The item stays hidden until the new content loads. SetVisible or the first video frame
        // then restores showScaleV3.
        bindObj.transform.localScale = Vector3.zero;
        isLoaded = false;
        fileType = GetFileType(xyxItem);
        // Only the renderer matching the item's type is enabled.
        mediaPlayer.enabled = (fileType == XYXFileType.Video);
        iconRawImage.gameObject.SetActive(!(mediaPlayer.enabled));
        if (fileType == XYXFileType.Video)
        {
            string path = videoCachePath  + xyxItem.video.GetHashCode() + ".mp4" ;
            if (System.IO.File.Exists(path))
            {
                Debug.Log("PushItem OnClick : "+path);
                mediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.RelativeToPeristentDataFolder, path, true);
                MonoSingleton<XyxManager, XyxBase>.Instance.XyxAdClickExposure(false, xyxItem.id);
                isLoaded = true;
                return;
            }
            
        } else if (fileType == XYXFileType.Image)
        {
            string path = imageCachePath + xyxItem.icon.GetHashCode() + ".png";
            if (System.IO.File.Exists(path))
            {
                Debug.Log("PushItem OnClick : "+path);
                StartCoroutine(DownLoad("file:///"+path, fileType, (UnityWebRequest w) =>
                {
                    iconRawImage.texture = DownloadHandlerTexture.GetContent (w);
                    MonoSingleton<XyxManager, XyxBase>.Instance.XyxAdClickExposure(false, xyxItem.id);

                    isLoaded = true;
                    if (isVisible)
                    {
                        SetVisible(true);
                    }
                    
                }));
                return;
            }
        }
        //没有找到本地缓存
        string srcUrl = "";
        
        if (fileType == XYXFileType.Video)
        {
            srcUrl = xyxItem.video;
        }
        else
        {
            srcUrl = xyxItem.icon;
        }
        // These copies are captured by the download callback, so it handles this item's type and
        // id even if another OnClick replaces fileType and xyxItem before the download finishes.
        XYXFileType downType = fileType;
        NativeListItem downItem = xyxItem;
        StartCoroutine(DownLoad(srcUrl, fileType, (UnityWebRequest w) =>
        {
            
            Debug.Log("PushItem OnClick22 : "+srcUrl);
            if (downType == XYXFileType.Video)
            {
                string path = SaveVideoCache(srcUrl, w.downloadHandler.data);
                mediaPlayer.OpenVideoFromFile(RenderHeads.Media.AVProVideo.MediaPlayer.FileLocation.RelativeToPeristentDataFolder, path,
                    true);
                isLoaded = true;
            }
            else if (downType == XYXFileType.Image)
            {
                iconRawImage.texture = DownloadHandlerTexture.GetContent (w);
                // The downloaded bytes are saved as they are, under a .png name, whatever their
                // format.
                SaveImageCache(srcUrl, w.downloadHandler.data);
                isLoaded = true;
                if (isVisible)
                {
                    SetVisible(true);
                }

            }
            
            MonoSingleton<XyxManager, XyxBase>.Instance.XyxAdClickExposure(false, downItem.id);
        }));
    }

    private void HandleClick()
    {
        Debug.Log("handleClick : "+dataIndex);
        MonoSingleton<XyxManager, XyxBase>.Instance.handleClick(xyxItem);
    }

    private float unscaledTime = 0;
    void Update()
    {
        // Unity's object bool check guards against a missing or destroyed manager.
        if (MonoSingleton<XyxManager, XyxBase>.Instance && MonoSingleton<XyxManager, XyxBase>.Instance.getIsActive())
        {
            Debug.Log("reloopTime1 = "+reloopTime);
            reloopTime--;
            if (reloopTime == 0)
            {
                Debug.Log("reloopTime2 = "+reloopTime);
                reloopTime = 2;
                MonoSingleton<XyxManager, XyxBase>.Instance.setIsActive(false);
                OnClick(false);
                
            }
        }
        
        // Unscaled time keeps the heartbeat running even while timeScale is 0.
        unscaledTime += Time.unscaledDeltaTime;
        if (unscaledTime >= 1f)
        {
            HeartBeat();
            unscaledTime = 0;
            
        }
        
    }

    private void OnDestroy()
    {
        if (dataIndex >= 0)
        {
            if (MonoSingleton<XyxManager, XyxBase>.Instance)
            {
                MonoSingleton<XyxManager, XyxBase>.Instance.PushToEnablePushData(dataIndex, pushKey);
            }
        }
    }

    private void OnApplicationQuit()
    {
        // Clearing dataIndex at quit makes OnDestroy skip handing the index back.
        dataIndex = -1;
    }

    void HeartBeat()
    {
        // Time spent hidden does not count toward loopTime.
        if (!isVisible)
        {
            return;
        }
        cLoopTime++;
        if (cLoopTime >= loopTime)
        {
            Loop();
        }
    }

    void Loop()
    {
        // After a video refresh, OnClick resets cLoopTime. For image items, cLoopTime keeps
        // growing with no effect.
        if (fileType == XYXFileType.Video)
        {
            if (isVisible)
            {
                OnClick(false);
            }
            
        }
    }

    public void SetVisible(bool isVisible)
    {
        Debug.Log("SetVisible : "+isVisible.ToString());
        this.isVisible = isVisible;
        Init();
        // The item is shown only when it is both visible and loaded; otherwise it stays at zero
        // scale.
        bindObj.transform.localScale = isVisible && isLoaded ? showScaleV3 : Vector3.zero;
        if (isVisible)
        {
            // The player is played or paused on every visibility change, even while an image item
            // is shown and the player is disabled.
            mediaPlayer.Play();
        }
        else
        {
            mediaPlayer.Pause();
        }
    }
}
