using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameRun;

/// <summary>The main screen's panels: weapons and ninjutsus, the lucky bag, the treasure boxes.</summary>
public class PanelTests
{
    const string Main = "UiManager/mainUi", Equip = Main + "/SkinPanel", Weapons = Equip + "/WeaponScrollView/WeaponsParent",
        Ninjutsus = Equip + "/NinjutsuScrollView/NinjutsusParent", Bag = Main + "/LuckyBagPanel", Boxes = Main + "/BoxPanel",
        Open = "UiManager/openBoxRewardUI", Rewards = Open + "/GetReward/Reward/RewardParent";

    [Fact]
    public void WeaponPanelUnlocksByVideoUpgradesWithDebrisAndPracticesTwoNinjutsus()
    {
        var run = new GameRun();
        // Three practices are three videos: both chosen ninjutsus go up three levels and the great sword's video count is met.
        run.Do($"click {Main}/SkinBtn\ntoggle {Equip}/NinjutsuBtn on\n" + string.Concat(Enumerable.Repeat($"click {Equip}/NinjutsuCondition/ParcticeBtn\n", 3))
            + $"toggle {Ninjutsus}/2 on");
        Assert.Equal((3, 3, 3), (UserData.SpeedNums, UserData.ShurikenNums, run.Views("dj_mfzs")));
        UserData.DebrisNum = 60;
        run.Do($"toggle {Equip}/WeaponBtn on\ntoggle {Weapons}/GreatSword on");
        Assert.Equal(("Lv2", "当前武器", "再收90碎片升级", "2"), (run.Text(Weapons + "/GreatSword/LevelBg/Level"), run.Text(Weapons + "/GreatSword/Tips"),
            run.Text(Equip + "/WeaponCondition/UpLevelCondition/Title"), run.Text(Main + "/SkinBtn/Level/Text")));

        run = new GameRun(dataDir: run.DataDir);
        run.Do($"click {Main}/SkinBtn");
        Assert.Equal(("Lv2", "当前武器"), (run.Text(Weapons + "/GreatSword/LevelBg/Level"), run.Text(Weapons + "/GreatSword/Tips")));
        Assert.Equal(new[] { false, true, true }, Enumerable.Range(0, 3).Select(i => On($"{Ninjutsus}/{i}")));
        Assert.Equal(new[] { "Lv3", "Lv3", "Lv0" }, Enumerable.Range(0, 3).Select(i => run.Text($"{Ninjutsus}/{i}/LevelBg/Level")));
        Assert.Equal((1, "1_2", 10), (UserData.WeaponId, UserData.NinjutsuId, UserData.DebrisNum));
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void LuckyBagOpensOneBagThenTheOthersByVideo()
    {
        var run = After(() => UserData.LSPvpNum = 10);
        run.Do($"click {Main}/LuckyBagUi\nclick {Bag}/Bag1Btn\nwait 2");
        Assert.True(run.Active($"{Bag}/Bag1Btn/RewardBg/Reward/{(int)Prize(run, 1)}/My"));
        run.Do($"click {Bag}/AllReceiveBtn\nwait 2");
        var prizes = new[] { 1, 2, 3 }.Select(i => Prize(run, i)).ToList();
        // An opened bag clicked again opens nothing more.
        run.Do($"click {Bag}/Bag2Btn\nwait 2\nclick {Bag}/ReceiveBtn");
        Assert.False(run.Active(Bag));
        Assert.Equal(1, run.Views("gift_mfzs"));

        run = new GameRun(dataDir: run.DataDir);
        Assert.Equal(("5/ 5", "可打开"), (run.Text(Main + "/LuckyBagUi/LuckyBagProgress/Text"), run.Text(Main + "/LuckyBagUi/Tips")));
        Assert.Equal(prizes.Sum(Debris), UserData.DebrisNum);
        Assert.Equal(prizes.Count(p => p == LuckyBagAwardType.shuriken), UserData.ShurikenNums);
        Assert.Equal(prizes.Contains(LuckyBagAwardType.Hb), UserData.HbNum > 0);
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void BoxesOpenWhenReadyOrEarlyByVideo()
    {
        var run = After(() => SaveBoxes((TreasureBoxType.Gold, 180 * 60 - 15), (TreasureBoxType.Copper, 20 * 60)));
        Assert.Equal("点击打开", run.Text(Boxes + "/Box2/TimeText"));
        run.Do($"click {Boxes}/Box1\nclick {Open}/mayReward/adBtn\nwait 1.5");
        Assert.EndsWith("元", run.Text(Rewards + "/Item0/Text"));
        var debris = DebrisShown(run);
        run.Do($"click {Open}/GetReward/GetBtn\nclick {Boxes}/Box2\nwait 1.5");
        debris += DebrisShown(run);
        run.Do($"click {Open}/GetReward/GetBtn\nwait 15");
        Assert.False(run.Active(Open));
        // The gold box's time has run out since it was opened: its empty slot no longer counts it down.
        Assert.False(Host.Lookup(Boxes + "/Box1").GetComponent<Animator>().enabled);
        Assert.Equal(1, run.Views("box_mfzs"));

        run = new GameRun(dataDir: run.DataDir);
        Assert.DoesNotContain(run.Do("show " + Boxes), l => l.Contains("TimeText"));
        Assert.Empty(UserData.saveGetTreasureBox.getTreasureBox);
        Assert.Equal(debris, UserData.DebrisNum);
        Assert.True(UserData.HbNum > 0);
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void WeaponUnlocksByVideosDanOrAnotherWeapon()
    {
        var run = After(() => { UserData.saveTasks.LookVideoTimes = 2; UserData.CurDan = (int)Dan.Bronze1; DataPrefabs.SetBool("军刀UnLock", true); });
        var shown = new Dictionary<string, string>();
        foreach (var w in new[] { "GreatSword", "Dream", "CrazyShuriken", "Shuriken", "Bloodthirst" })
        {
            run.Do($"{(w == "GreatSword" ? $"click {Main}/SkinBtn" : "")}\ntoggle {Weapons}/{w} on");
            shown[w] = run.Text(Weapons + $"/{w}/Tips") + " " + (run.Active(Equip + "/WeaponCondition/UnLockCondition") ? run.Text(Equip + "/WeaponCondition/UnLockCondition/Condition1/Text") : "");
        }
        Assert.Equal("未解锁 观看视频  2/3", shown["GreatSword"]);
        Assert.Equal("未解锁 段位达到白银一  0/1", shown["Dream"]);
        Assert.Equal("未解锁 解锁三叉戟  0/1", shown["CrazyShuriken"]);
        Assert.Equal("当前武器 ", shown["Shuriken"]);
        Assert.Equal("当前武器 ", shown["Bloodthirst"]);
        Assert.Equal((5, true, false), (UserData.WeaponId, DataPrefabs.GetBool("手里剑UnLock"), DataPrefabs.GetBool("大宝剑UnLock")));
    }

    [Fact]
    public void OpeningThePanelUpgradesTheWeaponOneLevelUpToItsMax()
    {
        var run = After(() => { UserData.WeaponId = 1; DataPrefabs.SetBool("大宝剑UnLock", true); UserData.DebrisNum = 200; });
        var levels = new List<(string, string, int)>();
        for (int i = 0; i < 3; i++)
        {
            run.Do($"click {Main}/SkinBtn\nclick {Equip}/CloseBtn");
            levels.Add((run.Text(Weapons + "/GreatSword/LevelBg/Level"), run.Text(Main + "/SkinBtn/Level/Text"), UserData.DebrisNum));
        }
        Assert.Equal(new[] { ("Lv2", "2", 150), ("Lv3", "3", 50), ("Lv3", "3", 50) }, levels);
        Assert.Equal(0.03f, UiManager.This.effectNum);
    }

    [Fact]
    public void LuckyBagNeedsFiveMatchesAndRefusingAfterAFailedVideoKeepsTheFirstPrize()
    {
        var run = new GameRun();
        Assert.Equal("打开还需5场对战", run.Text(Main + "/LuckyBagUi/Tips"));
        Assert.Contains("not interactable", run.Do($"click {Main}/LuckyBagUi")[0]);
        UserData.LSPvpNum = 6;
        run = new GameRun(dataDir: run.DataDir);
        run.Do($"click {Main}/LuckyBagUi\nclick {Bag}/Bag2Btn\nwait 2");
        var prize = Prize(run, 2);
        Assert.False(run.Active(Bag + "/NotReceiveBtn"));
        Obdatec.ADPc.IsSimulated = false;
        run.Do($"click {Bag}/AllReceiveBtn");
        Obdatec.ADManager.Instance.VideoCallBack("gift_mfzs#false#0#pc#pc#video#");
        run.Do($"wait 3\nclick {Bag}/NotReceiveBtn");
        Assert.Equal((false, 1, "1/ 5"), (run.Active(Bag), UserData.LSPvpNum, run.Text(Main + "/LuckyBagUi/LuckyBagProgress/Text")));
        Assert.Equal(Debris(prize), UserData.DebrisNum);
    }

    [Fact]
    public void LuckyBagPrizeRollGivesEachPrize()
    {
        UnityEngine.Random.InitState(1);
        var rolls = Enumerable.Range(0, 400).Select(_ => UserData.GetLuckyBagAwardType(1 + _ % 3)).ToList();
        Assert.Equal(Enumerable.Range(1, 6).Select(i => (LuckyBagAwardType)i), rolls.Distinct().OrderBy(t => t));
        Assert.Equal(LuckyBagAwardType.none, UserData.GetLuckyBagAwardType(4));
    }

    [Fact]
    public void UnreadyBoxOffersAVideoAndNoThanksKeepsIt()
    {
        var run = After(() => SaveBoxes((TreasureBoxType.Copper, 60)));
        run.Do($"click {Boxes}/Box1\nwait 1");
        Assert.Equal((true, false, false), (run.Active(Open + "/mayReward/adBtn"), run.Active(Open + "/mayReward/noBtn"), run.Active(Open + "/GetReward")));
        run.Do($"wait 2\nclick {Open}/mayReward/noBtn");
        Assert.False(run.Active(Open));
        Assert.True(run.Active(Boxes + "/Box1/TimeText"));
        Assert.NotEqual("点击打开", run.Text(Boxes + "/Box1/TimeText"));
        Assert.Single(UserData.saveGetTreasureBox.getTreasureBox);
    }

    [Fact]
    public void LuckyBagShownWithACallbackContinuesOnceClosed()
    {
        var run = new GameRun();
        int continued = 0;
        Host.Lookup(Bag).GetComponent<LuckyBag>().Show(() => continued++);
        run.Do($"click {Bag}/Bag3Btn\nwait 5\nclick {Bag}/NotReceiveBtn");
        Assert.Equal((false, 1, 1), (run.Active(Bag), continued, run.Views("game_in")));
    }

    [Fact]
    public void CommaCulturePaysTheBoxAndBagAndShowsTheWeaponEffectInCents()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var run = After(() => { SaveBoxes((TreasureBoxType.Gold, 180 * 60)); UserData.WeaponId = 1; DataPrefabs.SetBool("大宝剑UnLock", true); UserData.LSPvpNum = 5; UserData.CurDan = 2; });
            run.Do($"click {Main}/SkinBtn\nclick {Equip}/CloseBtn");
            Assert.Equal("每局对战红包奖励增加0,01元", run.Text(Equip + "/WeaponCondition/UpLevelCondition/EffectTips/Text"));
            run.Do($"click {Boxes}/Box1\nwait 1.5\nclick {Open}/GetReward/GetBtn");
            var box = UserData.HbNum;
            run.Do($"click {Main}/LuckyBagUi\nclick {Bag}/Bag1Btn\nwait 2\nclick {Bag}/AllReceiveBtn\nwait 2");
            Assert.Contains(LuckyBagAwardType.Hb, new[] { 1, 2, 3 }.Select(i => Prize(run, i)));
            Assert.Equal((true, true), (box is > 0 and < 1, UserData.HbNum - box is > 0 and < 1));
            var bag = UserData.HbNum;
            run.Do($"click {Main}/RankRewardBtn\nclick {Main}/DanRewrdPanel/ReceiveBtn");   // the Dan reward's 0.3 yuan
            Assert.InRange(UserData.HbNum - bag, 0.2f, 0.3f);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    /// <summary>Saves boxes got the given seconds ago, as a match's end saves them.</summary>
    static void SaveBoxes(params (TreasureBoxType type, int ago)[] boxes)
    {
        var saved = new SaveGetTreasureBox();
        foreach (var (type, ago) in boxes)
            saved.getTreasureBox.Add(new GetTreasureBox { TreasureBoxType = (int)type, GetBoxTime = DateTime.Now.AddSeconds(-ago).ToString() });
        DataPrefabs.SetString("saveGetTreasureBox", JsonConvert.SerializeObject(saved));
    }

    static bool On(string path) => Host.Lookup(path).GetComponent<Toggle>().isOn;

    /// <summary>The prize a bag shows: its active RewardBg/Reward child, numbered as LuckyBagAwardType.</summary>
    static LuckyBagAwardType Prize(GameRun run, int bag) => (LuckyBagAwardType)Enumerable.Range(1, 6).Single(i => run.Active($"{Bag}/Bag{bag}Btn/RewardBg/Reward/{i}"));

    static int Debris(LuckyBagAwardType t) => t == LuckyBagAwardType.SkinDebris_25 ? 25 : t == LuckyBagAwardType.SkinDebris_50 ? 50 : t == LuckyBagAwardType.SkinDebris_100 ? 100 : 0;

    /// <summary>The debris an opened box shows: its reward entries other than a red packet or one prop.</summary>
    static int DebrisShown(GameRun run) => Enumerable.Range(0, 4).Where(i => run.Active($"{Rewards}/Item{i}")).Select(i => run.Text($"{Rewards}/Item{i}/Text"))
        .Where(t => !t.EndsWith("元") && t != "+1").Sum(t => int.Parse(t.Substring(1)));
}
