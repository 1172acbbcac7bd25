/*
 * Runs the home screen. Awake fits the top bar and decides whether stamina should regenerate.
 * Start fills the top bar from UserData, starts the fortune-cat countdown and the two scrolling
 * tickers, runs the daily sign-in check, and loads the equipped weapon's effect and the saved
 * ninjutsu ids. Update polls the back key and advances stamina using the effectType that
 * UpdateWeapon_Effect set, so a weapon change must call that method before regeneration timing
 * reflects it. Red packets go into UserData; boxes and PVP history are also saved as JSON through
 * DataPrefabs.
 */
using Newtonsoft.Json;
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using Excel;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;
using LitJson;

/// <summary>
/// Singleton whose public fields are wired in the Inspector; Awake and Start dereference TopUi,
/// head, Name, SetBtn and the text fields without checks, so they must be assigned.
/// </summary>
public class UiManager : UnitySingleton<UiManager>
{
    public MainUi mainUi;
    public TxPanelUi txPanelUi;
    public GameObject KnifeSkinPanel;
    public PrepareMatchUi prepareMatchUi;
    public OpenBoxRewardUI openBoxRewardUI;
    public Button SetBtn;
    public GameObject SetPanel;
    public Game gameInfoUi;

    //顶部UI
    public GameObject TopUi;
    public Button IngotBtn;
    public Text IngotNum;

    public Image head;
    public Text Name;
    public Text DanText;
    public Text HbNum;

    [HideInInspector]
    public List<string> KnifesName = new List<string>()
    {
        "匕首",
        "大宝剑",
        "手里剑",
        "军刀",
        "幽梦",
        "嗜血",
        "石中剑",
        "三叉戟",
        "疯魔手里剑"
    };
    //喜提的刀名称
    public Text KnifeName;
    public Text KnifeTips;

    public Transform GetTicketsPanel;
    public Button ReceiveBtn;
    //礼包开启Ui上的按钮背景
    public Sprite GXHD;
    public Sprite GXHDCGJL;
    //签到按钮普通背景
    public Sprite SIGN;      
    //双倍领取的背景
    public Sprite ReceiveSprite;
    //普通领取的背景
    public Sprite VideoReceiveSprite;

    public Text ScrollText1;
    public Text ScrollText2;

    [HideInInspector]
    public GuideManager guideManager;

    public GameObject ExitPanelUi;
    public GameObject ExitGameUi;

    private void Awake()
    {
        // Runs in Awake so the top bar is fitted before any Start of this or other scripts.
        GameContral.This.FitScreen(TopUi.transform);
        InitPower();
    }
    void Start()
    {
        MD.AddMd("lik_wx_finish", null, null);
        MusicManager.This.playBg1();
        InitCatTime();
        // Stored as a string; OnDisable copies it into UserData.LastLoginTime.
        UserData.CurLoginTime = NetTime.This.GetTimeNow().ToString();
        StartCoroutine(Utils.DownLoadSprite(UserData.userInfo.head, head));
        Name.text = UserData.userInfo.nickName;
        updateTopUi();
        ShowScroll();
        SetBtn.onClick.AddListener(() =>
        {
            MD.AddMd("self_lik_enter_click_home", "type_id", "顶部_设置");
            MusicManager.This.playClickBtnSound();
            SetPanel.gameObject.SetActive(true);
        });

        // Order matters: Sign overwrites the stored sign time, and CheckSign compares now against
        // the copy Sign kept in signTimeBefore.
        Sign();
        CheckSign();
        if (!UserData.isNewNetUser)
        {
            UserData.guideStep = 14;
        }
        // Set after CheckSign, so CheckSign's early return for a value of 0 applies only to this
        // first Start; later calls see 1.
        UserData.IsNewLocalUser = 1;

        // Loaded here so that the first UpdatePower call in Update already sees the weapon's
        // stamina effect.
        UpdateWeapon_Effect();

        InitSaveNinjutsu();
    }


