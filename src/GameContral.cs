using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameContral : UnitySingleton<GameContral>
{
    public RectTransform Tips;
    public bool IsLoadTxConfigs = false;

    public bool isFitScreen = false;//是否需要适配界面

    public GameState gameState;
    public GameType gameType;
    public List<string> popList = new List<string>();
    public bool HBSwitch = true;
    private void Start()
    {
        //如果高宽比(整数)不小于2就认为是全面屏了
        if (Screen.height / Screen.width >= 2)
        {
            isFitScreen = true;
        }
    }

    public void ShowTips(string info)
    {
        Timer.StopSchedule(this, "ShowTips");
        Tips.gameObject.SetActive(true);
        Tips.Find("TipText").GetComponent<Text>().text = info;
        Timer.StartSchedule(this, 3, new Timer.Task(() => {
            Tips.gameObject.SetActive(false);
        }), "ShowTips");
        UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(Tips);
    }

    private void OnDisable()
    {
    }

    public void StartGame()
    {
        UiManager.This.TopUi.SetActive(false);
        this.gameState = GameState.Playing;
        UiManager.This.gameInfoUi.gm.DesFruitCon();
        UiManager.This.gameInfoUi.gm.InsFruitCon();
        //清空小飞镖
        for (int i = 0; i < UiManager.This.gameInfoUi.shurikenParent.childCount; i++)
        {
            UiManager.This.gameInfoUi.shurikenParent.GetChild(i).gameObject.SetActive(false);
        }
        if (gameType == GameType.NewFiled)//NewFiled
        {
            UserData.gameInfo.LevelTime = Time.realtimeSinceStartup;
        }
    }

    public void FitScreen(Transform transform)
    {
        if (isFitScreen)
        {
            Vector3 trPos = transform.localPosition;
            transform.localPosition = new Vector3(trPos.x, trPos.y - 80, trPos.z);
        }
    }
}
