using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
    [Fact]
    public void MainScreenOpensAndShowsTheTopBar()
    {
        var run = new GameRun();
        var shown = run.Do("show");
        Assert.Empty(run.Errors.Select(e => e.Substring(0, Math.Min(e.Length, 1500))));
        Assert.Contains(shown, l => l.StartsWith("UiManager/Name: "));
        Assert.Contains(shown, l => l.StartsWith("UiManager/DanText: "));
        Assert.Contains(shown, l => l.StartsWith("UiManager/HbNum: "));
    }

    [Fact]
    public void LoadingSceneRefusesTheSignatureAndQuits()
    {
        var run = new GameRun(scene: 0);
        Host.Run(5);
        Assert.True(Host.QuitRequested);
        Assert.Contains(run.Log, l => l.Contains("验证失败"));
    }
}
