/*
 * Holds the spreadsheet tables in a ScriptableObject asset: Unity serializes each public list into
 * the asset, and the game reads them at runtime. UserData.GetPvpHbReward, for one, walks
 * PvpRewardHbNumDatas through ResourcesLoad.excelData. Each row class is a Serializable set of
 * public fields, one per sheet column, and several cells are strings that readers split or parse.
 */
using System.Collections.Generic;
using UnityEngine;

public class ExcelData : ScriptableObject
{
    public TXData[] txDatas;
        
    //晋升赛数据
    public List<BePromotedData> BePromotedDatas;
    //积分赛数据
    public List<PvpRewardData> PvpRewardDatas;
    //积分赛额外数据
    public List<PvpRewardData> PvpExtraRewardDatas;

    public List<PvpRewardHbNumData> PvpRewardHbNumDatas;
    
    //提现任务
    public List<TxTaskData> TxTaskDatas;
    
    
    //段位奖励
    public List<DanRewardData> DanRewardDatas;
    
    //武器
    public List<WeaponsData> WeaponsDatas;
    
    //武器
    public List<WeaponsEffectsData> WeaponsEffectsDatas;
    //积分赛宝箱
    public List<PvpRewardBoxData> PvpRewardBoxDatas;

    //宝箱
    public List<TreasureBoxData> TreasureBoxDatas;
}

[System.Serializable]
public class TXData
{
    public int id;
    public float MoneyNum;
    public int Type;
    public bool isComplete;
}



[System.Serializable]
public class BePromotedData
{
    public int Id;
    public string Grade;
    public int NeedExp;
    public string WinExp;
    public string FailExp;
    public int WinRate;
    public string Name;
}

[System.Serializable]
public class PvpRewardData
{
    public int Id;
    public string Grade;
    public string RewrdTypes_1;
    public string RewrdRates_1;
    public string RewrdTypes_2;
    public string RewrdRates_2;
}

/// <summary>
/// LimitHbNum is the highest balance a row covers; each of the four reward columns holds one number
/// or an underscore-joined min_max range, and the index passed to GetPvpHbReward chooses the
/// column.
/// </summary>
[System.Serializable]
public class PvpRewardHbNumData
{
    public int Id;
    public int LimitHbNum;
    public string RewrdHbNum_1;
    public string RewrdExtraHbNum_1;
    public string RewrdHbNum_2;
    public string RewrdExtraHbNum_2;
}

[System.Serializable]
public class TxTaskData
{
    public int Id;
    public int TxHbNum;
    public string Task1;
    public string Task1Num;
    public string Task1Des;
    public string Task2;
    public string Task2Num;
    public string Task2Des;
}

[System.Serializable]
public class DanRewardData
{
    public int Id;
    public string Grade;
    public string RewardType;
    public string RewardNum;
}

[System.Serializable]
public class WeaponsEffectsData
{
    public int Id;
    public string WeaponsType;
    public int EffectMaxLevel;
    public string EffectType;
    public string EffectNum;
    public string EffectDes;
    public string EffectUpDebris;
}
[System.Serializable]
public class PvpRewardBoxData
{
    public int Id;
    public string Grade;
    public int Copper;
    public int Silver;
    public int Gold;
}
