using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The PVP match, from PvpStartBtn through the play to the end panel and back to main.</summary>
public class MatchTests
{
    const string Ui = "UiManager/gameInfoUi";

    /// <summary>Starts a match as a player would; a new player's guide steps are clicked through.</summary>
    static GameRun StartMatch(int seed = 1, Action setUp = null)
    {
        var run = setUp == null ? new GameRun(seed: seed) : GameRun.After(setUp, seed);
        run.Do("click UiManager/mainUi/PvpStartBtn\nwait 8");
        foreach (var step in new[] { 2, 3, 4 })
            if (run.Active(Ui + "/guideStep" + step)) run.Do("click " + Ui + "/guideStep" + step + "/NextBtn");
        return run;
    }

    /// <summary>Taps when the swaying knife passes x (the centre line by default), and lets the throw fly.</summary>
    static void ThrowAt(GameRun run, float x = 0)
    {
        var knife = UnityEngine.Object.FindObjectOfType<KnifeScript>();
        while (Math.Abs(knife.transform.position.x - x) > 0.2f) Host.Frame();
        run.Do("tap\nwait 0.6");
    }

    static void NotFirstGame()
    {
        PlayerPrefs.SetInt("NoFirstGame", 1);
        PlayerPrefs.SetInt("Guide", 99);
    }

