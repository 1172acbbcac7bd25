using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using Excel;

public class ExcelRead
{
    public static TXData[] ReadTXDatasExcel(string filePath)
    {
        List<TXData> txDatas = new List<TXData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                TXData info = new TXData();
                info.id = int.Parse(collect[i][0].ToString());
                info.MoneyNum = float.Parse(collect[i][1].ToString());
                info.Type = int.Parse(collect[i][2].ToString());
                info.isComplete = bool.Parse(collect[i][3].ToString());
                txDatas.Add(info); 
            }
        }
        return txDatas.ToArray();
    }

    public static List<taskData> ReadtaskDatas(string filePath)
    {
        List<taskData> taskDatas = new List<taskData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                taskData info = new taskData();
                info.id = int.Parse(collect[i][0].ToString());
                info.msg = collect[i][1].ToString();
                info.type =(TaskType) Enum.Parse(typeof(TaskType), collect[i][2].ToString());
                info.tasknum = int.Parse(collect[i][3].ToString());
                info.Finishnums = int.Parse(collect[i][4].ToString());
                info.Receivenums = int.Parse(collect[i][5].ToString());
                info.limitnums = int.Parse(collect[i][6].ToString());
                info.rewardnum = int.Parse(collect[i][7].ToString());
                taskDatas.Add(info);
            }
        }
        return taskDatas;
    }

    public static List<BePromotedData> ReadBePromotedDatas(string filePath)
    {
        List<BePromotedData> bePromotedDatas = new List<BePromotedData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                BePromotedData info = new BePromotedData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.Grade = collect[i][1].ToString();
                info.NeedExp = int.Parse(collect[i][2].ToString());
                info.WinExp = collect[i][3].ToString();
                info.FailExp = collect[i][4].ToString();
                info.WinRate = int.Parse(collect[i][5].ToString());
                info.Name = collect[i][6].ToString();
                bePromotedDatas.Add(info);
            }
        }
        return bePromotedDatas;
    }

    public static List<PvpRewardData> ReadPvpRewardDatas(string filePath)
    {
        List<PvpRewardData> PvpRewardDatas = new List<PvpRewardData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                PvpRewardData info = new PvpRewardData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.Grade = collect[i][1].ToString();
                info.RewrdTypes_1 = collect[i][2].ToString();
                info.RewrdRates_1 = collect[i][3].ToString();
                info.RewrdTypes_2= collect[i][4].ToString();
                info.RewrdRates_2 = collect[i][5].ToString();
                PvpRewardDatas.Add(info);
            }
        }
        return PvpRewardDatas;
    }

    public static List<PvpRewardHbNumData> ReadPvpRewardHbNumDatas(string filePath)
    {
        List<PvpRewardHbNumData> PvpRewardHbNumDatas = new List<PvpRewardHbNumData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                PvpRewardHbNumData info = new PvpRewardHbNumData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.LimitHbNum = int.Parse(collect[i][1].ToString());
                info.RewrdHbNum_1 = collect[i][2].ToString();
                info.RewrdExtraHbNum_1 = collect[i][3].ToString();
                info.RewrdHbNum_2 = collect[i][4].ToString();
                info.RewrdExtraHbNum_2 = collect[i][5].ToString();
                PvpRewardHbNumDatas.Add(info);
            }
        }
        return PvpRewardHbNumDatas;
    }

    public static List<TxTaskData> ReadTxTaskDatas(string filePath)
    {
        List<TxTaskData> TxTaskDatas = new List<TxTaskData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                TxTaskData info = new TxTaskData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.TxHbNum = int.Parse(collect[i][1].ToString());
                info.Task1 = collect[i][2].ToString();
                info.Task1Num = collect[i][3].ToString();
                info.Task1Des = collect[i][4].ToString();
                info.Task2 = collect[i][5].ToString();
                info.Task2Num = collect[i][6].ToString();
                info.Task2Des = collect[i][7].ToString();
                TxTaskDatas.Add(info);
            }
        }
        return TxTaskDatas;
    }

    public static List<DanRewardData> ReadDanRewardDatas(string filePath)
    {
        List<DanRewardData> DanRewardDatas = new List<DanRewardData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                DanRewardData info = new DanRewardData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.Grade = collect[i][1].ToString();
                info.RewardType = collect[i][2].ToString();
                info.RewardNum = collect[i][3].ToString();
                DanRewardDatas.Add(info);
            }
        }
        return DanRewardDatas;
    }

    public static List<WeaponsData> ReadWeaponsDatas(string filePath)
    {
        List<WeaponsData> weaponsData = new List<WeaponsData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                WeaponsData info = new WeaponsData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.WeaponsType = collect[i][1].ToString();
                info.WeaponsName = collect[i][2].ToString();
                info.WeaponsImagePath = collect[i][3].ToString();
                info.UnLockType = collect[i][4].ToString();
                info.UnLockNum = collect[i][5].ToString();
                info.UnLockDes = collect[i][6].ToString();
                info.Effect = collect[i][7].ToString();
                weaponsData.Add(info);
            }
        }
        return weaponsData;
    }

    public static List<WeaponsEffectsData> ReadWeaponsEffectsDatas(string filePath)
    {
        List<WeaponsEffectsData> weaponsEffectsData = new List<WeaponsEffectsData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                WeaponsEffectsData info = new WeaponsEffectsData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.WeaponsType = collect[i][1].ToString();
                info.EffectMaxLevel = int.Parse(collect[i][2].ToString());
                info.EffectType = collect[i][3].ToString();
                info.EffectNum = collect[i][4].ToString();
                info.EffectDes = collect[i][5].ToString();
                info.EffectUpDebris = collect[i][6].ToString();
                weaponsEffectsData.Add(info);
            }
        }
        return weaponsEffectsData;
    }

    public static List<PvpRewardBoxData> ReadPvpRewardBoxDatas(string filePath)
    {
        List<PvpRewardBoxData> pvpRewardBoxData = new List<PvpRewardBoxData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                PvpRewardBoxData info = new PvpRewardBoxData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.Grade = collect[i][1].ToString();
                info.Copper = int.Parse(collect[i][2].ToString());
                info.Silver = int.Parse(collect[i][3].ToString());
                info.Gold = int.Parse(collect[i][4].ToString());
                pvpRewardBoxData.Add(info);
            }
        }
        return pvpRewardBoxData;
    }

    public static List<TreasureBoxData> ReadTreasureBoxDatas(string filePath)
    {
        List<TreasureBoxData> treasureBoxData = new List<TreasureBoxData>();
        int columnNum = 0, rowNum = 0;
        DataRowCollection collect = ReadExcel(filePath, ref columnNum, ref rowNum);
        for (int i = 1; i < rowNum; i++)
        {
            if (!IsEmptyRow(collect[i], columnNum))
            {
                TreasureBoxData info = new TreasureBoxData();
                info.Id = int.Parse(collect[i][0].ToString());
                info.TreasureBoxType = collect[i][1].ToString();
                info.Time = int.Parse(collect[i][2].ToString());
                info.Hb = int.Parse(collect[i][3].ToString());
                info.shuriken = int.Parse(collect[i][4].ToString());
                info.speedUp = int.Parse(collect[i][5].ToString());
                info.SkinDebris25 = int.Parse(collect[i][6].ToString());
                info.SkinDebris50 = int.Parse(collect[i][7].ToString());
                info.SkinDebris100 = int.Parse(collect[i][8].ToString());
                treasureBoxData.Add(info);
            }
        }
        return treasureBoxData;
    }

    private static bool IsEmptyRow(DataRow row, int columnNum)
    {
        for (int i = 0; i < columnNum; i++)
        {
            if (!row.IsNull(i))
            {
                return false;
            }
        }

        return true;
    }

    private static DataRowCollection ReadExcel(string filePath, ref int columnNum, ref int rowNum)
    {
        FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream);
        DataSet result = excelReader.AsDataSet();
        columnNum = result.Tables[0].Columns.Count;
        rowNum = result.Tables[0].Rows.Count;
        return result.Tables[0].Rows;
    }
}
