using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The withdraw panel and the withdrawal, against the stand-in server started on a free loopback port.</summary>
public class WithdrawTests : WithServer
{
    const string Panel = "UiManager/txPanelUi/";

    static TXData Tier(int id) => ResourcesLoad.excelData.txDatas.First(t => t.id == id);

    [Fact]
    public void PanelShowsTheTiersWithTheTimesLeftAndTheGuideStep7()
    {
        var run = new GameRun();
        PlayerPrefs.SetInt("Guide", 6);
        run.Do("click UiManager/mainUi/MoneyTxBtn");
        Assert.Equal("剩余2次", run.Text(Panel + "NormalTxPrefabParent/0.5/tip/Text"));
        Assert.Equal("20元", run.Text(Panel + "NormalTxPrefabParent/20/Label"));
        Assert.Contains(run.Do("show " + Panel + "ConditionTxPrefabParent"), l => l.EndsWith("Label: 100元"));
        Assert.True(run.Active(Panel + "guideStep7"));
        Assert.False(run.Active(Panel + "guideStep8"));
    }

    [Fact]
    public void WithdrawalShowsTheServersMessageTakesTheIngotsAndMarksTheTier()
    {
        var run = new GameRun();
        UserData.Ingot = 1;
        var shown = run.Do("click UiManager/mainUi/MoneyTxBtn\ntoggle " + Panel + "NormalTxPrefabParent/0.5 on\nclick " + Panel + "TxBtn\nshow GameContral");
        Assert.Contains("GameContral/Tips/TipText: 提现成功", shown);
        Assert.Equal(0.5f, UserData.Ingot);
        Assert.Equal("0.5", run.Text("UiManager/IngotNum"));
        Assert.True(Tier(2).isComplete);
        Assert.Equal("剩余1次", run.Text(Panel + "NormalTxPrefabParent/0.5/tip/Text"));
        Assert.Equal("0.5", server.History(new TixianRequest().imei).Single().amount);
        Assert.True(run.Active(Panel + "guideStep8"));
    }

    [Fact]
    public void WithdrawalWithoutEnoughIngotsShowsTheShortfall()
    {
        var run = new GameRun();
        UserData.Ingot = 0.2f;
        var shown = run.Do("click UiManager/mainUi/MoneyTxBtn\nclick " + Panel + "TxBtn\nshow GameContral");
        Assert.Contains("GameContral/Tips/TipText: 元宝不足", shown);
        Assert.Equal(0.2f, UserData.Ingot);
        Assert.False(Tier(1).isComplete);
        Assert.Empty(server.History(new TixianRequest().imei));
    }

    [Fact]
    public void ConditionTierShowsItsConditionsAndAsksToCompleteThem()
    {
        var run = new GameRun();
        UserData.Ingot = 100;
        var shown = run.Do("click UiManager/mainUi/MoneyTxBtn\ntoggle " + Panel + "ConditionTxPrefabParent/TxPrefabObj(Clone) on\nshow " + Panel + "ConditionTxRequiresParent\nclick " + Panel + "TxBtn\nshow GameContral");
        Assert.Contains(shown, l => l.EndsWith("Title: 对战胜利 0/10"));
        Assert.Contains("GameContral/Tips/TipText: 请完成提现条件", shown);
        Assert.Equal(100, UserData.Ingot);
        Assert.Empty(server.History(new TixianRequest().imei));
    }

    [Fact]
    public void ServerDownFailsTheConfigAndTheWithdrawalAndEndsTheGuide()
    {
        server.Stop();
        UserData.curWithdrawActivity = new TixianConfigActivity[0];
        var run = new GameRun();
        Assert.Null(UserData.curWithdrawActivity);
        UserData.Ingot = 1;
        run.Do("click UiManager/mainUi/MoneyTxBtn\nclick " + Panel + "TxBtn");
        Assert.Contains(run.Log, l => l.Contains("提现失败"));
        Assert.Equal(1, UserData.Ingot);
        Assert.False(Tier(1).isComplete);
        Assert.Equal(99, PlayerPrefs.GetInt("Guide"));
    }

    [Fact]
    public void ConfigFetchedOnWakeSetsTheWithdrawActivities()
    {
        UserData.curWithdrawActivity = null;
        new GameRun();
        Assert.Equal(new[] { 0.3f, 0.5f, 1, 5, 20 }, UserData.curWithdrawActivity.Select(a => a.amount));
    }

    [Fact]
    public void AwardTierShowsItsAmountInACommaCulture()
    {
        new GameRun();
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        var tier = new GameObject("TxPrefab").AddComponent<TxPrefab>();
        Host.Fill(tier);
        try { tier.UpdateInfo(new AwardTxConfig { awardid = "4", awardNum = "2" }); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(("可提现2次", "0", "5"), (tier.TXTimes.text, tier.lidz.Find("0").GetComponent<UnityEngine.UI.Text>().text, tier.msg.Find("1").GetComponent<UnityEngine.UI.Text>().text));
    }

    [Fact]
    public void UsedUpTierIsNotWithdrawnAgain()
    {
        var run = new GameRun();
        UserData.Ingot = 1;
        var shown = run.Do("click UiManager/mainUi/MoneyTxBtn\nclick " + Panel + "TxBtn\nclick " + Panel + "TxBtn\nshow GameContral");
        Assert.Contains("GameContral/Tips/TipText: 请完成提现条件", shown);
        Assert.Equal(0.7f, UserData.Ingot);
        Assert.Single(server.History(new TixianRequest().imei));
    }
}