    private bool isCanInstknife = false;
    /// <summary>
    /// Fills the radial image from 0 to 1 over 1.5 s, then plays the shuriken Spine animation once;
    /// InstKnife only spawns the knife after that animation's Complete event.
    /// </summary>
    public void InstKnifeAni(GameObject knife)
    {
        // Reset first so a completion left over from an earlier call cannot let InstKnife through
        // at once.
        isCanInstknife = false;
        gameInfoUi.ShowKnifeAniObj.SetActive(true);
        StartCoroutine(InstKnife(knife));
        float number = 0;
        DOTween.To(() => number, x => number = x, 1, 1.5f).OnUpdate(() =>
        {
            gameInfoUi.ShowKnifeAniObj.transform.GetChild(0).GetComponent<Image>().fillAmount = number;
        }).OnComplete(() =>
        {
            gameInfoUi.ShowKnifeAniObj.SetActive(false);
           
            gameInfoUi.KnifeParent.transform.Find("shurikenAni").gameObject.SetActive(true);
            var entry = gameInfoUi.KnifeParent.transform.Find("shurikenAni").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
            entry.Complete += (TrackEntry c) =>
            {
                isCanInstknife = true;
            };
        });
    }

    /// <summary>
    /// Polls each frame until isCanInstknife is true, which only the Spine Complete handler sets.
    /// </summary>
    private IEnumerator InstKnife(GameObject knife)
    {
        yield return new WaitUntil(() =>
        {
            return isCanInstknife;
        });
        // Spawns at (0, -2.5, 0) under KnifeParent and turns on its movement script; copying the
        // name drops the "(Clone)" suffix Instantiate adds, and the source object is then
        // destroyed.
        GameObject knives = Instantiate(knife.gameObject, new Vector3(0, -2.5f, 0), Quaternion.identity, gameInfoUi.KnifeParent.transform);
        knives.GetComponent<TrignometricMovement>().enabled = true;
        knives.name = knife.gameObject.name;
        Destroy(knife);
    }

