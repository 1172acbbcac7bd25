using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>The main screen's panels: Dan rewards, fortune cat, PVP history, settings, exit dialogs, power, top bar.</summary>
public class MainPanelTests
{
    const string Main = "UiManager/mainUi/";

    /// <summary>A run that starts from a saved state (PlayerPrefs JSON), as earlier play would leave it.</summary>
    static GameRun Restart(GameRun run) => new GameRun(dataDir: run.DataDir);
    static string Sprite(string path) => Host.Lookup(path).GetComponent<Image>().sprite.name;

    [Fact]
    public void DanRewardIsReceivedAndKept()
    {
        var run = Saved("{\"CurDan\":2}");
        run.Do("click " + Main + "RankRewardBtn");
        Assert.Equal("0A", run.Text(Main + "DanRewrdPanel/DanImage/Text"));
        Assert.Equal("+0.3元", run.Text(Main + "DanRewrdPanel/RewardParent/Reward0/Text"));
        Assert.Equal("+1", run.Text(Main + "DanRewrdPanel/RewardParent/Reward1/Text"));
        run.Do("click " + Main + "DanRewrdPanel/ReceiveBtn\nclick " + Main + "DanRewrdPanel/ReceiveBtn");
        Assert.Equal("ReceiveGet", Sprite(Main + "DanRewrdPanel/ReceiveBtn/Image"));
        Assert.Equal("0.24", run.Text("UiManager/HbNum"));   // paid once, for one video
        Assert.Equal(1, run.Views("mission_mfzs"));
        run.Do("click " + Main + "DanRewrdPanel/CloseBtn");
        Assert.False(run.Active(Main + "RankRewardBtn/red"));
        Assert.Empty(run.Errors);

        run = Restart(run);
        Assert.False(run.Active(Main + "RankRewardBtn/red"));
        Assert.Equal("0.24", run.Text("UiManager/HbNum"));
        Assert.Equal("0.06元", run.Text(Main + "FortuneCatUi/FortuneCatProgress/HbMoneyText"));
        Assert.Equal(1, UserData.ShurikenNums);
    }

    [Fact]
    public void FortuneCatPaysItsShareWithTheBonusAndRestartsItsTimer()
    {
        var run = Saved("{\"CatIsReceive\":1,\"InCatHbNum\":1.0,\"HbNum\":2.0}");
        Assert.Equal("可领取", run.Text(Main + "FortuneCatUi/Tips"));
        run.Do("click " + Main + "FortuneCatUi");
        Assert.Equal("1元", run.Text(Main + "FortuneCatPanel/InCatHbNumText"));
        Assert.Equal("0.1元", run.Text(Main + "FortuneCatPanel/InCatYieldHbNumText"));
        run.Do("click " + Main + "FortuneCatPanel/ReceiveBtn");
        Assert.False(run.Active(Main + "FortuneCatPanel"));
        Assert.Equal("3.1", run.Text("UiManager/HbNum"));
        Assert.Equal(1, UserData.saveTasks.LookVideoTimes);
        run.Do("wait 65");
        Assert.Equal("下次领取还需4分钟", run.Text(Main + "FortuneCatUi/Tips"));

        run = Restart(run);
        Assert.Equal("3.1", run.Text("UiManager/HbNum"));
        Assert.Equal("0元", run.Text(Main + "FortuneCatUi/FortuneCatProgress/HbMoneyText"));
        Assert.Equal("下次领取还需5分钟", run.Text(Main + "FortuneCatUi/Tips"));
    }

    [Fact]
    public void PvpHistoryListsTheSavedMatchesNewestFirst()
    {
        var run = Saved("{\"CurDan\":3,\"savePvpHistoty\":\"{\\\"WinTimes\\\":1,\\\"PvpHistotys\\\":["
            + "{\\\"PlayerheadId\\\":3,\\\"PlayerRank\\\":2,\\\"Playername\\\":\\\"甲\\\",\\\"PlayerDan\\\":1},"
            + "{\\\"PlayerheadId\\\":4,\\\"PlayerRank\\\":1,\\\"Playername\\\":\\\"乙\\\",\\\"PlayerDan\\\":2}]}\"}");
        for (int open = 0; open < 2; open++)
        {
            var shown = run.Do("click " + Main + "PVPHistoryTxBtn\nwait 1\nshow " + Main + "PVPHistoryPanel\nclick " + Main + "PVPHistoryPanel/CloseBtn");
            Assert.Contains(Main + "PVPHistoryPanel/WinTimes: 胜场:1", shown);
            Assert.Equal(new[] { "乙", "甲" }, shown.Where(l => l.Contains("/Player/name: ")).Select(l => l.Split(": ")[1]));
            Assert.Equal(2, shown.Count(l => l.EndsWith("/Myself/Dan: 1F")));
        }
        Assert.False(run.Active(Main + "PVPHistoryPanel"));
    }

