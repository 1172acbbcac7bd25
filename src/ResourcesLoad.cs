/*
 * Loads shared assets into static fields: four task icons, the spreadsheet data asset, saved box
 * and PVP history through DataPrefabs, and a name list from a CSV text asset. LoadResources must
 * run before any of these fields are read.
 */
using UnityEngine;

public class ResourcesLoad
{
    public static string[] name;
    public static Sprite VideoSprite;
    public static Sprite PvpSprite;
    public static Sprite CupSprite;
    public static Sprite SignSprite;

    public static ExcelData excelData;
    public static void LoadResources()
    {
        VideoSprite = Resources.Load<Sprite>("TaskImage/video");
        PvpSprite = Resources.Load<Sprite>("TaskImage/Pvp");
        CupSprite = Resources.Load<Sprite>("TaskImage/cup");
        SignSprite = Resources.Load<Sprite>("TaskImage/sign");

        excelData = Resources.Load<ExcelData>("ExcleData/ExcelALLData");

        DataPrefabs.LoadSaveGetTreasureBoxs();
        DataPrefabs.LoadsavePvpHistoty();
        ReadNameCSV("name/name");
    }

    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }

    private static void ReadNameCSV(string PATH)
    {
        var data = Resources.Load(PATH, typeof(TextAsset)) as TextAsset;
        // The first row is a header and column 1 is kept. For example, "h\r1,A\r2,B" gives three
        // lines and name = ["A","B"]; a leading '\n' on a row does not affect column 1.
        string[] lines = data.text.Split('\r');

        name = new string[lines.Length - 1];
        for (var i = 0; i < lines.Length; i++)
        {
            if (i > 0)
            {
                name[i - 1] = lines[i].Split(',')[1];
            }
        }
    }
}