    private void Update()
    {
        // In Unity the Android back button arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Uses the payment layer's own exit dialog when it offers one, otherwise the in-game
            // exit panel.
            if (PayManager.Instance.IsSupportExit())
            {
                //游戏退出界面
                PayManager.Instance.OpenExitGame();
            }
            else
            {
                //游戏退出界面
                ExitGameUi.SetActive(true);
            }
        }
        UpdatePower();
    }
    /// <summary>
    /// 更新武器信息
    /// </summary>
    public void UpdateWeapon_Effect()
    {
        // EffectType and EffectNum are both looked up by UserData.WeaponId and may hold one value
        // per weapon level, separated by underscores.
        string type = ResourcesLoad.excelData.WeaponsEffectsDatas[UserData.WeaponId].EffectType;
        string Numtype = ResourcesLoad.excelData.WeaponsEffectsDatas[UserData.WeaponId].EffectNum;

        if (!string.IsNullOrEmpty(type))
        {
            if (type.Contains("_"))
            {
                //如果技能有等级, 各类型效果比如4、5级都有，判断等级值来修改他们的技能，然后统一处理
                string[] typeStr = type.Split('_');
                string[] NumtypeStr = Numtype.Split('_');
                // Level is stored under the weapon's name plus "level" and defaults to 1; index
                // level-1 selects that level's entry, so EffectNum "10_20_30" at level 2 gives 20.
                int level = DataPrefabs.GetInt(ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsName + "level", 1);
                // InvariantCulture makes "0.5" parse the same on devices whose locale uses a comma
                // decimal separator.
                effectNum = float.Parse(NumtypeStr[level-1], CultureInfo.InvariantCulture);
                effectType = (WeaponEffectType)Enum.Parse(typeof(WeaponEffectType), typeStr[level - 1]);
            }
            else
            {
                // One effect type for all levels, but the number is still chosen per level from
                // EffectNum.
                effectType = (WeaponEffectType)Enum.Parse(typeof(WeaponEffectType), type);
               
                string[] NumtypeStr1 = Numtype.Split('_');
                int level1 = DataPrefabs.GetInt(ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsName + "level", 1);
                effectNum = float.Parse(NumtypeStr1[level1 - 1], CultureInfo.InvariantCulture);
            }
            
        }
        else
        {
            // An empty type clears any effect left from a previously equipped weapon.
            effectType = WeaponEffectType.None;
            effectNum = 0;
        }
    }
    /// <summary>
    /// Read by UpdatePower; RecoverPower shortens the regeneration interval by effectNum seconds.
    /// </summary>
    public WeaponEffectType effectType = WeaponEffectType.None;
    public float effectNum = 0;
    public List<int> NinjutsuIds = new List<int>();
    public List<int> PlayerNinjutsuIds = new List<int>();
    /// <summary>
    /// Parses the underscore-separated UserData.NinjutsuId, so "3_7" becomes [3, 7]; an empty
    /// string leaves the list unchanged rather than clearing it.
    /// </summary>
    private void InitSaveNinjutsu()
    {
        if (!string.IsNullOrEmpty(UserData.NinjutsuId))
        {
            NinjutsuIds.Clear();
            if (UserData.NinjutsuId.Contains("_"))
            {
                string[] strs = UserData.NinjutsuId.Split('_');
                for (int i = 0; i < strs.Length; i++)
                {
                    NinjutsuIds.Add(int.Parse(strs[i]));
                }
            }
            else
            {
                NinjutsuIds.Add(int.Parse(UserData.NinjutsuId));
            }
        }
    }

    /// <summary>
    /// 更新顶部UI信息
    /// </summary>
    public void updateTopUi()
    {
        HbNum.text = UserData.HbNum.ToString();
        IngotNum.text = UserData.Ingot.ToString();
       // Rank name comes from the promotion table at index UserData.CurDan.
       DanText.text= ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan].Name;
    }

    public bool startUpdatePower = false;
    public float statrUpdatePowerTime = 0;
    /// <summary>
    /// When stamina is below max, the regeneration clock starts from realtimeSinceStartup, which
    /// keeps running while timeScale is zero.
    /// </summary>
    private void InitPower()
    {
        if (UserData.Power>=UserData.MaxPower)
        {
            startUpdatePower = false;
        }
        else
        {
            startUpdatePower = true;
            statrUpdatePowerTime = Time.realtimeSinceStartup;
        }
    }
    /// <summary>
    /// 更新体力
    /// </summary>
    private void UpdatePower()
    {
        // Does nothing at max stamina; regeneration also advances only while startUpdatePower is
        // true, which within this class only InitPower sets.
        if (UserData.Power >= UserData.MaxPower)
        {
         
            return;
        }
        else
        {
            if (startUpdatePower)
            {
                // Whole seconds since the current point began regenerating.
                int upTime = (int)(Time.realtimeSinceStartup - statrUpdatePowerTime);

                if (effectType == WeaponEffectType.RecoverPower)
                {
                    // Each point takes 90 seconds, or 90 minus effectNum with RecoverPower:
                    // effectNum 15 gives 75 seconds.
                    UserData.PowerTime = 90 - (int)effectNum;
                }
                else
                {
                    UserData.PowerTime = 90;
                }
                if (upTime >= UserData.PowerTime)
                {
                    // Adds one point per interval; restarting the clock from now discards seconds
                    // past the threshold, so a long pause still yields only one point.
                    UserData.Power++;

                    if (UserData.Power >= UserData.MaxPower)
                    {
                        
                        startUpdatePower = false;
                    }
                    else
                    {
                        statrUpdatePowerTime = Time.realtimeSinceStartup;
                    }
                }
                // Hands the elapsed seconds to mainUi every frame while regenerating.
                mainUi.UpdatePowerUi(upTime);
            }
        }
    }

    public int CatUpdateTime;
    /// <summary>
    /// 初始化猫咪的领取时间
    /// </summary>
    public void InitCatTime()
    {
        // When the reward is already claimable, only the UI needs refreshing and no countdown
        // starts.
        if (UserData.CatIsCanReceive)
        {
            mainUi.UpdateFortuneCatUi();
        }
        else
        {
            if (string.IsNullOrEmpty(UserData.CatReceiveTime))
            {
                // With no stored time the countdown starts from now.
                UserData.CatReceiveTime = NetTime.This.GetTimeNow().ToString();
            }
            DateTime catReceiveTime = DateTime.Parse(UserData.CatReceiveTime);
            TimeSpan span = (NetTime.This.GetTimeNow().Subtract(catReceiveTime));
            if (span.TotalSeconds >= UserData.CatLimitTime)
            {
                UserData.CatIsCanReceive = true;
                mainUi.UpdateFortuneCatUi();
            }
            else
            {
                // Remaining seconds: with CatLimitTime 600 and 250 s elapsed, the countdown starts
                // at 350.
                CatUpdateTime = UserData.CatLimitTime - (int)span.TotalSeconds;
                mainUi.UpdateFortuneCatUi();
                StartCoroutine(UpdateCatTime());
            }
        }
    }

    /// <summary>
    /// Each tick refreshes the UI, decrements, and either marks the cat claimable or waits one
    /// real-time second and starts a fresh coroutine for the next tick.
    /// </summary>
    public IEnumerator UpdateCatTime()
    {

        mainUi.UpdateFortuneCatUi();
        CatUpdateTime--;
        if (CatUpdateTime <= 0)
        {
            UserData.CatIsCanReceive = true;
            mainUi.UpdateFortuneCatUi();
        }
        else
        {
            yield return new WaitForSecondsRealtime(1);
            StartCoroutine(UpdateCatTime());
        }
    }

    /// <summary>
    /// 增加红包
    /// </summary>
    /// <param name="num"></param>
    public void AddHbNum(float num)
    {
        // While the cat is not claimable, part of each red packet goes into the cat: num 1 with
        // CatPercentum 0.2 puts 0.8 in HbNum and 0.2 in InCatHbNum. The top bar is not refreshed
        // here; callers call updateTopUi.
        if (!UserData.CatIsCanReceive)
        {
            Debug_ger.LogError("num:" + num);
            
            float addHbNUM = num * (1 - UserData.CatPercentum);

            float addCatHbNum = num * (UserData.CatPercentum);
            Debug_ger.LogError("addHbNUM:" + addHbNUM);
            Debug_ger.LogError("addCatHbNum:" + addCatHbNum);
            UserData.HbNum += addHbNUM;
            UserData.InCatHbNum += addCatHbNum;
            Debug_ger.LogError("UserData.InCatHbNum:" + UserData.InCatHbNum);
        }
        else
        {
            UserData.HbNum += num;
        }
    }
    /// <summary>
    /// 添加宝箱
    /// </summary>
    /// <param name="boxType"></param>
    public void AddTreasureBox(TreasureBoxType boxType)
    {
        // Records the box type and current network time, appends it, and rewrites the whole box
        // list as JSON under "saveGetTreasureBox".
        GetTreasureBox box = new GetTreasureBox();

        MD.AddMd("self_box_get", "type_id", ((int)boxType).ToString());
        box.TreasureBoxType = (int)boxType;
        box.GetBoxTime = NetTime.This.GetTimeNow().ToString();
        UserData.saveGetTreasureBox.getTreasureBox.Add(box);
        string Json = JsonConvert.SerializeObject(UserData.saveGetTreasureBox);
        DataPrefabs.SetString("saveGetTreasureBox", Json);
    }
    /// <summary>
    /// 删除宝箱
    /// </summary>
    /// <param name="getTreasureBox"></param>
    public void DelTreasureBox(GetTreasureBox getTreasureBox)
    {
        // A box not in the list is ignored, and nothing is written.
        if (UserData.saveGetTreasureBox.getTreasureBox.Contains(getTreasureBox))
        {
            UserData.saveGetTreasureBox.getTreasureBox.Remove(getTreasureBox);
            string Json = JsonConvert.SerializeObject(UserData.saveGetTreasureBox);
            DataPrefabs.SetString("saveGetTreasureBox", Json);
        }
    }

    public void AddPvpHistory(int MySelfDan, PlayerInfo playerInfo)
    {
        PvpHistoty pvpHistoty = new PvpHistoty();
        pvpHistoty.MySelfDan = MySelfDan;
        pvpHistoty.PlayerheadId = playerInfo.id;
        pvpHistoty.Playername = playerInfo.name;
        pvpHistoty.PlayerRank = playerInfo.Rank;
        pvpHistoty.PlayerDan = playerInfo.Dan;
        UserData.savePvpHistoty.PvpHistotys.Add(pvpHistoty);
      
        // Every entry whose opponent rank is not 1 adds a win; the whole history is then saved
        // under "savePvpHistoty".
        if (pvpHistoty.PlayerRank != 1)
        {
            UserData.savePvpHistoty.WinTimes += 1;
        }
        string json = JsonConvert.SerializeObject(UserData.savePvpHistoty);
        DataPrefabs.SetString("savePvpHistoty", json);
    }

    private void OnDisable()
    {
        // Keeps this session's login time as the last login for the next run.
        UserData.LastLoginTime = UserData.CurLoginTime;
        UserData.IsNewLocalUser = 1;
    }

    /// <summary>
    /// Returns from another panel to the home view: main UI and top bar on, withdrawal panel off,
    /// counts refreshed.
    /// </summary>
    public void ShowMainPanel()
    {
       
            MusicManager.This.playBg1();
            gameObject.SetActive(true);
            mainUi.gameObject.SetActive(true);
            txPanelUi.gameObject.SetActive(false);
            TopUi.gameObject.SetActive(true);
            updateTopUi();
    }

    // The sign time saved before Sign() writes today's: CheckSign compares now with it.
    string signTimeBefore;
    /// <summary>
    /// On a calendar day different from the stored sign time, increments signDays and stamps now;
    /// with no stored time it starts at 1. Any new day counts; CheckSign decides whether the streak
    /// is consecutive.
    /// </summary>
    public void Sign()
    {
        signTimeBefore = DataPrefabs.GetString("signTime", "");
        if (DataPrefabs.HasKey("signTime"))
        {
            // Written with ToString and read with DateTime.Parse, both under the current culture.
            DateTime time = DateTime.Parse(DataPrefabs.GetString("signTime", ""));
            Debug_ger.LogError("signTime:" + time);
            Debug_ger.LogError("NetTime.This.GetTimeNow():" + NetTime.This.GetTimeNow());
            if (!Utils.IsOneDay(NetTime.This.GetTimeNow(), time))
            {
                int signDays = DataPrefabs.GetInt("signDays", 0);
                signDays = signDays + 1;
                DataPrefabs.SetInt("signDays", signDays);
                DataPrefabs.SetString("signTime", NetTime.This.GetTimeNow().ToString());
            }
        }
        else
        {
            int signDays = 1;
            DataPrefabs.SetInt("signDays", signDays);
            DataPrefabs.SetString("signTime", NetTime.This.GetTimeNow().ToString());
        }
    }

    /// <summary>
    /// The first local session skips the panel unless an action is passed. The "sign" key becomes 1
    /// only after a reward video succeeds.
    /// </summary>
    public void CheckSign(Action action = null)
    {
        //新玩家刚进游戏不播放登录奖励游戏视频
        if (UserData.IsNewLocalUser == 0 && action == null)
        {
            Debug_ger.LogError("UserData.IsNewLocalUser:" + UserData.IsNewLocalUser);
            return;
        }
        if (DataPrefabs.HasKey("sign"))
        {
            int signDays = DataPrefabs.GetInt("signDays", 0);
            bool isLx = false;
            bool isOneDay = true;

            DateTime time = DateTime.Parse(signTimeBefore);
            Debug_ger.LogError($"dateTime:{time}");
            Debug_ger.LogError($"NetTime.This.GetTimeNow():{NetTime.This.GetTimeNow()}");
            // isLx can only be true on a new day; on the same day both flags leave the streak at
            // day 1 for display.
            if (!Utils.IsOneDay(NetTime.This.GetTimeNow(), time))
            {
                isOneDay = false;
                if (Utils.IsLXDay(NetTime.This.GetTimeNow(), time))
                {
                    isLx = true;
                }
                else
                {
                    isLx = false;
                }
            }
            Debug_ger.LogError($"singDays:{signDays}");
            Debug_ger.LogError("isLx:" + isLx);
            Debug_ger.LogError("isOneDay:" + isOneDay);

            // If claimed before, the panel shows only on a new day and SingAward is signDays-1:
            // signDays 3 after yesterday's sign-in shows day 3 and sets SingAward to 2.
            if (DataPrefabs.GetInt("sign", 0) == 1)
            {
                if (!isOneDay)
                {
                    ShowSignPanel(signDays, isLx, action);
                }
                UserData.SingAward = signDays-1;
            }
            else
            {
                // Never claimed: always shows the panel, and SingAward is the streak when
                // consecutive, otherwise 1.
                ShowSignPanel(signDays, isLx, action);
                if (isLx)
                {
                    UserData.SingAward = signDays;
                }
                else
                {
                    UserData.SingAward = 1;
                }               
            }
        }
        else
        {
            // With no "sign" key yet, the panel shows day 1.
            ShowSignPanel(1, false, action);
        }
    }

    private void ShowSignPanel(int signDays, bool isLx, Action action)
    {
        // Loads the sign prefab from Resources and parents it under this manager for every call.
        GameObject SignObjs = Instantiate(Resources.Load("Prefab/Sign"), this.transform) as GameObject;
        Debug_ger.LogError($"signDays:{signDays}");
        int day = signDays;
       
        // A broken streak displays day 1; the next-day line shows day + 1.
        if (isLx)
        {
            day = signDays;
        }
        else
        {
            day = 1;
        }
        SignObjs.transform.Find("Ticket/TicketNum").GetComponent<Text>().text = day.ToString();

        SignObjs.transform.Find("NextReward").GetComponent<Text>().text = $"明日登陆可领取  <color=#d5412d><size={87}>{day + 1}</size></color>  个红包";
        SignObjs.transform.Find("Receive").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Only a successful reward video sets "sign" to 1 and closes the panel; both failure
            // callbacks just show a tip and leave the panel open.
            AD.OpenVideo("sign_mfzs", () =>
            {
                DataPrefabs.SetInt("sign", 1);
                AD.CloseMSG();
                Destroy(SignObjs);
            }, () =>
            {
                GameContral.This.ShowTips("视频播放失败");
            }, () =>
            {
                GameContral.This.ShowTips("视频播放失败");
            });
        });

        // Closing skips the reward without setting "sign", so the panel can appear again.
        SignObjs.transform.Find("Close").GetComponent<Button>().onClick.AddListener(() =>
        {
            AD.CloseMSG();
            Destroy(SignObjs);
        });

        // Places the ad message in the prefab's AdMsg area.
        AD.OpenMSGRect(SignObjs.transform.Find("AdMsg").GetComponent<RectTransform>());
        SignObjs.SetActive(true);
    }
    public void ShowScroll()
    {
        List<float> money = new List<float> { 0.3f, 0.5f, 1 };
        // Random.Range with ints excludes the max, so indices run from 1 to name.Length-2.
        int nameN = UnityEngine.Random.Range(1, ResourcesLoad.name.Length - 1);
        int moneyN = UnityEngine.Random.Range(0, money.Count);
        ScrollText1.text = $"玩家{ResourcesLoad.name[nameN]}成功提现<color=#fe2c28><size=54>{money[moneyN]}</size></color>元";
        // Linear 8 s slide to x = -800, looping forever; each loop completion re-rolls the name
        // and amount and resets the text to x = 800.
        ScrollText1.transform.DOLocalMoveX(-800f, 8f).OnStepComplete(() =>
        {
            nameN = UnityEngine.Random.Range(1, ResourcesLoad.name.Length - 1);
            moneyN = UnityEngine.Random.Range(0, money.Count);
            ScrollText1.text = $"玩家{ResourcesLoad.name[nameN]}成功提现<color=#fe2c28><size=54>{money[moneyN]}</size></color>元";
            ScrollText1.transform.localPosition = new Vector3(800, 4, 0);
        }).SetDelay(0).SetLoops(-1).SetEase(Ease.Linear);
        StartCoroutine(ShowScroll2());
    }

    IEnumerator ShowScroll2()
    {
        List<float> money = new List<float> { 0.3f, 0.5f, 1 };
        int nameN = UnityEngine.Random.Range(1, ResourcesLoad.name.Length - 1);
        int moneyN = UnityEngine.Random.Range(0, money.Count);
        ScrollText2.text = $"玩家{ResourcesLoad.name[nameN]}成功提现<color=#fe2c28><size=54>{money[moneyN]}</size></color>元";
        // The 4 s wait offsets the second ticker by half of the 8 s cycle so the two lines do not
        // move together.
        yield return new WaitForSeconds(4);
        ScrollText2.transform.DOLocalMoveX(-800f, 8f).OnStepComplete(() =>
        {
            nameN = UnityEngine.Random.Range(1, ResourcesLoad.name.Length - 1);
            moneyN = UnityEngine.Random.Range(0, money.Count);
            ScrollText2.text = $"玩家{ResourcesLoad.name[nameN]}成功提现<color=#fe2c28><size=54>{money[moneyN]}</size></color>元";
            ScrollText2.transform.localPosition = new Vector3(800, 4, 0);
        }).SetDelay(0).SetLoops(-1).SetEase(Ease.Linear);
    }
}