    [Fact]
    public void SettingsSaveTheTogglesAndShowTheUserId()
    {
        var run = Saved("{\"UserInfo.openid\":\"oid42\"}");
        run.Do("click UiManager/SetBtn\ntoggle UiManager/SetPanel/MusciBtn on\ntoggle UiManager/SetPanel/ShareBtn on");
        Assert.Equal("用户id：oid42", run.Text("UiManager/SetPanel/YHID"));
        run.Do("click UiManager/SetPanel/CloseThis");
        Assert.False(run.Active("UiManager/SetPanel"));
        Assert.Equal(new[] { 1, 1, 1 }, new[] { "music_muted", "sound_muted", "Vibrate_muted" }.Select(k => PlayerPrefs.GetInt(k)));

        run = Restart(run);
        var shown = run.Do("click UiManager/SetBtn\nshow UiManager/SetPanel\nclick UiManager/SetPanel/CloseBtn");
        Assert.Contains("UiManager/SetPanel/MusciBtn: [toggle on]", shown);
        Assert.Contains("UiManager/SetPanel/ShareBtn: [toggle on]", shown);
        Assert.False(run.Active("UiManager/SetPanel"));
        Assert.True(run.Active(Main.TrimEnd('/')));
    }

    [Fact]
    public void ExitDialogsPauseResumeLeaveTheMatchAndQuit()
    {
        var run = Saved("{\"Guide\":6}");
        run.Do("click " + Main + "PvpStartBtn\nwait 8\nclick UiManager/gameInfoUi/ReturnBtn");
        Assert.True(run.Active("UiManager/ExitPanelUi/PvpExit"));
        Assert.Equal(GameState.Stoping, GameContral.This.gameState);
        run.Do("click UiManager/ExitPanelUi/Return\nkey Escape");
        Assert.True(run.Active("UiManager/ExitGameUi"));
        Assert.Equal(GameState.Stoping, GameContral.This.gameState);
        run.Do("click UiManager/ExitGameUi/ReturnGameBTN");
        Assert.Equal(GameState.Playing, GameContral.This.gameState);
        run.Do("click UiManager/gameInfoUi/ReturnBtn\nclick UiManager/ExitPanelUi/Exit");
        Assert.True(run.Active(Main.TrimEnd('/')));
        Assert.False(run.Active("UiManager/gameInfoUi"));
        Assert.Equal(4, UserData.Power);
        run.Do("key Escape\nclick UiManager/ExitGameUi/ExitGameBTN");
        Assert.True(Host.QuitRequested);
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void PowerComesBackOverTime()
    {
        var run = Saved("{\"Power\":3}");
        Assert.Equal("90s", run.Text(Main + "PowerUi/PowerTime"));
        run.Do("wait 90");
        Assert.Equal(4, UserData.Power);
        Assert.Equal(0.8f, Host.Lookup(Main + "PowerUi/Progress").GetComponent<Image>().fillAmount);
        Assert.Equal("89s", run.Text(Main + "PowerUi/PowerTime"));
        run = Restart(run);
        Assert.Equal(4, UserData.Power);
    }

    [Fact]
    public void TopBarShowsTheSavedBalancesAndDan()
    {
        var run = Saved("{\"HbNum\":1.5,\"Ingot\":2.0,\"CurDan\":3}");
        Assert.Equal("1.5", run.Text("UiManager/HbNum"));
        Assert.Equal("2", run.Text("UiManager/IngotNum"));
        Assert.Equal("白银三", run.Text("UiManager/DanText"));
        // The withdraw list scrolls: each text crosses to the left, then starts again with the next name.
        var scroll = Host.Lookup("UiManager/ScrollText1").transform;
        Assert.Contains("成功提现", run.Text("UiManager/ScrollText1"));
        run.Do("wait 4");
        Assert.True(scroll.localPosition.x < -300);
        run.Do("wait 4.5");
        Assert.True(scroll.localPosition.x > -300);
        Assert.Contains("成功提现", run.Text("UiManager/ScrollText2"));
    }

    [Fact]
    public void DanRewardTiersAreReceivedToReceiveOrLocked()
    {
        var run = Saved("{\"CurDan\":2,\"DanReward1\":1}");
        const string Panel = Main + "DanRewrdPanel/";
        run.Do("click " + Main + "RankRewardBtn");
        Assert.Equal("ReceiveNoGet", Sprite(Panel + "ReceiveBtn/Image"));
        Assert.True(run.Active(Panel + "ReceiveBtn/Video"));
        run.Do("click " + Panel + "LeftBtn\nclick " + Panel + "ReceiveBtn");
        Assert.Equal("ReceiveGet", Sprite(Panel + "ReceiveBtn/Image"));
        Assert.False(run.Active(Panel + "ReceiveBtn/Video"));
        Assert.False(run.Active(Panel + "LeftBtn"));
        Assert.Equal(0f, UserData.HbNum);
        run.Do("click " + Panel + "RightBtn\nclick " + Panel + "RightBtn");
        Assert.Equal("ReceiveUnLock", Sprite(Panel + "ReceiveBtn/Image"));
        Assert.Contains("not interactable: " + Panel + "ReceiveBtn", run.Do("click " + Panel + "ReceiveBtn"));
        run.Do(string.Concat(Enumerable.Repeat("click " + Panel + "RightBtn\n", 14)));
        Assert.Equal("5P", run.Text(Panel + "DanImage/Text"));
        Assert.False(run.Active(Panel + "RightBtn"));
    }

    [Fact]
    public void FortuneCatTakesItsShareOnlyWhileCountingDown()
    {
        // Five seconds left on the cat's clock (real time, as NetTime measures it).
        var run = Saved("{\"CurDan\":1,\"CatReceiveTime\":\"" + DateTime.Now.AddSeconds(-295) + "\"}");
        Assert.Equal("下次领取还需1分钟", run.Text(Main + "FortuneCatUi/Tips"));
        run.Do("wait 6");
        Assert.Equal("可领取", run.Text(Main + "FortuneCatUi/Tips"));
        Assert.True(UserData.CatIsCanReceive);
        // A receivable cat takes no share, and when empty its button restarts the clock without a video.
        run.Do("click " + Main + "RankRewardBtn\nclick " + Main + "DanRewrdPanel/ReceiveBtn\nclick " + Main + "DanRewrdPanel/CloseBtn");
        Assert.Equal(0.3f, UserData.HbNum);
        run.Do("click " + Main + "FortuneCatUi\nclick " + Main + "FortuneCatPanel/ReceiveBtn");
        Assert.Equal(0.3f, UserData.HbNum);
        Assert.Equal(1, UserData.saveTasks.LookVideoTimes);
        Assert.Equal("下次领取还需5分钟", run.Text(Main + "FortuneCatUi/Tips"));
        Assert.False(UserData.CatIsCanReceive);
    }

    [Fact]
    public void PowerStopsAtFullAndAnEmptyBarOffersAVideo()
    {
        var run = Saved("{\"Power\":4}");
        run.Do("wait 90");
        Assert.Equal(5, UserData.Power);
        Assert.False(run.Active(Main + "PowerUi/PowerTime"));

        run = Saved("{\"Power\":0}");
        Assert.True(run.Active(Main + "PvpStartBtn/NoPower"));
        run.Do("click " + Main + "AddPowerBtn\nwait 1");
        Assert.Equal(1, UserData.Power);
        Assert.Equal(1, run.Views("add_energy_mfzs"));
        Assert.False(run.Active(Main + "AddPowerBtn"));
        Assert.True(run.Active(Main + "PvpStartBtn/Power"));
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void TaskLoadOnAFirstStartKeepsTheEmptyTasks()
    {
        new GameRun();
        var tasks = UserData.AllTaskDatas;
        DataPrefabs.LoadTaskDatas();
        Assert.Same(tasks, UserData.AllTaskDatas);
    }

    [Fact]
    public void DailySignInShowsOnTheFirstStartOfEachNewDay()
    {
        const string Sign = "UiManager/Sign(Clone)";
        var run = new GameRun();   // a first-ever start: no panel
        Assert.False(run.Active(Sign));
        run = Restart(run);
        Assert.Equal("1", run.Text(Sign + "/Ticket/TicketNum"));
        run.Do("click " + Sign + "/Receive\nwait 1");
        Assert.Equal((false, 1), (run.Active(Sign), DataPrefabs.GetInt("sign")));
        run = Restart(run);   // the same day after receiving: no panel
        Assert.False(run.Active(Sign));
        DataPrefabs.SetString("signTime", DateTime.Now.AddDays(-1).ToString());   // the last start was the day before
        PlayerPrefs.Save();
        run = Restart(run);
        Assert.Equal("2", run.Text(Sign + "/Ticket/TicketNum"));
        Assert.Equal(2, DataPrefabs.GetInt("signDays"));
        // Under 48 hours since, but a whole day was skipped: the run starts again at 1.
        DataPrefabs.SetString("signTime", DateTime.Today.AddDays(-1).AddSeconds(-1).ToString());
        PlayerPrefs.Save();
        run = Restart(run);
        Assert.Equal("1", run.Text(Sign + "/Ticket/TicketNum"));
    }
}
