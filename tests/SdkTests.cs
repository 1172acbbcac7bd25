using System;
using System.Collections;
using System.Reflection;
using Obdatec;
using Obdatec.Extend;
using UnityEngine;
using Xunit;
using static GameRun;

/// <summary>The platform SDK layer on its Pc classes: video rewards, interstitials, analytics, the settings'
/// links, Escape, and the loading scene's steps behind the signature check.</summary>
public class SdkTests
{
    /// <summary>The loading scene, picked up behind the signature check: it refused and asked to quit; the try goes on as if it had passed.</summary>
    static GameRun Loading()
    {
        var run = new GameRun(scene: 0);
        Assert.Contains(run.Log, l => l.Contains("验证失败"));
        typeof(Host).GetProperty("QuitRequested").SetValue(null, false);
        return run;
    }

    static void Use<T, V>(V sdk) where T : MonoSingleton<T, V>, SingletonInterface<T>
        => typeof(MonoSingleton<T, V>).GetField("mInterface", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(MonoSingleton<T, V>.Instance, sdk);

    class Ads : ADBase { public bool Ready = true; public override bool IsAdReady(string adName) => Ready; }
    class Social : SocialBase { }

    [Fact]
    public void MatchExtraRewardVideoPaysOnceAndReturnsToMain()
    {
        var run = Saved(new { Guide = 6 });
        run.Do("click UiManager/mainUi/PvpStartBtn\nwait 46");
        Assert.True(run.Active("UiManager/gameInfoUi/PVPOver/WinReward"));
        float won = UserData.HbNum;
        run.Do("click UiManager/gameInfoUi/PVPOver/PvpReceiveExtraBtn\nwait 1");
        Assert.True(UserData.HbNum > won);
        Assert.Equal(1, run.Views("extra_mfzs"));
        Assert.True(run.Active("UiManager/mainUi"));
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void InterstitialReturnsAndTheSettingsLinksAnswer()
    {
        var run = new GameRun();
        run.Do("click UiManager/SetBtn\nwait 1\nclick UiManager/SetPanel/YHXY\nclick UiManager/SetPanel/YSZC");
        Assert.Equal(1, run.Views("game_in"));
        Assert.False(AudioListener.pause);
        Assert.True(run.Active("UiManager/SetPanel"));
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void AnalyticsEventsReachTheSdk()
    {
        var run = new GameRun();
        run.Do("click UiManager/mainUi/PlayRuleBtn");
        Assert.Contains(run.Log, l => l.Contains("Md:eventId:self_lik_enter_click_home  key:type_id  value:中部_玩法说明"));
        Assert.True(run.Active("UiManager/mainUi/RulePanel"));
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void LoginSetsTheUserAndTheLoadingSceneEntersTheMainScene()
    {
        var run = Loading();
        Host.Lookup("LoadManager").GetComponent<LoadManager>().SetProgress(90);
        Assert.True(run.Active("LoadManager/WxLoginPanel"));
        run.Do("click LoadManager/LoginBtn\nwait 1");
        Assert.Equal("test_openid_0001", UserData.openid);
        Assert.Equal(1, Host.ActiveScene);
        Assert.Null(Host.Lookup("LoadManager"));
        Assert.Equal("TestUser", run.Text("UiManager/Name"));
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void GuestLoginEntersTheMainSceneWithTheDefaultName()
    {
        var run = Loading();
        Host.Lookup("LoadManager").GetComponent<LoadManager>().SetProgress(90);
        run.Do("click LoadManager/YKLoginBtn\nwait 1");
        Assert.Equal(1, Host.ActiveScene);
        Assert.Equal("", UserData.openid);
        Assert.Equal("水果大师", run.Text("UiManager/Name"));
    }

    [Fact]
    public void LoadingStepsEndOnThePcAnswersAndEnterTheGame()
    {
        var run = Loading();
        var load = Host.Lookup("LoadManager").GetComponent<LoadManager>();
        load.StartCoroutine((IEnumerator)typeof(LoadManager).GetMethod("InitServe", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(load, null));
        run.Do("wait 10");
        Assert.False(GameContral.This.HBSwitch);
        Assert.Equal(1, Host.ActiveScene);
        Assert.True(run.Active("UiManager/mainUi"));
        Assert.Empty(run.Errors);
        NetServe.This.IsHaveNet();
        Assert.True(NetServe.This.HaveNet);
    }

    [Fact]
    public void AdAnswersMapToTheRewardOnlyOnSuccessAndOnlyOnce()
    {
        var run = Saved(new { Power = 0 });
        var ads = new Ads();
        Use<ADManager, ADBase>(ads);
        run.Do("click UiManager/mainUi/AddPowerBtn");
        ADManager.Instance.VideoCallBack("add_energy_mfzs#false#0#s#a#video#");
        Assert.Equal("视频播放失败", run.Text("GameContral/Tips/TipText"));
        ads.Ready = false;
        run.Do("wait 4");
        Assert.False(run.Active("UiManager/mainUi/AddPowerBtn"));
        run.Do("click UiManager/mainUi/PvpStartBtn");
        Assert.True(run.Active("GameContral/Tips"));
        Assert.Equal(0, UserData.Power);
        ads.Ready = true;
        run.Do("wait 1\nclick UiManager/mainUi/AddPowerBtn");
        ADManager.Instance.VideoCallBack("add_energy_mfzs#true#35#s#a#video#t");
        ADManager.Instance.VideoCallBack("add_energy_mfzs#true#35#s#a#video#t");
        Assert.Equal(1, UserData.Power);
        Assert.Equal(35, UserData.Ecpm);
    }

    [Fact]
    public void UserInfoAnswerSignsInOnlyWithTrue()
    {
        var run = Loading();
        Use<SocialManager, SocialBase>(new Social());
        run.Do("click LoadManager/LoginBtn");
        SocialManager.Instance.LoginCallBack("true");
        SocialManager.Instance.GetUserInfoCallBack("{\"openid\":\"o1\",\"nickname\":\"N\"}");
        Assert.Equal("", UserData.openid);
        Assert.Equal("绑定微信失败", run.Text("GameContral/Tips/TipText"));
        run.Do("click LoadManager/LoginBtn");
        SocialManager.Instance.LoginCallBack("true");
        SocialManager.Instance.GetUserInfoCallBack("{\"openid\":\"o1\",\"nickname\":\"N\"}#true");
        Assert.Equal("o1", UserData.openid);
        Assert.Equal("N", UserData.userInfo.nickName);
    }
}
