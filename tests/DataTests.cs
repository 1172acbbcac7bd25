using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The config tables, loaded through ResourcesLoad as the game loads them, and walked by the game's own lookups.</summary>
public class DataTests
{
    [Fact]
    public void EveryTableLoadsAndEachLookupParses()
    {
        var run = new GameRun();
        var data = ResourcesLoad.excelData;
        Assert.True(ResourcesLoad.name.Length >= 90);
        Assert.Equal(18, data.BePromotedDatas.Count);
        for (int dan = 0; dan < 18; dan++)
        {
            Assert.False(string.IsNullOrEmpty(UserData.GetDanReward((Dan)dan)));
            Assert.True(data.BePromotedDatas[dan].NeedExp > 0);
            Assert.NotNull(data.PvpRewardDatas[dan]);
            Assert.NotNull(data.PvpExtraRewardDatas[dan]);
            Assert.NotNull(data.PvpRewardBoxDatas[dan]);
        }
        foreach (var balance in new[] { 0f, 5f, 12f, 19.5f, 1000f })
        {
            UserData.HbNum = balance;
            for (int column = 1; column <= 4; column++) Assert.True(UserData.GetPvpHbReward(column) > 0);
        }
        for (int weapon = 0; weapon < data.WeaponsDatas.Count; weapon++)
            for (int level = 1; level <= data.WeaponsEffectsDatas[weapon].EffectMaxLevel; level++)
            {
                UserData.WeaponId = weapon;
                DataPrefabs.SetInt(data.WeaponsDatas[weapon].WeaponsName + "level", level);
                UiManager.This.UpdateWeapon_Effect();
                Assert.Equal(weapon == 0, UiManager.This.effectType == WeaponEffectType.None);
            }
        Assert.Equal(3, data.TreasureBoxDatas.Count);
        Assert.Equal(Enumerable.Range(1, 17), data.DanRewardDatas.Select(d => d.Id));
        Assert.Empty(run.Errors);
    }
}
