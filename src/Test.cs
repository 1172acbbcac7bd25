/*
 * Debug handlers that change saved player data directly and then refresh the UI. They add or
 * remove 50 rank experience, raise the PVP count, set the skip-video flag and add 20 through
 * AddHbNum.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void AddEXP()
    {
        UserData.CurDanExp += 50;
        int needExp = ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan].NeedExp;

        // The threshold is for the current rank: needing 80 with 40 + 50 = 90 resets exp to 0 and
        // raises the rank by one.
        if (UserData.CurDanExp >= needExp)
        {
            UserData.CurDanExp = 0;
            UserData.CurDan += 1;
        }
        UnitySingleton<UiManager>.This.mainUi.UpdateMainInfo();
    }
    public void REXP()
    {
        UserData.CurDanExp -= 50;

        if (UserData.CurDanExp < 0 && UserData.CurDan > 0)
        {
            UserData.CurDanExp = 50;
            UserData.CurDan -= 1;
        }
        UnitySingleton<UiManager>.This.mainUi.UpdateMainInfo();
    }
    public void SetPVP()
    {
        UserData.LSPvpNum++;
        UnitySingleton<UiManager>.This.mainUi.UpdateLuckyBagUi();

    }
    public void SetVideo()
    {
        AD.isSkipVideo = true;
    }
    public void AddHb()
    {
        UnitySingleton<UiManager>.This.AddHbNum(20f);
        UnitySingleton<UiManager>.This.updateTopUi();
    }
}
