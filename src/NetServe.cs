/*
 * Drives login, withdrawal, survey popups and the cash switch by calling the Obdatec core and
 * social manager singletons and the HongbaoSender helper. Results go into the static UserData and
 * the GameContral singleton. Login runs ClientLogin and then ClientGetUserInfo, which fills
 * UserData.openid and userInfo; an empty openid marks a user who still needs to log in.
 * GetQuestionConfig fills GameContral.popList, which ShowQuestion reads later, and the persisted
 * "openQues" key stops both once a survey has been answered. The GetHbSwitch coroutine sets
 * GameContral.HBSwitch, which ShowQuestion checks before anything else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obdatec;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

public class NetServe : Singleton<NetServe>
{
    /// <summary>
    /// Backs the LOCAL setter; the getter combines it with the editor check.
    /// </summary>
    private static bool _local;

    /// <summary>
    /// Reads true whenever the game runs inside the Unity editor, so setting false has no effect
    /// there; outside the editor it returns the last value set.
    /// </summary>
    public static bool LOCAL
    {
        get
        {
            return Application.isEditor || _local;
        }
        set
        {
            _local = value;
        }
    }

    /// <summary>
    /// When openid is already non-empty, no login happens and success runs at once. Otherwise
    /// success is held back until ClientGetUserInfo has succeeded, and the same callbacks are
    /// passed along to it.
    /// </summary>
    public void ClientLogin(int type, Action success = null, Action Failed = null)
    {
        // Only the empty string counts as logged out; a null openid compares unequal and takes the
        // success branch.
        if (UserData.openid=="")
        {
            Debug_ger.LogError("微信登陆");
            // On a successful login the flow continues into ClientGetUserInfo instead of finishing
            // here, so success fires only after the profile is stored.
            Obdatec.Extend.MonoSingleton<SocialManager, SocialBase>.Instance.Login(type, (bool result) => {
                if (result)
                {
                    ClientGetUserInfo(type, success, Failed);
                }
                else
                {
                    if (Failed != null)
                        Failed();
                    UnitySingleton<GameContral>.This.ShowTips("微信登陆失败");
                    Debug_ger.LogError("微信登陆失败");
                }
            });
        }
        else
        {
            if (success != null)
                success();
        }   
    }
    public void ClientGetUserInfo(int type,Action success=null,Action Failed=null)
    {
        if (UserData.openid=="")
        {
            Obdatec.Extend.MonoSingleton<SocialManager, SocialBase>.Instance.GetUserInfo(1, (bool result, SocialUserInfo info) => {
            if (result)
            {
                Debug.LogError("info:"+info);
                var openid = info.GetOpenId();
                var accessToken = info.GetAccessToken();
                var nickname = info.GetNickName();
                var headimgUrl = info.GetHeadImgUrl();
                Debug_ger.LogError("openid:" + openid);
                // The access token is masked in the log: null or empty logs as empty text, and any
                // other value logs as ***.
                Debug_ger.LogError("accessToken:" + (string.IsNullOrEmpty(accessToken) ? "" : "***"));
                Debug_ger.LogError("openid:" + nickname);
                Debug_ger.LogError("headimgUrl:" + headimgUrl);
                // Once openid is non-empty, later ClientLogin and ClientGetUserInfo calls skip the
                // network and call success directly.
                UserData.openid = openid;
                UserData.userInfo.apiToken = accessToken;
                UserData.userInfo.nickName = nickname;
                UserData.userInfo.head = headimgUrl;
                    // success runs only after all four UserData fields are set, so callbacks can
                    // read them.
                    if (success != null)
                        success();
                }
            else
            {
                Debug.LogError("获取用户信息失败:" + info);
                UnitySingleton<GameContral>.This.ShowTips("登陆失败");
                    if (Failed != null)
                        Failed();
                }
            });
        }
    else
        {
            if (success != null)
                success();
        }
    }
    /// <summary>
    /// amount is formatted with the invariant culture, so 0.3f is sent as "0.3" even where the
    /// locale uses a comma decimal separator. The openid and token come from UserData, so this
    /// depends on ClientGetUserInfo having stored them.
    /// </summary>
    public void LocalHbTx(float amount, int type,Action successAction,Action failAction)
    {
        HongbaoSender.SendToServer<TixianRequest, TixianResponse>(new TixianRequest()
        {
            amount = amount.ToString(System.Globalization.CultureInfo.InvariantCulture),
            type = type,
            openid = UserData.openid,
            accessToken = UserData.userInfo.apiToken
        }, (TixianResponse tixianResponse) =>
        {
            // The caller's callback runs before the server message is shown as a tip, and the
            // failure path uses the same order.
            if (successAction != null)
                successAction();
            Debug.LogError("提现成功：" + tixianResponse.errmsg);
            UnitySingleton<GameContral>.This.ShowTips(tixianResponse.msg);
        }, (TixianResponse FailedtixianResponse) =>
        {
            if (failAction != null)
                failAction();
            Debug.LogError("提现失败：" + FailedtixianResponse.errmsg);
            UnitySingleton<GameContral>.This.ShowTips(FailedtixianResponse.msg);
        }, 10000);
    }

    void tixianResponse(TixianResponse _tixianResponse)
    {
        UnitySingleton<GameContral>.This.ShowTips(_tixianResponse.msg);
    }

    /// <summary>
    /// On success the withdrawal activity list is cached in UserData.curWithdrawActivity; on
    /// failure it is reset to null, so readers must handle null.
    /// </summary>
    public void LocalHbConfig()
    {
        HongbaoSender.SendToServer<TixianConfigRequest, TixianConfigResponse>(new TixianConfigRequest()
        {
        }, (TixianConfigResponse tixianResponse) =>
        {
            UserData.curWithdrawActivity = tixianResponse.data.withdrawActivity;

            Debug.LogError("提现配置拉取成功："+ tixianResponse.data.withdrawActivity.Length);
        }, (TixianConfigResponse FailedtixianResponse) =>
        {
            UserData.curWithdrawActivity = null;
            Debug.LogError("提现配置拉取失败：" + FailedtixianResponse.errmsg);
            UnitySingleton<GameContral>.This.ShowTips(FailedtixianResponse.msg);
        }, 10000);
    }

    public void GetTXConfigsInfo(Action<bool> cb = null)
    {

    }

    //获取开启后的窗口id
    private bool isgetQuestionConfig = false;//获取问卷调查窗口id是否成功
    /// <summary>
    /// Set to false at the start of each ShowQuestion attempt that passes the key check, and set to
    /// true only when the survey resource state is not Idle, Loading or LoadFail.
    /// </summary>
    public bool isLoadQuestionResourse = false;//是否加载窗口成功
    /// <summary>
    /// Runs the remote request only while the openQues key is absent. On that path
    /// isgetQuestionConfig is set inside the callback, not when this method returns.
    /// </summary>
    public void GetQuestionConfig()
    {
        if (!DataPrefabs.HasKey("openQues")) 
        {
            Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.getVerForNet();
            Debug.LogError("getQuestionWinConfig:");
            // Any callback, success or failure, marks the config fetch as done; only a successful
            // one adds ids to popList.
            Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.getQuestionWinConfig((bool result, String info) => { Debug.Log("getQuestionWinConfig = " + info); 
                isgetQuestionConfig = true;
                if (result)
                {
                    GetPopList(info);
                    Debug_ger.LogError("获取窗口id配置成功");
                }
                else
                {
                    Debug_ger.LogError("获取窗口id配置失败");
                }
            });
            Debug.LogError("getQuestionWinConfig finish");
        }
        else
        {
            isgetQuestionConfig = true;
        }
    }
    /// <summary>
    /// Appends the comma-separated ids in the popList field to GameContral.popList. For "12,7" it
    /// adds "12" and then "7"; for "12" it adds just "12". The list is neither cleared nor
    /// deduplicated, so each call appends again.
    /// </summary>
    void GetPopList(string info)
    {
        string popList =JObject.Parse(info)["popList"].ToString();
        // Blank or whitespace-only values add nothing.
        if (!string.IsNullOrEmpty(popList) && !string.IsNullOrWhiteSpace(popList))
        {
            if (popList.Contains(","))
            {
                // Split keeps empty pieces and does not trim, so "3,,5" adds "3", "" and "5".
                string[] ids = popList.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    UnitySingleton<GameContral>.This.popList.Add(ids[i]);
                }
            }
            else
            {
                UnitySingleton<GameContral>.This.popList.Add(popList);
            }
            Debug_ger.LogError("添加窗口id成功");
        }
    }
    //打开问卷调查
    public void ShowQuestion()
    {
        // Nothing happens unless the cash switch set by GetHbSwitch is on.
        if (!UnitySingleton<GameContral>.This.HBSwitch)
        {
            return;
        }
        Debug.LogError("打开问卷调查");
        // Only the first popList entry is ever opened. An empty list ends the attempt, for example
        // before GetQuestionConfig's callback has filled it.
        if (UnitySingleton<GameContral>.This.popList.Count > 0)
        {
            Debug.LogError("popList>0");
            if (!DataPrefabs.HasKey("openQues"))
            {
                isLoadQuestionResourse = false;
                // Idle, Loading and LoadFail each return early with isLoadQuestionResourse left
                // false; any other state counts as ready.
                SurveyResState state = Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.getQuestionResState();
                if (state == SurveyResState.Idle)
                {
                    Debug.LogError("未开始加载");
                    return;
                }
                else if (state == SurveyResState.Loading)
                {
                    Debug.LogError("加载中");
                    return;
                }
                else if (state == SurveyResState.LoadFail)
                {
                    Debug.LogError("加载失败");
                    return;
                }
                isLoadQuestionResourse = true;
                Debug.LogError("打开问卷调查成功");
                Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.openQuestionH5(UnitySingleton<GameContral>.This.popList[0].ToString(), (bool result, String info) =>
                {
                    if (result)
                    {
                        Debug.LogError("答题成功");
                        // Setting openQues makes later calls to both GetQuestionConfig and
                        // ShowQuestion skip their work.
                        DataPrefabs.SetString("openQues", "1");
                        AddQuestionMd(info);
                    }
                    else
                    {
                        Debug.LogError("答题失败");
                    }
                });
            }
            else
            {
                Debug.LogError("打开问卷调查失败");
            }
        }
        else
        {
            Debug.LogError("popList<=0");
        }
    }
    /// <summary>
    /// The text of the select value must deserialize to a list of strings such as ["1","3"]. Only
    /// the first two entries are inspected, and int.Parse throws on any entry that is not an
    /// integer.
    /// </summary>
    public void AddQuestionMd(string info)
    {
        string select = JObject.Parse(info)["select"].ToString();
        Debug_ger.LogError("select:"+ select);
        List<String> selects = JsonConvert.DeserializeObject<List<string>>(select);
        for (int i = 0; i < selects.Count; i++)
        {
            if (i == 0)
            {
                if(int.Parse(selects[i]) == 1)
                {
                //                    压秒数
                }
            }
            else if (i == 1)
            {
                //最高奖励
                if (int.Parse(selects[i]) == 1)
                {

                }
                else if (int.Parse(selects[i]) == 2)
                {

                }
                else if (int.Parse(selects[i]) == 3)
                {

                }
                else if (int.Parse(selects[i]) == 4)
                {

                }
                else
                {
                    int.Parse(selects[i]);
                }
            }
        }
    }
    //是否开启提现窗口
    public bool isGetHbSwitch = false;
    /// <summary>
    /// Polls the cash switch until it reads "0" or "1", for at most ten retries. Retries 0–5 wait
    /// 0.5 s and retries 6–9 wait 1 s, so a value that never settles costs 6×0.5 + 4×1 = 7 s of
    /// real time before the fallback is used. isGetHbSwitch stays false until HBSwitch has been
    /// set, so callers can wait on it.
    /// </summary>
    public IEnumerator GetHbSwitch()
    {
        isGetHbSwitch = false;
        string status= Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.GetCustomSwitch("cash");
        Debug_ger.Log("cash:"+ status);
        int num = 0;
        while (status!="0"&&status!="1"&& num < 10)
        {
            if (num > 5)
            {
                yield return new WaitForSecondsRealtime(1);
            }
            else
            {
                yield return new WaitForSecondsRealtime(0.5f);
            }
            status= Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.GetCustomSwitch("cash");
            Debug_ger.Log("cash:" + status);
            num++;
        }
        if(status== "1")
        {
            UnitySingleton<GameContral>.This.HBSwitch = true;
        }
        else if (status == "0")
        {
            UnitySingleton<GameContral>.This.HBSwitch = false;
        }
        else
        {
            Debug_ger.LogError("出现错误");
            UnitySingleton<GameContral>.This.HBSwitch = getRedPacketSwitch();
        }
        isGetHbSwitch = true;
    }
    public bool getRedPacketSwitch()
    {
        // The fallback is on only for a value that parses as an integer above zero; null,
        // non-numeric text, "0" and negative values give false.
        if (int.TryParse(Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.GetRedPacketSwitch(), out int result) && result > 0)
            return true;
        return false;
    }
    /// <summary>
    /// Displayed every frame by TestPanel; starts empty.
    /// </summary>
    public string AllEcpm="";
    public bool HaveNet = true;
    /// <summary>
    /// A net state of exactly 0 means no network, and any other value sets HaveNet to true. HaveNet
    /// stays true until this method runs.
    /// </summary>
    public void IsHaveNet()
    {
        if (Obdatec.Extend.MonoSingleton<CoreManager, CoreBase>.Instance.GetNetState()==0)
        {
            HaveNet = false;
        }
        else
        {
            HaveNet = true;
        }
    }
    /// <summary>
    /// T needs a parameterless constructor so that data starts as a non-null instance; code
    /// defaults to 200 and message to empty.
    /// </summary>
    [Serializable]
    public class Desc<T> where T : new()
    {
        public int code = 200;
        public string message = "";
        public T data = new T();
    }
    #region s2c
    /// <summary>
    /// Follows a key path: the first key indexes the root object, and each later key is applied
    /// with SelectToken to the token found so far. For ("data","user","id") it returns the text of
    /// data.user.id. A missing step logs that key and returns DefaultJson instead of throwing.
    /// </summary>
    private string JsonToString(JObject jObject, params string[] keyValues)
    {
        JToken jToken = null;




        for (int i = 0; i < keyValues.Length; i++)
        {
            if (i == 0)
            {
                jToken = jObject[keyValues[i]];
                if (jToken != null)
                {
                    jToken = jObject[keyValues[i]];
                }
                else
                {
                    Debug_ger.LogError("json:" + keyValues[i] + "==null");
                    return DefaultJson;
                }
            }
            else
            {
                if (jToken.SelectToken(keyValues[i]) != null)
                {
                    jToken = jToken.SelectToken(keyValues[i]);
                }
                else
                {
                    Debug_ger.LogError("json:" + keyValues[i] + "==null");
                    return DefaultJson;
                }
            }
        }

        return jToken.ToString();
    }
    /// <summary>
    /// Sentinel text returned by JsonToString when a path step is missing; callers must compare
    /// results against it.
    /// </summary>
    string DefaultJson="-99999";
    #endregion
}