    [Fact]
    public void AWonMatchScoresItsCutsAndPaysItsRewards()
    {
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a comma culture reads the configured rewards (0.3_0.5) the same
        try
        {
            var run = StartMatch(seed: 10);
            Assert.Equal(GameState.Playing, GameContral.This.gameState);
            var gm = UiManager.This.gameInfoUi.gm;
            var group = gm.activeFruitCont;
            Assert.Equal("Fruits1(Clone)", group.name);   // with this seed: the column of three on the centre line
            Assert.DoesNotContain(run.Do("show " + Ui), l => l.Contains("/PvpRe"));   // the end panel's buttons wait for the end
            ThrowAt(run);
            Assert.Equal("6", run.Text(Ui + "/MyScore"));   // three fruits in a row: 1 + 2 + 3
            Assert.Equal("0", run.Text(Ui + "/PlayerScore"));
            Assert.True(UnityEngine.Object.FindObjectOfType<KnifeScript>().cantPlay);   // until the next group
            run.Do("wait 2");
            Assert.False(UnityEngine.Object.FindObjectOfType<KnifeScript>().cantPlay);
            Assert.True(group == null);
            Assert.Equal("Fruits0(Clone)", gm.activeFruitCont.name);   // the next group may be the first stored one
            run.Do("wait 35");
            Assert.True(run.Active(Ui + "/PVPOver/WinReward"));
            var exp = int.Parse(run.Text(Ui + "/PVPOver/WinReward/CurReward/Exp/Text").TrimStart('+'));
            run.Do("click " + Ui + "/PVPOver/PvpReturnBtn\nwait 1");
            Assert.True(run.Active("UiManager/mainUi"));
            Assert.Equal(exp, UserData.CurDanExp);
            Assert.InRange(UserData.HbNum, 0.3f, 0.5f);
            Assert.Equal(UserData.HbNum.ToString(), run.Text("UiManager/HbNum"));
            Assert.Single(UserData.savePvpHistoty.PvpHistotys);
            Assert.Single(UserData.saveGetTreasureBox.getTreasureBox);
            Assert.Equal("1/ 5", run.Text("UiManager/mainUi/LuckyBagUi/LuckyBagProgress/Text"));
            Assert.Empty(run.Errors);
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }

    [Fact]
    public void CuttingThrowsInARowShowARisingComboAndAMissEndsIt()
    {
        var run = StartMatch(seed: 2);   // with this seed: a column of two at x -1 and one fruit at x 1, then the same again
        var gm = UiManager.This.gameInfoUi.gm;
        ThrowAt(run, -1);
        Assert.Equal(1, gm.ljTimes);
        Assert.False(run.Active(Ui + "/LjBox"));
        ThrowAt(run, 1);
        Assert.Equal("2", run.Text(Ui + "/LjBox/LjText"));
        run.Do("wait 2");
        Assert.False(run.Active(Ui + "/LjBox"));
        ThrowAt(run, -1);
        Assert.Equal("3", run.Text(Ui + "/LjBox/LjText"));
        Assert.True(run.Active(Ui + "/LjBox"));
        ThrowAt(run, 0);
        Assert.Equal(0, gm.ljTimes);
    }

    [Fact]
    public void ALostMatchShowsTheFailPanelAndDemotes()
    {
        var run = StartMatch(setUp: () => { NotFirstGame(); UserData.CurDan = 1; UserData.CurDanExp = 0; });
        run.Do("wait 35");   // the player throws nothing: the opponent's score wins
        Assert.True(run.Active(Ui + "/PVPOver/FailReward"));
        Assert.False(run.Active(Ui + "/PVPOver/WinReward"));
        Assert.Equal(0, UserData.CurDan);
        Assert.Equal(50, UserData.CurDanExp);
        Assert.True(int.Parse(run.Text(Ui + "/PlayerScore")) > 0);
        run.Do("click " + Ui + "/PVPOver/PvpReceiveExtraBtn\nwait 1");   // the extra reward by video, then main
        Assert.True(run.Active("UiManager/mainUi"));
        Assert.Single(UserData.savePvpHistoty.PvpHistotys);
        Assert.Empty(run.Errors);
    }

    [Fact]
    public void EnoughExpPromotesToTheNextDan()
    {
        var run = StartMatch(setUp: () => UserData.CurDanExp = ResourcesLoad.excelData.BePromotedDatas[0].NeedExp - 1);
        run.Do("wait 35");
        Assert.Equal(1, UserData.CurDan);
        Assert.Equal(0, UserData.CurDanExp);
    }

    [Fact]
    public void EachPropButtonDoesWhatItsCodeSays()
    {
        var run = StartMatch(setUp: () =>
        {
            NotFirstGame();
            UserData.NinjutsuId = "0_1_2";
            UserData.SpeedNums = UserData.ShurikenNums = UserData.SmokeNums = 1;
        });
        Assert.Empty(run.Do("click " + Ui + "/speedBtn"));
        Assert.Equal(0, UserData.SpeedNums);
        Assert.True(run.Active(Ui + "/MySelf/Speed"));
        run.Do("click " + Ui + "/shurikenBtn\nwait 1.2");
        Assert.Equal(0, UserData.ShurikenNums);
        Assert.True(run.Active(Ui + "/shurikenParent/shuriken1"));
        Assert.True(run.Active(Ui + "/shurikenParent/shuriken2"));
        var star = Host.Lookup(Ui + "/shurikenParent/shuriken1").transform;
        run.Do("tap\nwait 0.2");
        Assert.True(star.position.y > -2);   // the shurikens fly with the next throw, then are put away
        run.Do("wait 0.5");
        Assert.False(run.Active(Ui + "/shurikenParent/shuriken1"));
        Assert.False(run.Active(Ui + "/shurikenParent/shuriken2"));
        run.Do("click " + Ui + "/SmokeBtn");
        Assert.Equal(0, UserData.SmokeNums);
        run.Do("wait 10");
        Assert.False(run.Active(Ui + "/MySelf/Speed"));   // the speed-up lasts 10 s
        Assert.False(Host.Lookup(Ui + "/speedBtn").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void TheOpponentScoresByItsRank()
    {
        // In a new player's first match the opponent scores nothing (see the won match: PlayerScore 0).
        var run = StartMatch(setUp: NotFirstGame);
        UiManager.This.gameInfoUi.gm.PvpRank = 2;   // the opponent is to win: it passes the player's score
        UserData.gameInfo.PlayerInfos[0].Rank = 1;
        run.Do("click " + Ui + "/ReturnBtn\nwait 3\nclick UiManager/ExitPanelUi/Return");   // a pause holds the opponent, then it plays on
        var held = UserData.gameInfo.PlayerInfos[0].score;
        ThrowAt(run);
        run.Do("wait 4");
        Assert.True(UserData.gameInfo.PlayerInfos[0].score > Math.Max(held, UserData.gameInfo.GameScore));
        Assert.Equal(UserData.gameInfo.PlayerInfos[0].score.ToString(), run.Text(Ui + "/PlayerScore"));
    }

    [Fact]
    public void AClearedGroupCanBringTheBonusWave()
    {
        var run = StartMatch(seed: 3);   // with this seed: the column of three first
        UiManager.This.effectType = WeaponEffectType.AddMoreFruit;   // a weapon effect that raises the bonus rate to 100%
        UiManager.This.effectNum = 90;
        ThrowAt(run);
        run.Do("wait 2");
        var wave = UiManager.This.gameInfoUi.gm.activeFruitCont.GetComponent<NewFruit>();
        Assert.NotNull(wave);
        var pieces = wave.InsPos1.GetComponentsInChildren<FruitBlastScript>().Concat(wave.InsPos2.GetComponentsInChildren<FruitBlastScript>()).ToList();
        Assert.NotEmpty(pieces);
        var at = pieces[0].transform.position;
        run.Do("wait 0.2");
        Assert.NotEqual(at, pieces[0].transform.position);   // the pieces fly across
    }

    [Fact]
    public void TheInMatchExitPanelReturnsToMain()
    {
        var run = StartMatch();
        Assert.Equal("Fruits0(Clone)", UiManager.This.gameInfoUi.gm.activeFruitCont.name);   // with this seed the match opens on the first stored group
        run.Do("click " + Ui + "/ReturnBtn");
        Assert.True(run.Active("UiManager/ExitPanelUi/PvpExit"));
        Assert.Equal(GameState.Stoping, GameContral.This.gameState);
        run.Do("click UiManager/ExitPanelUi/Exit\nwait 1");
        Assert.True(run.Active("UiManager/mainUi"));
        Assert.False(run.Active(Ui));
    }
}
