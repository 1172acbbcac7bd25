/*
 * Keeps one manager alive across scene loads and exposes it through the static instance. It plays
 * looping music on the bgm source and one-shot effects on the sound source, picking inspector
 * clips by enum. It also wraps the ADManager singleton for interstitial, banner and rewarded ads,
 * and TjManager for analytics. Rewarded ads are skipped on the channels that GetChannel() matches.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using Obdatec;
using Obdatec.Extend;
/// <summary>
/// 大牛享物爆球 管理
/// </summary>
public class GARSABEXManager : MonoBehaviour
{
    public enum BackGroundAudio
    {
        MainA,
        GameA,
        MatchA
    }
    public enum SoundAudio
    {
        OpenBoxAudio,
        OpenLuckAudio,
        OpenCatAudio,
        GetDanAudio,
        DanUpAudio,
        GameWinAudio,
        GameLostAudio,
        ItemAudio,
        SpeedAudio,
        SmokeAudio

    }
    /// <summary>
    /// This is set in Awake, so it is null before any manager has woken, and a later manager
    /// overwrites it.
    /// </summary>
    public static GARSABEXManager instance;
    public AudioClip mainUIAudio;
    public AudioClip gameUIAudio;

    public AudioClip openBoxAudio;
    public AudioClip openLuckAudio;
    public AudioClip openCatAudio;
    public AudioClip getDanAudio;
    public AudioClip danUpAudio;
    public AudioClip gameWinAudio;
    public AudioClip gameLostAudio;

    public AudioClip matchAudio;

    public AudioClip itemAudio;
    public AudioClip speedAudio;
    public AudioClip smokeAudio;
    public AudioSource bgm;
    public AudioSource sound;
    void Awake()
    {
        DontDestroyOnLoad(this);
        instance = this;
    }

    private void Start()
    {
      
    }
    private void OnEnable()
    {
    }
    void Update()
    {

    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioClip"></param>
    public void PlayAudioSound(SoundAudio audioClip)
    {
        // All effects share one AudioSource, so a new effect replaces and restarts any effect
        // still playing.
        switch (audioClip)
        {
            case SoundAudio.OpenBoxAudio:
                sound.clip = openBoxAudio;
                break;
            case SoundAudio.OpenLuckAudio:
                sound.clip = openLuckAudio;
                break;
            case SoundAudio.OpenCatAudio:
                sound.clip = openCatAudio;
                break;
            case SoundAudio.GetDanAudio:
                sound.clip = getDanAudio;
                break;
            case SoundAudio.DanUpAudio:
                sound.clip = danUpAudio;
                break;
            case SoundAudio.GameWinAudio:
                sound.clip = gameWinAudio;
                break;
            case SoundAudio.GameLostAudio:
                sound.clip = gameLostAudio;
                break;
            case SoundAudio.ItemAudio:
                sound.clip = itemAudio;
                break;
            case SoundAudio.SpeedAudio:
                sound.clip = speedAudio;
                break;
            case SoundAudio.SmokeAudio:
                sound.clip = smokeAudio;
                break;
            
        }
        sound.loop = false;
        sound.Play();
    }
    /// <summary>
    /// 播放背景
    /// </summary>
    /// <param name="audioClip"></param>
    public void PlayAudioBGM(BackGroundAudio audioClip)
    {
        switch (audioClip)
        {
            case BackGroundAudio.MainA:
                  bgm.clip = mainUIAudio;
                break;
            case BackGroundAudio.GameA:
                bgm.clip = gameUIAudio;
                break;
            case BackGroundAudio.MatchA:
                bgm.clip = matchAudio;
                break;
        }
        // The music loops until another PlayAudioBGM call swaps the clip.
        bgm.loop = true;
        bgm.Play();
    }
    /// <summary>
    /// 显示插屏广告
    /// </summary>
    /// <param name="title"></param>
    /// <param name="level"></param>
    /// <param name="callback"></param>
    public void OnShowAdPlaque(string title, int level,System.Action callback = null)
    {
        var adPlaque = MonoSingleton<ADManager, ADBase>.Instance;
        // The interstitial opens only when ADManager enables this title at this level.
        if (adPlaque.IsAdBeOpenInLevel(title, level))
            adPlaque.OpenAd(title, null);
    }
    public void ShowAdBanner()
    {
        var adBanner = MonoSingleton<ADManager, ADBase>.Instance;
        adBanner.OpenAd("banner", null);
    }
    public void HideAdBanner()
    {
        var adBanner = MonoSingleton<ADManager, ADBase>.Instance;
        adBanner.CloseAd("banner");
    }
    /// <summary>
    /// 显示视频广告
    /// </summary>
    /// <param name="title"></param>
    /// <param name="callback"></param>
    public void OnShowAd(string title,System.Action callback = null)
    {
        // On the "sucai" and "common" channels the callback runs at once and no ad is shown.
        if (GetChannel())//如果offer
        {
            callback?.Invoke();//直接返回成功
            return;
        }
        var doodleReward = MonoSingleton<ADManager, ADBase>.Instance;
        // If the ad is not ready, nothing happens and the callback is never called.
        if (doodleReward.IsAdReady(title))
        {
            doodleReward.OpenAd(title, (result, info) =>
            {
                // The reward callback runs only on ADResult.Success. The "ad_video_ready" event
                // with ad_pos = title is reported only when a callback was passed.
                if (result == ADResult.Success)
                {
                    if(callback != null)
                    {
                        callback.Invoke();
                        OnTjCustom("ad_video_ready", "ad_pos", title);
                    }
                }
            });
        }
    }
    public void CheckAdReady(string title,  GameObject btn)
    {
        UnityEngine.Debug.LogError(title+":::"+MonoSingleton<ADManager, ADBase>.Instance.IsAdReady(title));
        // The button shows the readiness at call time only, so callers must call this again to
        // refresh it.
        if (MonoSingleton<ADManager, ADBase>.Instance.IsAdReady(title))
        {
            btn.SetActive(true);
        }
        else
        {
            btn.SetActive(false);
        }
    }
    public bool CheckAdReady(string title)
    {
        if (MonoSingleton<ADManager, ADBase>.Instance.IsAdReady(title))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// 统计事件
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void OnTjCustom(string eventId, string key, string value)
    {
        // The event carries a single key/value pair.
        var customEventParam = new Dictionary<string, string> { { key, value } };
        var tj = MonoSingleton<Obdatec.TjManager, Obdatec.TjBase>.Instance;
        tj.TJCustomEvent(eventId, customEventParam);

    }
    public void OnTjCustom(string eventId)
    {
        var tj = MonoSingleton<Obdatec.TjManager, Obdatec.TjBase>.Instance;
        tj.TJCustomEvent(eventId);
    }
    /// <summary>
    /// 统计进入关卡
    /// </summary>
    /// <param name="level"></param>
    public void OnTjStartLevel(int level)
    {
        // The level 5 becomes "L_5". Start, fail and finish use the same format, so their records
        // match.
        var levelTJ = "L_" + level + "";
        var tj = MonoSingleton<Obdatec.TjManager, Obdatec.TjBase>.Instance;
        tj.StartLevel(levelTJ);
    }
    /// <summary>
    /// 统计玩家挑战失败关卡
    /// </summary>
    /// <param name="level"></param>
    public void OnTjLevelFail(int level)
    {
        var levelTJ = "L_" + level + "";
        var tj = MonoSingleton<Obdatec.TjManager, Obdatec.TjBase>.Instance;
        tj.FailLevel(levelTJ, "");
    }
    public void OnTjStartWin(int level)
    {
        var levelTJ = "L_" + level + "";
        var tj = MonoSingleton<Obdatec.TjManager, Obdatec.TjBase>.Instance;
        tj.FinishLevel(levelTJ, "");
    }
    /// <summary>
    /// 当前是素材/测试渠道
    /// </summary>
    public bool GetChannel()
    {
        // Returns true for "sucai" or "common". The channel is queried twice.
        if (MonoSingleton<Obdatec.CoreManager, CoreBase>.Instance.GetChannel() == "sucai" || MonoSingleton<Obdatec.CoreManager, CoreBase>.Instance.GetChannel() == "common")
            return true;
        else
            return false;
    }
    /// <summary>
    /// 当前是输入渠道
    /// </summary>
    /// <param name="channel"></param>
    /// <returns></returns>
    public bool GetChannel(string channel)
    {
        if (MonoSingleton<Obdatec.CoreManager, CoreBase>.Instance.GetChannel() == channel)
            return true;
        else
            return false;
    }
}
