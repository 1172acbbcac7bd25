/*
 * Drives the boot screen: starts loading build scene 1 with activation held back, checks the
 * signature, then steps a progress bar while a coroutine waits on switch, network, login and time
 * checks. Reaching 90 percent in SetProgress is the gate: a finished login enters at once,
 * otherwise the login panel shows until Login or YKLogin sets IsLoginFinish. EnterGame releases
 * the scene once loading is far enough and destroys this object when scene 1 is active.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;
using Wb.Res;

public class LoadManager : UnitySingleton<LoadManager>
{
    public Slider slider;
    public Text ProgressText;
    public Text infoText;
    public AsyncOperation AsyncScene;
    public bool IsLoginFinish = false;

    public GameObject WxLoginPanel;
    public Button LoginBtn;
    public Button YKLoginBtn;

    // Use this for initialization
    void Start()
    {
        Init();
        LoginBtn.onClick.AddListener(Login);
        slider.maxValue = 100;
        YKLoginBtn.onClick.AddListener(YKLogin);
    }

    public void Init()
    {

        SetProgress(0, "加载中");
        AsyncScene = SceneManager.LoadSceneAsync(1);
        // With activation off, Unity holds progress at 0.9, which is why EnterGame waits for that
        // value.
        AsyncScene.allowSceneActivation = false;

        // A failed check quits the application and InitServe never starts.
        CoreManager.Instance.CheckSignature(() => { StartCoroutine(InitServe()); },
            () =>
            {
                Application.Quit();
                Debug_ger.LogError("验证失败");
            });

        ResourcesLoad.LoadResources();
    }

    IEnumerator InitServe()
    {
        StartCoroutine(NetServe.This.GetHbSwitch());
        yield return new WaitUntil(() => NetServe.This.isGetHbSwitch);
        // With the switch off, progress jumps to 80, below the 90 gate, so EnterGame runs without
        // any login prompt.
        if(!GameContral.This.HBSwitch)
        {
            SetProgress(80);
            EnterGame();
            yield break;
        }

        SetProgress(10);
        NetServe.This.IsHaveNet();
        // No timeout: the coroutine waits for as long as HaveNet stays false.
        yield return new WaitUntil(() => NetServe.This.HaveNet);
        SetProgress(30);


        // A stored openid counts as an existing login, so the panel is skipped at 90.
        if (!string.IsNullOrWhiteSpace(UserData.openid))
        {
            IsLoginFinish = true;
        }
        else
        {
            IsLoginFinish = false;
        }
        SetProgress(50);
        NetTime.This.GetDateTimeFromNet();
        yield return new WaitUntil(() => NetTime.This.IsGetInitDateTime);
        // This call at 90 triggers the login gate in SetProgress.
        SetProgress(90);
    }

    void Login()
    {
        MD.AddMd("lik_wx_sign");
        Debug_ger.LogError(" UserData.userInfo.nickName " + UserData.userInfo.nickName);
        NetServe.This.ClientLogin(1,
            () =>
            {
                IsLoginFinish = true;
            },
           
            () =>
            {
                GameContral.This.ShowTips("绑定微信失败");
                IsLoginFinish = false;
            });
    }

    void YKLogin()
    {
        // Guest entry only sets the flag that the scheduled EnterGame in SetProgress waits on.
        IsLoginFinish = true;
    }

    public int GetProgress()
    {
        return (int)slider.value;
    }

    public void SetProgress(int pro, string info = null)
    {
        slider.value = pro;
        ProgressText.text = "正在加载中......(" + pro + "%)";
        if (info != null)
        {
            infoText.text = info;
        }
        // E.g. SetProgress(90) with IsLoginFinish false shows WxLoginPanel and polls the flag,
        // calling EnterGame once Login succeeds or YKLogin runs.
        if (pro >= 90)
        {
            Debug_ger.LogError("等待进入游戏");
            if (IsLoginFinish)
            {
                EnterGame();
            }
            else
            {
                MD.AddMd("lik_wx_enter");
                WxLoginPanel.gameObject.SetActive(true);
                Timer.ScheduleUntil(this, () => { return IsLoginFinish; },
                    () =>
                    {
                        EnterGame();
                    });
            }
        }
    }

    private void EnterGame()
    {
        Timer.ScheduleUntil(this, () => { return AsyncScene.progress >= 0.9f; },
            () =>
            {
                AsyncScene.allowSceneActivation = true;
            });
        // This object is destroyed only after scene 1 has become active.
        Timer.ScheduleUntil(this, () => { return SceneManager.GetActiveScene().buildIndex == 1; }, () =>
        {
            Destroy(gameObject);
        });
    }

    public void checkGetUserInfo()
    {
        Debug_ger.Log("######## checkGetUserInfo");
    }
}
