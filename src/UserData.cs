/*
 * Keeps the player's profile on the device. Most values are static properties whose getters and
 * setters go straight to DataPrefabs, so every assignment is written to PlayerPrefs at once and
 * survives a restart. Plain static fields such as Tickets, isBindWx or gameInfo live only in
 * memory and reset at each launch. A few methods roll random prizes with UnityEngine.Random or
 * read reward tiers from ResourcesLoad.excelData. The containers saveGetTreasureBox and
 * savePvpHistoty start empty and are swapped for saved copies by the DataPrefabs loaders, and
 * AllTaskDatas is replaced whenever DataPrefabs saves tasks with a new list. Each stored key
 * string must stay unchanged, or players lose the value saved under it.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using static AllEnum;
using Random = UnityEngine.Random;

public class UserData
{
    public static TixianConfigActivity[] curWithdrawActivity;

    //玩家体力
    public static int Power
    { 
        // Reads 5 when nothing has been stored yet, the same number as MaxPower, so a new player
        // starts with full stamina.
        get => DataPrefabs.GetInt("Power", 5);
        set
        {
            DataPrefabs.SetInt("Power", value);
        }
    }

    //玩家红包余额
    public static float HbNum
    {
        get => DataPrefabs.GetFloat("HbNum", 0);
        set
        {
            // The value passes through Utils.SaveFloat_Two before it is stored, so what is read
            // back can differ from what was assigned; InCatHbNum applies the same helper on read
            // instead of on write.
            DataPrefabs.SetFloat("HbNum", Utils.SaveFloat_Two(value));
        }
    }

    //玩家元宝余额

    public static float Ingot
    {
        get => DataPrefabs.GetFloat("Ingot", 0);
        set
        {
            DataPrefabs.SetFloat("Ingot", value);
        }
    }

    public static float Ecpm
    {
        // Stored as a plain float with no rounding step, unlike HbNum.
        get => DataPrefabs.GetFloat("Ecpm", 0);
        set
        {
            DataPrefabs.SetFloat("Ecpm", value);
        }
    }

    //玩家当前段位

    public static int CurDan
    {
        get => DataPrefabs.GetInt("CurDan", 0);
        set
        {
            DataPrefabs.SetInt("CurDan", value);
        }
    }
    //玩家当前段位经验

    public static int CurDanExp
    {
        get => DataPrefabs.GetInt("CurDanExp", 0);
        set
        {
            DataPrefabs.SetInt("CurDanExp", value);
        }
    }

    /// <summary>
    /// In-memory lists that are empty at launch and are never written to PlayerPrefs here.
    /// </summary>
    public static List<FiledConfig> filedConfigs = new List<FiledConfig>();
    
   public static List<AwardTxConfig> TxConfigs = new List<AwardTxConfig>();
    
    //获取幸运宝箱奖励类型
            
    public static LuckyBagAwardType GetLuckyBagAwardType(int index)
    {
        
            // Starts as none, and none is what any index other than 1, 2 or 3 returns.
            LuckyBagAwardType awardType  = LuckyBagAwardType.none;
            // With int arguments Random.Range leaves out the upper bound, so percentage runs from
            // 0 to 99 and the Hb branch below takes 25 of those 100 values.
            var percentage = Random.Range(0, 100);
            // The three index branches test the same thresholds, so index only decides between
            // making a roll and returning none. The roll gives a red packet or shurikens 25% each,
            // a speed-up 25%, then 25, 50 or 100 debris 10%, 10% and 5%.
            if (index ==1)
            {
                if (percentage < 25)
                {
                    awardType = LuckyBagAwardType.Hb;
                }
                else if(percentage>=25 && percentage < 50)
                {
                    awardType = LuckyBagAwardType.shuriken;
                }
                else if(percentage>=50 && percentage < 75)
                {
                    awardType = LuckyBagAwardType.speedUp;
                }
                else if(percentage>=75 && percentage < 85)
                {
                    awardType = LuckyBagAwardType.SkinDebris_25;
                }
                else if(percentage>=85 && percentage < 95)
                {
                    awardType = LuckyBagAwardType.SkinDebris_50;
                }
                else 
                {
                    awardType = LuckyBagAwardType.SkinDebris_100;
                }
            }
            else if (index ==2)
            {
                if (percentage < 25)
                {
                    awardType = LuckyBagAwardType.Hb;
                }
                else if(percentage>=25 && percentage < 50)
                {
                    awardType = LuckyBagAwardType.shuriken;
                }
                else if(percentage>=50 && percentage < 75)
                {
                    awardType = LuckyBagAwardType.speedUp;
                }
                else if(percentage>=75 && percentage < 85)
                {
                    awardType = LuckyBagAwardType.SkinDebris_25;
                }
                else if(percentage>=85 && percentage < 95)
                {
                    awardType = LuckyBagAwardType.SkinDebris_50;
                }
                else 
                {
                    awardType = LuckyBagAwardType.SkinDebris_100;
                }
            }
            else if (index ==3)
            {
                if (percentage < 25)
                {
                    awardType = LuckyBagAwardType.Hb;
                }
                else if(percentage>=25 && percentage < 50)
                {
                    awardType = LuckyBagAwardType.shuriken;
                }
                else if(percentage>=50 && percentage < 75)
                {
                    awardType = LuckyBagAwardType.speedUp;
                }
                else if(percentage>=75 && percentage < 85)
                {
                    awardType = LuckyBagAwardType.SkinDebris_25;
                }
                else if(percentage>=85 && percentage < 95)
                {
                    awardType = LuckyBagAwardType.SkinDebris_50;
                }
                else 
                {
                    awardType = LuckyBagAwardType.SkinDebris_100;
                }
            }
            return awardType;
    }

    //猫罐

    //每分钟领取百分比
    public static float CatPercentum = 0.20f;
    //猫罐最大时间
    public static int CatLimitTime = 300;
    //猫罐收益倍数
    public static float CatYield = 1.1f;
    //猫罐金额
    public static float InCatHbNum
    {
        // Rounded through Utils.SaveFloat_Two on every read, while the setter stores the raw value
        // it is given.
        get=>Utils.SaveFloat_Two(DataPrefabs.GetFloat("InCatHbNum",0));
        set
        {
            DataPrefabs.SetFloat("InCatHbNum", value);
        }
    }
    //猫罐是否可以领取
    public static bool CatIsCanReceive
    {
        // Stored under the key CatIsReceive rather than the property name, and reads false until
        // it is first set.
        get=> DataPrefabs.GetBool("CatIsReceive",false);
        set
        {
            DataPrefabs.SetBool("CatIsReceive",value);
        }
    }
    //猫罐计时
    public static string CatReceiveTime
    {
        // Returns an empty string until a time has been stored.
        get=> DataPrefabs.GetString("CatReceiveTime","");
        set
        {
            DataPrefabs.SetString("CatReceiveTime",value);
        }
    }
    
    
    
    //获取积分红包金额---值用下划线连接
    public static float GetPvpHbReward(int index)
    {
        // Stays 0 only until one of the branches below assigns a parsed amount.
        float number = 0;
        string hbNumData = "";
        // Walks the tiers in list order and takes the first one whose LimitHbNum is at or above
        // the current balance, so the sheet rows must be ascending by LimitHbNum for the closest
        // tier to win; with limits 10 and 50 and a balance of 12, the second row is used.
        for (int i=0;i<ResourcesLoad.excelData.PvpRewardHbNumDatas.Count;i++)
        {
                // HbNum is read from PlayerPrefs again on every pass of the loop.
                if (HbNum <= ResourcesLoad.excelData.PvpRewardHbNumDatas[i].LimitHbNum)
                {
                    // index picks the column: 1 is RewrdHbNum_1, 2 is RewrdExtraHbNum_1, 3 is
                    // RewrdHbNum_2 and 4 is RewrdExtraHbNum_2; any other value logs an error and
                    // falls back to RewrdHbNum_1.
                    if (index ==1)
                    {
                        hbNumData = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdHbNum_1;
                        break;
                    }
                    else if(index ==2)
                    {
                        hbNumData = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdExtraHbNum_1;
                        break;
                    }
                    else if(index ==3)
                    {
                        hbNumData = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdHbNum_2;
                        break;
                    }
                    else if(index ==4)
                    {
                        hbNumData = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdExtraHbNum_2;
                        break;
                    }
                    else
                    {
                        Debug_ger.LogError("传错值了？？？？");
                        hbNumData = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdHbNum_1;
                        break;
                    }
                }
        }
        
        
        Debug_ger.LogError("hbNumData："+ hbNumData);
        // A cell holds either one number or a min_max pair joined by an underscore.
        if (hbNumData.Contains("_"))
        {
            string[] NumData = hbNumData.Split('_');
            // The float overload of Random.Range includes both ends, so a cell of 0.3_0.5 yields
            // any value from 0.3 to 0.5; parts after the second one are ignored.
            number = Random.Range(float.Parse(NumData[0], CultureInfo.InvariantCulture),float.Parse(NumData[1], CultureInfo.InvariantCulture));
        }
        else
        {
            // A single number is paid out as a fixed amount.
            number =  float.Parse(hbNumData, CultureInfo.InvariantCulture);
        }
        return number;
    }
    
    //当前选中的武器id
    public static int WeaponId
    {
        // Reads 0 until the player picks another weapon.
        get=>DataPrefabs.GetInt("WeaponId",0);
        set
        {
            DataPrefabs.SetInt("WeaponId", value);
        }
    }
    //玩家拥有的 武器碎片
    public static int DebrisNum
    {
        get => DataPrefabs.GetInt("DebrisNum", 0);

        set
        {
            DataPrefabs.SetInt("DebrisNum", value);
        }
    }
    
    //玩家玩家拥有忍者武器id
    public static string NinjutsuId
    {
        // Owned weapon ids joined by underscores under the key NinjutsuIds; a new player owns ids
        // 0 and 1 by default.
        get => DataPrefabs.GetString("NinjutsuIds", "0_1");

        set
        {
            DataPrefabs.SetString("NinjutsuIds", value);
        }
    }



    //玩家道具次数:用于识别是不是复活的宝箱
    public static int ShurikenNums
    {
        get => DataPrefabs.GetInt("ShurikenNums", 0);

        set
        {
            DataPrefabs.SetInt("ShurikenNums", value);
        }
    }

    //玩家道具次数:用于识别是不是复活的宝箱
    public static int SpeedNums
    {
        get => DataPrefabs.GetInt("SpeedNums", 0);

        set
        {
            DataPrefabs.SetInt("SpeedNums", value);
        }
    }

    //玩家道具次数:用于识别是不是复活的宝箱
    public static int SmokeNums
    {
        get => DataPrefabs.GetInt("SmokeNums", 0);

        set
        {
            DataPrefabs.SetInt("SmokeNums", value);
        }
    }
    /// <summary>
    /// 玩家连胜
    /// </summary>
    public static int LSPvpNum
    {
        // Stored under the key LSLevelNum rather than the property name.
        get => DataPrefabs.GetInt("LSLevelNum", 0);

        set
        {
            DataPrefabs.SetInt("LSLevelNum", value);
        }
    }

    public static int LSMaxPvpNum = 5;


    /// <summary>
    /// 玩家任务
    /// </summary>
    public static SaveTasks saveTasks = new SaveTasks();

    /// <summary>
    /// 获取的宝箱
    /// </summary>
    public static SaveGetTreasureBox saveGetTreasureBox  = new SaveGetTreasureBox();

    /// <summary>
    /// 宝箱上限
    /// </summary>
    public static int TreasureBoxMaxNum = 3;
    
    
    
    /// <summary>
    /// PvP历史记录
    /// </summary>
    public static SavePvpHistoty savePvpHistoty = new SavePvpHistoty();


    /// <summary>
    /// Used by UserInfo.nickName as the fallback when no nickname has been stored.
    /// </summary>
    public static string DefaultName= "水果大师";


    //玩家openid
    public static string openid
    {
        // Empty until a login stores an id.
        get => DataPrefabs.GetString("UserInfo.openid", "");
        set
        {
            DataPrefabs.SetString("UserInfo.openid", value);
        }
    }
    //玩家关卡
    public static int LevelNum
    {
        get => DataPrefabs.GetInt("LevelNum", 0);
        set
        {
            DataPrefabs.SetInt("LevelNum", value);
        }
    }
    //玩家测试数据是否是首次进入
    public static int IsNewLocalUser
    {
        get => DataPrefabs.GetInt("IsNewLocalUser", 0);
        set
        {
            DataPrefabs.SetInt("IsNewLocalUser", value);
        }
    }


    //玩家退出游戏时间
    public static string LastLoginTime
    {
        // The fallback is built from NetTime on every read, so until a value is saved each read
        // returns the current time rather than a fixed one; the same holds for CurLoginTime below.
        get => DataPrefabs.GetString("LastLoginTime", NetTime.This.GetTimeNow().ToString());
        set
        {
            DataPrefabs.SetString("LastLoginTime", value);
        }
    }
    //玩家进入游戏时间
    public static string CurLoginTime
    {
        get => DataPrefabs.GetString("CurLoginTime", NetTime.This.GetTimeNow().ToString());
        set
        {
            DataPrefabs.SetString("CurLoginTime", value);
        }
    }
    public static int SingAward = 1;


    /// <summary>
    /// True while UserInfo.isNew reads "1", which is also its default, so a device that never
    /// stored the flag counts as new.
    /// </summary>
    public static bool isNewNetUser
    {
        get
        {
            return userInfo.isNew == "1";
        }
    }




    //玩家是否已经绑定微信 
    public static int isBindWx;
    public static int PlayerNums = 3;

    /// <summary>
    /// 玩家事件 
    /// </summary>
    public static AllTaskData AllTaskDatas = new AllTaskData();
    /// <summary>
    /// 玩家红利券
    /// </summary>
    public static int Tickets= 0;
    /// <summary>
    /// 之前领取过多少次的奖励
    /// </summary>
    public static int receiveFirst = 0;
    /// <summary>
    /// 用户数据
    /// </summary>
    public static UserInfo userInfo = new UserInfo();

    /// <summary>
    /// Per-match state held in memory; a fresh GameInfo carries the defaults declared in that
    /// class.
    /// </summary>
    public static GameInfo gameInfo = new GameInfo();

    /// <summary>
    /// 玩家新手引导
    /// </summary>
    public static int guideStep
    {
        // 0 until the guide advances; it persists like the other properties.
        get => DataPrefabs.GetInt("guideStep", 0);
        set => DataPrefabs.SetInt("guideStep", value);
    }

    /// <summary>
    /// Groups the Dan tiers three at a time onto six icon names, Bronze to King; any value not
    /// listed falls back to the first icon.
    /// </summary>
    public static string GetDanRewardIcon(Dan dan)
    {
        switch (dan)
        {
                case Dan.Bronze3:
                    return "LevelIcon1";
                case Dan.Bronze2:
                    return "LevelIcon1";
                case Dan.Bronze1:
                    return "LevelIcon1";
                case Dan.Silver3:
                    return "LevelIcon2";
                case Dan.Silver2:
                    return "LevelIcon2";
                case Dan.Silver1:
                    return "LevelIcon2";
                case Dan.Gold3:
                    return "LevelIcon3";
                case Dan.Gold2:
                    return "LevelIcon3";
                case Dan.Gold1:
                    return "LevelIcon3";
                case Dan.Perkin3:
                    return "LevelIcon4";
                case Dan.Perkin2:
                    return "LevelIcon4";
                case Dan.Perkin1:
                    return "LevelIcon4";
                case Dan.Diamond3:
                    return "LevelIcon5";
                case Dan.Diamond2:
                    return "LevelIcon5";
                case Dan.Diamond1:
                    return "LevelIcon5";
                case Dan.King3:
                    return "LevelIcon6";
                case Dan.King2:
                    return "LevelIcon6";
                case Dan.King1:
                    return "LevelIcon6";
                
        }
        return "LevelIcon1";
        
    }

    /// <summary>
    /// Gives each Dan its own string code; a value not listed falls back to the King1 code.
    /// </summary>
    public static string GetDanReward(Dan dan)
    {
        switch (dan)
        {
                case Dan.Bronze3:
                    return "0C";
                case Dan.Bronze2:
                    return "0B";
                case Dan.Bronze1:
                    return "0A";
                case Dan.Silver3:
                    return "1F";
                case Dan.Silver2:
                    return "1E";
                case Dan.Silver1:
                    return "1D";
                case Dan.Gold3:
                    return "2I";
                case Dan.Gold2:
                    return "2H";
                case Dan.Gold1:
                    return "2G";
                case Dan.Perkin3:
                    return "3L";
                case Dan.Perkin2:
                    return "3K";
                case Dan.Perkin1:
                    return "3J";
                case Dan.Diamond3:
                    return "4O";
                case Dan.Diamond2:
                    return "4N";
                case Dan.Diamond1:
                    return "4M";
                case Dan.King3:
                    return "5R";
                case Dan.King2:
                    return "5Q";
                case Dan.King1:
                    return "5P";
        }
        return "5P";
        
    }
    /// <summary>
    /// Every three tiers share one letter, and any value not listed gets the King letter.
    /// </summary>
    public static string GetDanRewardTitle(Dan dan)
    {
        switch (dan)
        {
                case Dan.Bronze3:
                    return "S";
                case Dan.Bronze2:
                    return "S";
                case Dan.Bronze1:
                    return "S";
                case Dan.Silver3:
                    return "T";
                case Dan.Silver2:
                    return "T";
                case Dan.Silver1:
                    return "T";
                case Dan.Gold3:
                    return "U";
                case Dan.Gold2:
                    return "U";
                case Dan.Gold1:
                    return "U";
                case Dan.Perkin3:
                    return "V";
                case Dan.Perkin2:
                    return "V";
                case Dan.Perkin1:
                    return "V";
                case Dan.Diamond3:
                    return "W";
                case Dan.Diamond2:
                    return "W";
                case Dan.Diamond1:
                    return "W";
                case Dan.King3:
                    return "X";
                case Dan.King2:
                    return "X";
                case Dan.King1:
                    return "X";
        }
        return "X";
        
    }

    public static int PowerTime = 90;

    public static int MaxPower = 5;



    /// <summary>
    /// Rolls 1 to 100 inclusive because the int upper bound is left out. When times is 1 the shares
    /// for ids 1 to 5 are 15, 15, 10, 35 and 25 percent; for any other times they are 10, 10, 60,
    /// 10 and 20. A roll of 35 gives id 3 either way, while a roll of 85 gives 5 when times is 1
    /// and 4 otherwise.
    /// </summary>
    public static int LuckyBagRewardId(int times)
    {
        var percentage = Random.Range(1, 101);
        int id = 1;
        if (times ==1)
        {
            if (percentage <= 15)
            {
                id = 1;
            }
            else if (percentage > 15  && percentage <= 30)
            {
                id = 2;
            }
            else if (percentage > 30 && percentage <= 40)
            {
                id = 3;
            }
            else if (percentage > 40 && percentage <= 75)
            {
                id = 4;
            }
            else
            {
                id = 5;
            }
        }
        else
        {
            if ( percentage <= 10)
            {
                id = 1;
            }
            else if ( percentage > 10 && percentage <= 20)
            {
                id = 2;
            }
            else if (percentage > 20 && percentage <= 80)
            {
                id = 3;
            }
            else if (percentage > 80 && percentage <= 90)
            {
                id = 4;
            }
            else
            {
                id = 5;
            }
        }
        return id;
        
    }

    public static float Money10Progress
    {
        // Reads 0 until something stores progress.
        get => DataPrefabs.GetFloat("Money10Progress", 0);
        set
        {
            DataPrefabs.SetFloat("Money10Progress", value);
        }
    }


    /// <summary>
    /// Maps Money10Progress to a debris amount by tier, with MoreDebris choosing the larger table;
    /// a progress of 45 yields 2 with MoreDebris and 1 without, and anything above 99 yields 0 in
    /// both.
    /// </summary>
    public static float DebrisProgress(bool MoreDebris = false)
    {
        
        //是否多给碎片
        float DebrisPro = 0;
        if (MoreDebris)
        {
            // Money10Progress is read from PlayerPrefs at each comparison; because the value is a
            // float, 10.5 falls into the second tier.
            if (Money10Progress <= 10)
            {
                DebrisPro = 5;
            }
            else if (Money10Progress > 10 && Money10Progress <= 30)
            {
                DebrisPro = 2.5f;
            }
            else if (Money10Progress > 30 && Money10Progress <= 60)
            {
                DebrisPro = 2;
            }
            else if (Money10Progress > 60 && Money10Progress <= 80)
            {
                DebrisPro = 1.5f;
            }
            else if (Money10Progress > 80 && Money10Progress <= 99)
            {
                DebrisPro = 1;
            }
            else
            {
                DebrisPro = 0;
            }
        }
        else
        {
            if (Money10Progress <= 10)
            {
                DebrisPro = 2.5f;
            }
            else if (Money10Progress > 10 && Money10Progress <= 30)
            {
                DebrisPro = 1.5f;
            }
            else if (Money10Progress > 30 && Money10Progress <= 60)
            {
                DebrisPro = 1;
            }
            else if (Money10Progress > 60 && Money10Progress <= 80)
            {
                DebrisPro = 1;
            }
            else if (Money10Progress > 80 && Money10Progress <= 99)
            {
                DebrisPro = 0;
            }
            else
            {
                DebrisPro = 0;
            }
        }

        return DebrisPro;
        
  
    }
    
}


/// <summary>
/// Instance properties backed by fixed PlayerPrefs keys, so every SaveTasks instance reads and
/// writes the same stored counts.
/// </summary>
public class SaveTasks
{
    /// <summary>
    /// 今日观看广告次数
    /// </summary>
    public int LookVideoTimes
    {
        get => DataPrefabs.GetInt("LookVideoTimes", 0);

        set
        {
            DataPrefabs.SetInt("LookVideoTimes", value);
        }
    }
    /// <summary>
    /// 今日连续进入游戏次数
    /// </summary>
    public int LxSignTimes
    {
        get => DataPrefabs.GetInt("LxSignTimes", 0);

        set
        {
            DataPrefabs.SetInt("LxSignTimes", value);
        }
    }
}





/// <summary>
/// DataPrefabs.LoadSaveGetTreasureBoxs replaces UserData.saveGetTreasureBox with a copy parsed from
/// the saveGetTreasureBox key.
/// </summary>
[System.Serializable]
public class SaveGetTreasureBox
{
    public List<GetTreasureBox> getTreasureBox = new List<GetTreasureBox>();
}

[System.Serializable]
public class GetTreasureBox
{
    /// <summary>
    /// 宝箱类型
    /// </summary>
    public int TreasureBoxType;

    /// <summary>
    /// 领取时间
    /// </summary>
    public string GetBoxTime;
}


/// <summary>
/// Loaded by DataPrefabs.LoadsavePvpHistoty from the savePvpHistoty key; Newtonsoft matches JSON
/// keys to field names, so renaming a field drops that value from existing saves.
/// </summary>
[System.Serializable]
public class SavePvpHistoty
{
    /// <summary>
    /// 获胜场数
    /// </summary>
    public int WinTimes;
    /// <summary>
    /// 比赛历史列表
    /// </summary>
    public List<PvpHistoty> PvpHistotys = new List<PvpHistoty>();
}






[System.Serializable]
public class PvpHistoty
{
    /// <summary>
    /// 比赛段位
    /// </summary>
    public int MySelfDan;
    /// <summary>
    /// 头像
    /// </summary>
    public int PlayerheadId;
    /// <summary>
    /// 排名
    /// </summary>
    public int PlayerRank;
    /// <summary>
    /// 玩家名字
    /// </summary>
    public string Playername;
    /// <summary>
    /// 玩家段位
    /// </summary>
    public int PlayerDan;
}

/// <summary>
/// Each property reads and writes PlayerPrefs directly under a UserInfo.-prefixed key, so every
/// instance shares the same values.
/// </summary>
[System.Serializable]
public class UserInfo
{
    public string apiToken
    {
        get => DataPrefabs.GetString("UserInfo.apiToken", "");
        set
        {
            DataPrefabs.SetString("UserInfo.apiToken", value);
        }
    }
    public string isNew
    {
        // Defaults to "1" and is stored under UserInfo.isNewUser; UserData.isNewNetUser compares
        // against that exact string.
        get => DataPrefabs.GetString("UserInfo.isNewUser", "1");
        set
        {
            DataPrefabs.SetString("UserInfo.isNewUser", value);
        }
    }

    public string userid
    {
        get => DataPrefabs.GetString("UserInfo.userid", "");
        set
        {
            DataPrefabs.SetString("UserInfo.userid", value);
        }
    }
    public string nickName
    {
        get => DataPrefabs.GetString("UserInfo.nickName", UserData.DefaultName);
        set
        {
            DataPrefabs.SetString("UserInfo.nickName", value);
        }
    }
    public string head
    {
        get => DataPrefabs.GetString("UserInfo.head", "");
        set
        {
            DataPrefabs.SetString("UserInfo.head", value);
        }
    }

}

/// <summary>
/// Per-match state kept in memory only; its defaults, such as a 30 second PvpTime and 8 knives,
/// apply each time a new GameInfo is created.
/// </summary>
public  class GameInfo
{
    
    /// <summary>
    /// 关卡时间
    /// </summary>
    public float LevelTime;
    /// <summary>
    /// 游戏分数
    /// </summary>
    public int GameScore ;
    /// <summary>
    /// pvp时间
    /// </summary>
    public float PvpTime = 30;
    public FiledConfig curFiledConfig = new FiledConfig();
    /// <summary>
    /// 玩家飞刀数
    /// </summary>
    public int KnifeNums=8;
    
    /// <summary>
    /// 玩家加速道具
    /// </summary>
    public int AiSpeedProps;
    /// <summary>
    /// 玩家是否在加速
    /// </summary>
    public bool IsSpeed;

    public List<PlayerInfo> PlayerInfos = new List<PlayerInfo>();
    public GameAward curGameAward = new GameAward();

    public float FruitDesInsTime = 1;
    public float speed = 3;
}

[System.Serializable]
public class PlayerInfo
{
    public int id;
    public string name;
    public Sprite icon;
    public int Rank;
    public int Dan;
    public int score;
}

/// <summary>
/// Every value is a string, so numeric ones such as ticket or matchTime have to be parsed by
/// whoever reads them.
/// </summary>
[System.Serializable]
public class FiledConfig
{
    /// <summary>
    /// 开幕费
    /// </summary>
    public string ticket;
    /// <summary>
    /// 比赛名称
    /// </summary>
    public string matchName;
    /// <summary>
    /// 比赛局数
    /// </summary>
    public string matchNum;
    /// <summary>
    /// 比赛编号
    /// </summary>
    public string matchId;
    /// <summary>
    /// 比赛时间
    /// </summary>
    public string matchTime;
    /// <summary>
    /// 冠军奖励
    /// </summary>
    public string firstPrize;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<AwardList> awardList = new List<AwardList>();
    
}

[System.Serializable]
public class AwardTxConfig
{
    /// <summary>
    /// 奖品id
    /// </summary>
    public string awardid;
    /// <summary>
    /// 名称
    /// </summary>
    public string awardDesc;
    /// <summary>
    /// 数量
    /// </summary>
    public string awardNum;
   
}

[System.Serializable]
public class GameAward
{
    public string awardId;
    public string transId;
    /// <summary>
    /// 名称
    /// </summary>
    public string awardDesc;
    /// <summary>
    /// 数量
    /// </summary>
    public string awardnum;
    /// <summary>
    /// 获得排名
    /// </summary>
    public string rank;
    /// <summary>
    ///是否可以领取
    /// </summary>
    public string canReceive;
    public List<AwardList> awardList = new List<AwardList>();
}
[System.Serializable]
public class AwardList
{
    /// <summary>
    /// 奖品id
    /// </summary>
    public string awardId;
    /// <summary>
    /// 奖品数量
    /// </summary>
    public string awardnum;

    /// <summary>
    /// 奖品排名
    /// </summary>
    public string awardindex;
}

/// <summary>
/// Root object written to and read from the TaskDatas key by DataPrefabs.SaveTaskDatas and
/// LoadTaskDatas.
/// </summary>
[System.Serializable]
public class AllTaskData
{
    public List<taskData> taskDatas = new List<taskData>();
}

[System.Serializable]
public class taskData
{
    /// <summary>
    /// id
    /// </summary>
    public int id;
    /// <summary>
    /// 描述文案
    /// </summary>
    public string msg;
    /// <summary>
    /// 任务类型
    /// </summary>
    public TaskType type;
    /// <summary>
    /// 当前完成的任务数
    /// </summary>
    public int tasknum;
    /// <summary>
    /// 总共要完成的任务数
    /// </summary>
    public int Finishnums;
    /// <summary>
    /// 已领取数
    /// </summary>
    public int Receivenums;
    /// <summary>
    /// 领取次数上限
    /// </summary>
    public int limitnums;
    /// <summary>
    /// 奖励数
    /// </summary>
    public int rewardnum;
}


public class AllEnum 
{
}
