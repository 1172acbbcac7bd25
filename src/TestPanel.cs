/*
 * Developer controls wired up in Start: dropdowns switch ad skipping on AD and local or network
 * time on NetTime, and buttons increment UserData counters and refresh the matching UI. Index 0
 * means ads on and network time. Update writes NetServe.AllEcpm into the child named Ecpm every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestPanel : MonoBehaviour {
    public Button TestBtn;
    public GameObject testPanel;
    public Dropdown ad_dropdown;
    public Dropdown time_dropdown;
    public Dropdown hbSwitch_dropdown;
    public Dropdown Ecpm_dropdown;
    public InputField InputFieldEcpm;
    public Button ReportEcpm;
    public Button addSpeed;
    public Button addShuriken;
    public Button addMaxDebris;
    public Button addMinDebirs;
    string Ecpm;
    // Use this for initialization
    void Start () {
        TestBtn.onClick.AddListener(()=> {
            if (testPanel.gameObject.activeSelf)
            {
                testPanel.gameObject.SetActive(false);
            }
            else
            {
                testPanel.gameObject.SetActive(true);
            }
        });
        ad_dropdown.onValueChanged.AddListener((index) =>
        {
            Debug.LogError("index:"+index);
            if (index==0)
            {
                UnitySingleton<GameContral>.This.ShowTips("开启广告");
                AD.isSkipVideo = false;
            }
            else
            {
                UnitySingleton<GameContral>.This.ShowTips("关闭广告");
                AD.isSkipVideo = true;
            }
        });

        time_dropdown.onValueChanged.AddListener((index) =>
        {
            Debug.LogError("index:" + index);
            if (index == 0)
            {
                UnitySingleton<GameContral>.This.ShowTips("线上时间");
                UnitySingleton<NetTime>.This.isLocalTime = false;
            }
            else
            {
                UnitySingleton<GameContral>.This.ShowTips("本地时间，可能导致连接服务器出错");
                // Local time makes NetTime.GetTimeNow return the device clock immediately, even if
                // network time is already known.
                UnitySingleton<NetTime>.This.isLocalTime = true;
            }
        });

        hbSwitch_dropdown.onValueChanged.AddListener((index) =>
        {
            UnitySingleton<GameContral>.This.ShowTips("此功能为开放");
            Debug.LogError("index:" + index);
        });
        Ecpm_dropdown.onValueChanged.AddListener((index) =>
        {
            if (index == 0)
            {
                // transform.Find searches direct children by name; Update also depends on this
                // child existing, even while it is hidden.
                transform.Find("Ecpm").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("Ecpm").gameObject.SetActive(false);
            }
        });

        InputFieldEcpm.onEndEdit.AddListener((str) =>
        {
            // Keeps only the last submitted text; ReportEcpm just logs it.
            Ecpm = str;
        });
        ReportEcpm.onClick.AddListener(()=> {

            Debug_ger.LogError("Ecpm:"+ Ecpm);
        });

        addSpeed.onClick.AddListener(() => {
            UserData.SpeedNums++;
            UnitySingleton<UiManager>.This.gameInfoUi.updateSpeedBtnStatue();
        });

        addShuriken.onClick.AddListener(() => {
            UserData.ShurikenNums++;
            UnitySingleton<UiManager>.This.gameInfoUi.updateShurikenBtnStatue();
        });

        addMaxDebris.onClick.AddListener(() => {
            // The max button adds DebrisProgress(true) and the min button adds
            // DebrisProgress(false); nothing here caps Money10Progress.
            UserData.Money10Progress += UserData.DebrisProgress(true);
        });

        addMinDebirs.onClick.AddListener(() => {
            UserData.Money10Progress += UserData.DebrisProgress(false);
        });
    }
	
	// Update is called once per frame
	void Update () {
        // AllEcpm starts empty, so the label reads "Ecpm:" until it is set.
        transform.Find("Ecpm").GetComponent<Text>().text= "Ecpm:" + Singleton<NetServe>.This.AllEcpm;
    }
}
