/*
 * Runs a timed one-against-one match screen with a simulated opponent. ShowPvpUi resets the score,
 * the clock and the prop buttons. MatchCountdown then counts down three real-time seconds and
 * hands off to PvpGameStart, which starts the match clock (GameCountDown), picks the intended
 * ranks (SetRank) and starts the opponent loop (AiPlayerAddScore); each of these coroutines
 * restarts itself after every wait. When the clock passes zero, PVPGameOver sets the final ranks
 * from the two scores and plays a win or lose Spine animation, and its completion opens
 * ShowWinPanel or ShowFailPanel. Those panels grant rewards at once and queue optional extras in
 * ReceiveExtraRewardAction; the queue runs only from the first callback of the extra-reward
 * button. Guide progress is kept in the "Guide" preference, and showing a guide step pauses play.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
/// Reward kinds named in the reward tables. They are read back with (PvpAwardType)int.Parse, so
/// each member's integer position is what the table data means, and reordering or inserting members
/// changes which reward an entry grants. In the extra-reward switches, none and RankScore match no
/// case: the slot then keeps its existing sprite and shows "+0", and no action is queued.
/// </summary>
public enum PvpAwardType
{
    none,
    RankScore,
    Ingot,
    Hb,
    shuriken_1,
    speedUp_1,
    /// <summary>
    /// The SkinDebris ranges are rolled with integer Random.Range, whose upper bound is exclusive.
    /// So _10_20 yields 10..19, _30_50 yields 30..49 and _50_80 yields 50..79, while _100 is a
    /// fixed 100.
    /// </summary>
    SkinDebris_10_20,

    shuriken_2,
    speedUp_2,
    SkinDebris_30_50,

    shuriken_3,
    speedUp_3,
    SkinDebris_50_80,
    SkinDebris_100,
}


/// <summary>
/// 游戏界面UI
/// </summary>
public class Game : MonoBehaviour
{
    public Transform GameInfo;
    public GameManager gm;
    public Button ReturnBtn;
    /// <summary>
    /// Holds GameTimeText. Each change to that text is followed by ForceRebuildLayoutImmediate on
    /// this rect, so the layout fits the new string width in the same frame instead of the next
    /// one.
    /// </summary>
    public RectTransform PvpGameTime;
    public Text GameTimeText;
    /// <summary>
    /// Fill shows the remaining fraction of the match. GameCountDown sets it to GameCountdownTime /
    /// PvpTime; for example, 30 of 60 seconds left gives 0.5.
    /// </summary>
    public Image GameTimeSlider;

    /// <summary>
    /// Shows the number passed to ShowLj. Its parent object is the thing that is shown and hidden,
    /// and it is hidden again two timer units after the latest call.
    /// </summary>
    public Text LjText;


    [Header("对战部分")]
    public GameObject PvpBg;
    public GameObject RankAni;
    /// <summary>
    /// Start-countdown image. Its children are looked up by the text of CountdownTime ("3", "2",
    /// "1"), so a child with each of those names must exist. Its fill is tweened from 1 to 0 over
    /// the same three seconds.
    /// </summary>
    public Image StartTime;
    /// <summary>
    /// Own player card. InitInfo and the speed code look up the children "Head/Name", "Head",
    /// "Score", "Speed" and "Offline" by path, so renaming any of them breaks those lookups.
    /// </summary>
    public Transform MySelf;
    public Text MyScore;
    /// <summary>
    /// Opponent card, with the same child layout as MySelf. It is filled from
    /// UserData.gameInfo.PlayerInfos[0], the only opponent entry this screen reads.
    /// </summary>
    public Transform Player;
    public Text PlayerScore;

    /// <summary>
    /// Steps left in the start countdown. ShowPvpUi sets it to 3, and each MatchCountdown pass
    /// lowers it by one; at 0 the match starts.
    /// </summary>
    int CountdownTime = 3;
    /// <summary>
    /// Whole seconds left in the match. ShowPvpUi overwrites it with UserData.gameInfo.PvpTime.
    /// GameCountDown lowers it only while the game state is Playing, and it reaches -1 when the
    /// match ends.
    /// </summary>
    int GameCountdownTime = 60;
    /// <summary>
    /// Threshold, in real seconds, that Update compares against the time since offlineTime was last
    /// refreshed.
    /// </summary>
    float offlineMaxTime = 10;

    /// <summary>
    /// Counts ShowLj calls in the current match; ShowPvpUi sets it back to 0.
    /// </summary>
    public int showLjNum = 0;
    /// <summary>
    /// Time.realtimeSinceStartup at the last player score update, start countdown step or match
    /// start. It uses real time, so guide pauses that set timeScale to 0 do not stop it from
    /// advancing.
    /// </summary>
    float offlineTime = 0;
    /// <summary>
    /// When true, the opponent coroutines stop: AiPlayerAddScore zeroes the opponent score and
    /// shows its "Offline" marker, and the AI speed and smoke routines skip their effect. ShowPvpUi
    /// resets it to false.
    /// </summary>
    bool isOffine = false;//对手是否离线
    /// <summary>
    /// Player score as seen at the previous opponent step. Comparing it with the current GameScore
    /// tells AiPlayerAddScore whether the player has scored since that step.
    /// </summary>
    int LastScore;
    [Header("结束页面")]
    public GameObject PvpOverAni;
    /// <summary>
    /// Result panel. It needs the children WinTitle, WinReward, FailTitle and FailReward;
    /// PVPGameOver hides all four, and the result methods show one title and reward pair.
    /// </summary>
    public Transform PVPOver;
    public Button PvpReturnBtn;
    /// <summary>
    /// Extra-reward button. Its handler runs the queued ReceiveExtraRewardAction entries only from
    /// the first OpenVideo callback and then returns to the main panel.
    /// </summary>
    public Button PvpReceiveExtraBtn;

    [Header("道具")]
    public Button speedBtn;
    public Button shurikenBtn;
    public Button SmokeBtn;
    public Transform shurikenParent;
    public GameObject SpeedAni;
    public GameObject speedAiNmaeBg;
    public GameObject SmokePicture;
    /// <summary>
    /// Used-in-this-match flags. isShurik and isSpeed make shuriken and Speed return early and make
    /// the button refresh show the button as disabled. isSmoke is only read by
    /// updateSmokeBtnStatue.
    /// </summary>
    public bool isShurik = false;
    public bool isSpeed = false;
    public bool isSmoke = false;
    /// <summary>
    /// Free uses granted by the weapon effect. The prop methods spend these before touching the
    /// stored UserData counts, and the buttons show the sum of both. GetWeaponPropNums resets the
    /// speed and shuriken values per match.
    /// </summary>
    public int Weapon_SpeedNum;
    public int Weapon_ShurikenNum;
    public int Weapon_SmokeNum;
    /// <summary>
    /// Result character animation. PVPGameOver resets it and plays "win" or "lose", and the
    /// animation's Complete event is what opens the matching result panel.
    /// </summary>
    public SkeletonGraphic sgp;
    public Image ClickImage;
    public List<Sprite> ClickSprite;

    public GameObject ShowKnifeAniObj;
    public GameObject KnifeParent;

    /// <summary>
    /// Guide pages for steps 2 to 5. Steps 2 to 4 are shown at match start by UpdateGameStartGuide,
    /// and step 5 is shown on a win by UpdateGameWinGuide.
    /// </summary>
    public GameObject guideStep2;
    public GameObject guideStep3;
    public GameObject guideStep4;
    public GameObject guideStep5;
    /// <summary>
    /// Runs GameContral.FitScreen on the return button's parent, the match background and LjText's
    /// parent once, before Start wires any button.
    /// </summary>
    private void Awake()
    {
        UnitySingleton<GameContral>.This.FitScreen(ReturnBtn.transform.parent);
        UnitySingleton<GameContral>.This.FitScreen(PvpBg.transform);
        UnitySingleton<GameContral>.This.FitScreen(LjText.transform.parent);
    }
    private void OnEnable()
    {

    }
    /// <summary>
    /// Deferred extra rewards. ShowWinPanel and ShowFailPanel clear this list and refill it. Each
    /// lambda captures a variable declared in its own loop pass, so it grants exactly the amount
    /// shown in its slot. Nothing in it runs unless the extra-reward button's first OpenVideo
    /// callback fires.
    /// </summary>
    List<UnityAction> ReceiveExtraRewardAction = new List<UnityAction>();
    // Start is called before the first frame update
    void Start()
    {
        // The return button only shows the exit panel. The match keeps its current state until
        // that panel acts.
        ReturnBtn.onClick.AddListener(() => {
            UnitySingleton<UiManager>.This.ExitPanelUi.SetActive(true);
        });
        PvpReturnBtn.onClick.AddListener(NoThanksToMain);
        // Extra-reward handler. It first hides guide step 5, then uses "extra_mfzs" after a win
        // and "fast_mfzs" after a loss, which are the same keys the result panels pass to
        // CheckAdReady. Only the first callback runs the queued rewards. The other two show a tip
        // and return to the main panel without them.
        PvpReceiveExtraBtn.onClick.AddListener(() => {
            OnGuideGameWinClickNext();


            MD.AddMd("self_pk_money", "level_id", "0");
            // PvpRank has been fixed by PVPGameOver from the final scores before this button can
            // be pressed, so it matches the panel that was shown.
            if (gm.PvpRank == 1)
            {
                AD.OpenVideo("extra_mfzs", () =>
                {
                    // The null-conditional Invoke skips null entries. The list holds only what the
                    // last result panel queued, because each panel clears it before adding.
                    for (int i = 0; i < ReceiveExtraRewardAction.Count; i++)
                    {
                        ReceiveExtraRewardAction[i]?.Invoke();
                    }
                    ReturnMain();
                }, () => {
                    UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
                    ReturnMain();
                }, () => {
                    UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
                    ReturnMain();
                });

            }
            else
            {
                AD.OpenVideo("fast_mfzs", () =>
                {
                    for (int i = 0; i < ReceiveExtraRewardAction.Count; i++)
                    {
                        ReceiveExtraRewardAction[i]?.Invoke();
                    }
                    ReturnMain();
                }, () => {
                    UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
                    ReturnMain();
                }, () => {
                    UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
                    ReturnMain();
                });
            }
        });
        // The prop buttons call the methods directly. Whether each button is visible and
        // interactable is decided by the update...BtnStatue methods.
        speedBtn.onClick.AddListener(Speed);

        shurikenBtn.onClick.AddListener(shuriken);

        SmokeBtn.onClick.AddListener(Smoke);
    }

    /// <summary>
    /// 游戏开始时，指引进度
    /// </summary>
    public void UpdateGameStartGuide()
    {



        // Advances the start guide by one step per call, and only while Guide is 1, 2 or 3. Each
        // step pauses play, shows its page and stores the next value. OnGuideClickNext calls this
        // again, so starting from 1 the pages chain like this: step 2 shows and Guide becomes 2;
        // clicking shows step 3 and Guide becomes 3; clicking shows step 4 and Guide becomes 4;
        // the next click matches no branch, so play resumes. If there is no "Guide" key, nothing
        // happens.
        if (PlayerPrefs.HasKey("Guide"))
        {
            if (PlayerPrefs.GetInt("Guide") == 1)
            {
                // timeScale 0 freezes scaled time only. The real-time coroutines keep running, so
                // the Stoping state is what GameCountDown and AiPlayerAddScore check to hold the
                // clock and the opponent.
                Time.timeScale = 0;
                UnitySingleton<GameContral>.This.gameState = GameState.Stoping;

                MD.AddMd("lead_play2_show");
                guideStep2.SetActive(true);
                PlayerPrefs.SetInt("Guide", 2);
            }
            else if (PlayerPrefs.GetInt("Guide") == 2)
            {
                Time.timeScale = 0;
                UnitySingleton<GameContral>.This.gameState = GameState.Stoping;
                MD.AddMd("lead_play3_show");
                guideStep3.SetActive(true);
                PlayerPrefs.SetInt("Guide", 3);
            }
            else if (PlayerPrefs.GetInt("Guide") == 3)
            {
                MD.AddMd("lead_play4_show");
                Time.timeScale = 0;
                UnitySingleton<GameContral>.This.gameState = GameState.Stoping;
                guideStep4.SetActive(true);
                PlayerPrefs.SetInt("Guide", 4);
            }
        }
    }




    /// <summary>
    /// 游戏胜利时，指引进度
    /// </summary>
    public void UpdateGameWinGuide()
    {
        // Step 5 is reachable only from Guide 4 and then stores 5, so it shows at most once, on
        // the first win after the start guide finishes.
        if (PlayerPrefs.HasKey("Guide"))
        {
            if (PlayerPrefs.GetInt("Guide") == 4)
            {

                MD.AddMd("lead_play5_show");
                guideStep5.SetActive(true);
                PlayerPrefs.SetInt("Guide", 5);
            }

        }
    }

    /// <summary>
    /// 游戏胜利时，指引 点击下一步
    /// </summary>
    public void OnGuideGameWinClickNext()
    {
        // The DataPrefabs key makes the MD.AddMd call happen once for as long as that key is
        // stored. Hiding step 5 happens on every call, including calls from the extra-reward
        // button when the page was never shown.
        if (!DataPrefabs.HasKey("Event_lead_play5_click"))
        {
            MD.AddMd("lead_play5_click");
            DataPrefabs.SetString("Event_lead_play5_click", "Event_lead_play5_click");
        }
        guideStep5.SetActive(false);
    }

    /// <summary>
    /// 点击指引页的下一步按钮
    /// </summary>
    public void OnGuideClickNext()
    {
        // These checks read Guide before UpdateGameStartGuide raises it at the end of this method,
        // so the value is the step being dismissed. Moving the UpdateGameStartGuide call earlier
        // would record the click under the next step.
        if (!DataPrefabs.HasKey("Event_lead_play2_click") && PlayerPrefs.GetInt("Guide")==2)
        {
            MD.AddMd("lead_play2_click");
            DataPrefabs.SetString("Event_lead_play2_click", "Event_lead_play2_click");
        }
        if (!DataPrefabs.HasKey("Event_lead_play3_click") && PlayerPrefs.GetInt("Guide")==3)
        {
            MD.AddMd("lead_play3_click");
            DataPrefabs.SetString("Event_lead_play3_click", "Event_lead_play3_click");
        } 
        if (!DataPrefabs.HasKey("Event_lead_play4_click") && PlayerPrefs.GetInt("Guide")==4)
        {
            MD.AddMd("lead_play4_click");
            DataPrefabs.SetString("Event_lead_play4_click", "Event_lead_play4_click");
        }

        // Resumes scaled time and the Playing state before hiding every start-guide page. The call
        // that follows may pause again at once to show the next page.
        Time.timeScale = 1;
        UnitySingleton<GameContral>.This.gameState = GameState.Playing;
        guideStep2.SetActive(false);
        guideStep3.SetActive(false);
        guideStep4.SetActive(false);
        UpdateGameStartGuide();
    }



    // Update is called once per frame
    void Update()
    {
        // offlineTime is refreshed by UpdateMyScore, MatchCountdown and PvpGameStart, so this
        // measures real seconds since the player last scored or the match started. It is checked
        // only while the game state is Playing.
        if (UnitySingleton<GameContral>.This.gameState == GameState.Playing)
        {
            if (Time.realtimeSinceStartup - offlineTime > offlineMaxTime)
            {
                if (!isOffine)
                {
                }
            }



        }
    }

    /// <summary>
    /// 更新我的分数
    /// </summary>
    /// <param name="score"></param>
    public void UpdateMyScore(int score = 0)
    {
        // With the Score weapon effect, points are multiplied and then truncated. For example, 3
        // points with effectNum 1.5 gives (int)4.5 = 4.
        if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.Score)
        {
            UserData.gameInfo.GameScore += (int)(score * UnitySingleton<UiManager>.This.effectNum);
        }
        else
        {
            UserData.gameInfo.GameScore += score;
        }
        MyScore.text = UserData.gameInfo.GameScore.ToString();

        // Every score update, including the zero call from ShowPvpUi, refreshes the real-time
        // activity stamp.
        offlineTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// 显示对战界面
    /// </summary>
    public void ShowPvpUi()
    {

        // Sets up a new match. gm.DesFruitCon runs first, then any shuriken objects left from the
        // previous match under gameInfoUi.shurikenParent are hidden.
        GameInfo.gameObject.SetActive(true);
        gm.DesFruitCon();

        for (int i = 0; i < UnitySingleton<UiManager>.This.gameInfoUi.shurikenParent.childCount; i++)
        {
            UnitySingleton<UiManager>.This.gameInfoUi.shurikenParent.GetChild(i).gameObject.SetActive(false);
        }

        GameTimeText.text = GameCountdownTime + "s";
        GameTimeSlider.fillAmount = 1;
        LayoutRebuilder.ForceRebuildLayoutImmediate(PvpGameTime);

        // Per-match counters and the offline flag are cleared here, before the countdown starts
        // anything that reads them.
        gm.ljTimes = 0;
        showLjNum = 0;
        offlineTime = Time.realtimeSinceStartup;
        isOffine = false;
        // All three prop buttons stay hidden during the countdown. PvpGameStart decides their
        // visibility through the update...BtnStatue methods.
        shurikenBtn.gameObject.SetActive(false);
        SmokeBtn.gameObject.SetActive(false);
        speedBtn.gameObject.SetActive(false);

        UnitySingleton<UiManager>.This.gameInfoUi.speedBtn.interactable = false;
        UnitySingleton<UiManager>.This.gameInfoUi.shurikenBtn.interactable = false;
        gameObject.SetActive(true);
        PvpBg.gameObject.SetActive(true);
        PVPOver.gameObject.SetActive(false);
        // Restarts the three-step countdown. The match length comes from PvpTime cast to int, so a
        // value such as 59.9 becomes 59 seconds.
        CountdownTime = 3;
        GameCountdownTime = (int)UserData.gameInfo.PvpTime;
        GameTimeText.text = GameCountdownTime + "s";
        LayoutRebuilder.ForceRebuildLayoutImmediate(PvpGameTime);
        // The score is zeroed before LastScore copies it, so the first opponent step sees no
        // change. UpdateMyScore(0) then redraws the score text and refreshes offlineTime without
        // adding points.
        UserData.gameInfo.GameScore = 0;
        LastScore = UserData.gameInfo.GameScore;

        UpdateMyScore(0);

        // MatchCountdown shows the first digit at once, and each further step runs after one real
        // second.
        this.StartCoroutine(MatchCountdown());

        // Tweens a local value from 1 to 0 over 3 seconds and copies it into StartTime's fill,
        // draining the image across the three countdown steps.
        float number = 1f;
        DOTween.To(() => number, x => number = x, 0f, 3f).
            OnUpdate(() =>
            {
                StartTime.fillAmount = number;
            });
        // InitRank fills both player cards. It has to run after GameScore is reset, because
        // InitInfo writes that score into the card.
        InitRank();
        Debug_ger.LogError("UserData.GuideStep:" + UserData.guideStep);



    }


    /// <summary>
    /// 初始化玩家信息
    /// </summary>
    void InitInfo()
    {

        // Fills the player's own card from the user profile and the current head sprite, and hides
        // the speed and offline markers left over from a previous match.
        MySelf.Find("Head/Name").GetComponent<Text>().text = UserData.userInfo.nickName;
        MySelf.Find("Head").GetComponent<Image>().sprite = UnitySingleton<UiManager>.This.head.sprite;

        MySelf.Find("Score").GetComponent<Text>().text = UserData.gameInfo.GameScore.ToString();
        MySelf.Find("Speed").gameObject.SetActive(false);
        MySelf.Find("Offline").gameObject.SetActive(false);


        // Resets the weapon-granted prop counts here, so they are set before PvpGameStart
        // refreshes the buttons.
        GetWeaponPropNums();


    }

    /// <summary>
    /// 对局开始倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator MatchCountdown()
    {
        // One countdown step per coroutine. Each run shows the child named after CountdownTime,
        // waits one real second, lowers the count and then either starts a new run or starts the
        // match. Starting from 3, the digits "3", "2" and "1" are shown, and about three seconds
        // later PvpGameStart runs.
        offlineTime = Time.realtimeSinceStartup;
        StartTime.gameObject.SetActive(true);
        for (int i = 0; i < StartTime.transform.childCount; i++)
        {
            StartTime.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Find returns null if there is no child named after the current count, so a missing digit
        // object throws here.
        StartTime.transform.Find(CountdownTime.ToString()).gameObject.SetActive(true);

        // Uses real-time waiting, so timeScale changes do not slow the countdown.
        yield return new WaitForSecondsRealtime(1);


        // At 0, every digit and the image are hidden before the match starts, so nothing is left
        // on screen.
        CountdownTime--;
        if (CountdownTime == 0)
        {
            for (int i = 0; i < StartTime.transform.childCount; i++)
            {
                StartTime.transform.GetChild(i).gameObject.SetActive(false);
            }
            StartTime.gameObject.SetActive(false);
            PvpGameStart();

        }
        else
        {
            this.StartCoroutine(MatchCountdown());
        }
    }

    /// <summary>
    /// Starts the match in a fixed order: the buttons are refreshed, GameContral.StartGame runs,
    /// then the match clock, then the rank choice and opponent loop, then the AI props. The guide
    /// comes last, so a guide pause lands on coroutines that already honour the Stoping state.
    /// </summary>
    void PvpGameStart()
    {
        MD.AddMd("self_pk_enter", "level_id", "2");
        offlineTime = Time.realtimeSinceStartup;
        updateShurikenBtnStatue();
        updateSpeedBtnStatue();
        updateSmokeBtnStatue();
        StartTime.transform.gameObject.SetActive(false);
        // The game state is set through GameContral.StartGame. The coroutines started after this
        // line each check that state to decide whether to act.
        UnitySingleton<GameContral>.This.StartGame();
        this.StartCoroutine(GameCountDown());
        // SetRank also starts the opponent score loop, so the intended ranks exist before its
        // first step.
        SetRank();
        AiUseSpeed();
        AiUseSmoke();

        // May pause play immediately with the next start-guide page. The clock and the opponent
        // then wait until OnGuideClickNext restores Playing.
        UpdateGameStartGuide();
    }
    /// <summary>
    /// 初始化排名
    /// </summary>
    void InitRank()
    {
        InitInfo();

        // The opponent card uses PlayerInfos[0] only, so that list needs at least one entry before
        // a match is shown.
        Player.Find("Head/Name").GetComponent<Text>().text = UserData.gameInfo.PlayerInfos[0].name;
        Player.Find("Head").GetComponent<Image>().sprite = UserData.gameInfo.PlayerInfos[0].icon;

        Player.Find("Score").GetComponent<Text>().text = UserData.gameInfo.PlayerInfos[0].score.ToString();
        Player.Find("Speed").gameObject.SetActive(false);
        Player.Find("Offline").gameObject.SetActive(false);
    }



    /// <summary>
    /// AI排名
    /// </summary>
    void SetRank()
    {
        // Looks up the tuning row by UserData.CurDan, so BePromotedDatas needs an entry for the
        // current dan.
        BePromotedData curBePromotedData = ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan];
        // Integer Random.Range(0, 100) yields 0..99, and the test uses <=. A WinRate of 30
        // therefore passes for 31 of the 100 values, which makes the player the intended winner
        // 31% of the time; 99 or above always passes.
        int RandomNum = Random.Range(0, 100);
        // These ranks are only targets that steer AiPlayerAddScore. PVPGameOver later replaces
        // them with ranks taken from the final scores.
        if (RandomNum <= curBePromotedData.WinRate)
        {
            gm.PvpRank = 1;
            UserData.gameInfo.PlayerInfos[0].Rank = 2;
        }
        else
        {
            UserData.gameInfo.PlayerInfos[0].Rank = 1;
            gm.PvpRank = 2;
        }
        // Starts the opponent loop once per match; the loop keeps itself going by restarting after
        // each wait.
        StartCoroutine(AiPlayerAddScore());
    }


    /// <summary>
    /// AI 加分
    /// </summary>
    IEnumerator AiPlayerAddScore()
    {

        // While a guide page holds the game in Stoping, this step waits in place instead of ending
        // the loop.
        if (UnitySingleton<GameContral>.This.gameState == GameState.Stoping)
        {//暂停时等到继续
            yield return new WaitUntil(() => UnitySingleton<GameContral>.This.gameState != GameState.Stoping);
        }
        // Any state other than Playing ends the loop for good. This is how PVPGameOver's Over
        // state and a return to the menu stop it.
        if (UnitySingleton<GameContral>.This.gameState != GameState.Playing)
        {
            yield break;
        }

        // With one second or less left, the opponent stops changing, so its score is fixed before
        // the clock runs out.
        if (GameCountdownTime <= 1)
        {
            yield break;
        }
        // An offline opponent ends the match with 0 points and the Offline marker, and the loop
        // does not restart.
        if (isOffine)
        {
            UserData.gameInfo.PlayerInfos[0].score = 0;
            PlayerScore.text = UserData.gameInfo.PlayerInfos[0].score.ToString();
            Player.Find("Offline").gameObject.SetActive(true);
            yield break;
        }

        // Default is a 2-second pause between steps. leadingRate is the margin, as a fraction of
        // the player's score, that the opponent aims to be ahead or behind.
        float waitTime = 2;//等待时间
        float leadingRate = 0.2f;//领先比率

        // A lower rank number is the better place, so this branch runs when the opponent is meant
        // to win. SetRank only assigns ranks 1 and 2, so leadingRate here is 0.25.
        int rank = UserData.gameInfo.PlayerInfos[0].Rank;
        if (rank < gm.PvpRank)
        {

            switch (rank)
            {
                case 1:
                    leadingRate = 0.25f;
                    break;
                case 2:
                    leadingRate = 0.2f;
                    break;
                case 3:
                    leadingRate = 0.1f;
                    break;
                case 4:
                    leadingRate = 0.05f;
                    break;
            }
            // While the player has no points, the opponent gains 3..7 points (integer range, upper
            // bound exclusive). The new waitTime applies to the pause after this step.
            if (UserData.gameInfo.GameScore == 0)//玩家没分
            {
                waitTime = Random.Range(0.8f, 3);

                UserData.gameInfo.PlayerInfos[0].score += Random.Range(3, 8);
            }
            else if (UserData.gameInfo.PlayerInfos[0].score <= UserData.gameInfo.GameScore)
            {
                if (GameCountdownTime > 3)//剩余时间大于3 跑快点
                {
                    waitTime = Random.Range(0.8f, 1.2f);
                }
                else
                {
                    waitTime = Random.Range(0.8f, 3);
                }
                // For example, player 20, opponent 15, rate 0.25: the gain is (int)25 = 25, so the
                // opponent reaches 40.
                UserData.gameInfo.PlayerInfos[0].score += (int)(UserData.gameInfo.GameScore * (1 + leadingRate));
            }
            else
            {//玩家与分数较高
                // The opponent is already ahead and the player has not scored since the last step.
                // The wait stays at the 2-second default.
                if (LastScore == UserData.gameInfo.GameScore)
                {
                    // Already 25% ahead: a small 1..2 bump. Otherwise it adds the full player
                    // score times 1.25; for example, opponent 22 against player 20 is below 25, so
                    // it gains 25 and reaches 47.
                    if (UserData.gameInfo.PlayerInfos[0].score >= UserData.gameInfo.GameScore * (1 + leadingRate))
                    {
                        UserData.gameInfo.PlayerInfos[0].score += Random.Range(1, 3);
                    }
                    else
                    {
                        UserData.gameInfo.PlayerInfos[0].score += (int)(UserData.gameInfo.GameScore * (1 + leadingRate));
                    }
                }
                else
                {
                    // The player scored since the last step. The wait shortens to a random 0.8..3
                    // seconds. When the margin is already met, the opponent gains 1..5; otherwise
                    // its score is set exactly to the target.
                    waitTime = Random.Range(0.8f, 3);
                    if (UserData.gameInfo.PlayerInfos[0].score >= UserData.gameInfo.GameScore * (1 + leadingRate))
                    {
                        UserData.gameInfo.PlayerInfos[0].score += Random.Range(1, 6);
                    }
                    else
                    {
                        // For example, player 20 and opponent 22 with rate 0.25 sets the opponent
                        // to (int)25 = 25.
                        UserData.gameInfo.PlayerInfos[0].score = (int)(UserData.gameInfo.GameScore * (1 + leadingRate));
                    }
                }
            }
        }
        else if (rank > gm.PvpRank)
        {

            // This check needs both conditions: the opponent ahead of the player and isOffine set.
            // It then ends the loop with the opponent at 0.
            if (UserData.gameInfo.PlayerInfos[0].score > UserData.gameInfo.GameScore && isOffine)
            {
                UserData.gameInfo.PlayerInfos[0].score = 0;
                PlayerScore.text = UserData.gameInfo.PlayerInfos[0].score.ToString();
                Player.Find("Offline").gameObject.SetActive(true);
                yield break;
            }

            // Rates 2 to 5 give how far below the player the trailing opponent aims to stay.
            switch (rank)
            {
                case 2:
                    leadingRate = 0.1f;
                    break;
                case 3:
                    leadingRate = 0.15f;
                    break;
                case 4:
                    leadingRate = 0.2f;
                    break;
                case 5:
                    leadingRate = 0.25f;
                    break;


            }
            // A trailing opponent that is ahead gains only 1..2 points after a slow 2.5..4 second
            // wait.
            if (UserData.gameInfo.PlayerInfos[0].score > UserData.gameInfo.GameScore)
            {
                waitTime = Random.Range(2.5f, 4);

                UserData.gameInfo.PlayerInfos[0].score += Random.Range(1, 3);
            }
            else
            {
                // The player has not scored since the last step: slow pace. The opponent is raised
                // to (int)(player × (1 − rate)) when that is higher, otherwise it creeps up by
                // 1..2.
                if (LastScore == UserData.gameInfo.GameScore)
                {

                    waitTime = Random.Range(2.5f, 4);

                    // For example, player 30 and opponent 20 with rate 0.1: (int)27 − 20 = 7 > 0,
                    // so the opponent is set to 27. An opponent at 28 gives −1, so it gains 1..2
                    // instead.
                    if ((int)(UserData.gameInfo.GameScore * (1 - leadingRate)) - UserData.gameInfo.PlayerInfos[0].score <= 0)
                    {
                        UserData.gameInfo.PlayerInfos[0].score += Random.Range(1, 3);
                    }
                    else
                    {
                        UserData.gameInfo.PlayerInfos[0].score = (int)(UserData.gameInfo.GameScore * (1 - leadingRate));
                    }
                    Debug_ger.LogError("RanKPlayer[rank].score" + UserData.gameInfo.PlayerInfos[0].score);
                }
                else
                {
                    // The player scored: a faster random wait. The same 90% target applies, but
                    // the creep is 0..2 points, so it can be zero.
                    waitTime = Random.Range(0.8f, 3);
                    if ((int)(UserData.gameInfo.GameScore * (1 - leadingRate)) - UserData.gameInfo.PlayerInfos[0].score <= 0)
                    {
                        UserData.gameInfo.PlayerInfos[0].score += Random.Range(0, 3);
                    }
                    else
                    {
                        UserData.gameInfo.PlayerInfos[0].score = (int)(UserData.gameInfo.GameScore * (1 - leadingRate));
                    }
                }
            }
        }

        // Stored after all comparisons, so the next step can tell whether the player scored during
        // the coming wait.
        LastScore = UserData.gameInfo.GameScore;
        // Until PVPGameOver stores "NoFirstGame", each step resets the opponent to 0 after its
        // update. Since PVPGameOver awards rank 1 on ties, an opponent at 0 cannot beat the
        // player.
        if (!PlayerPrefs.HasKey("NoFirstGame"))
        {
            UserData.gameInfo.PlayerInfos[0].score = 0;
            PlayerScore.text = UserData.gameInfo.PlayerInfos[0].score.ToString();
        }
        else
        {
            PlayerScore.text = UserData.gameInfo.PlayerInfos[0].score.ToString();
        }



        // A trailing opponent stops here at one second left, without waiting. A leading opponent
        // is stopped by the check at the top of its next step.
        if (GameCountdownTime <= 1 && rank > gm.PvpRank)
            yield break;


        // Real-time wait, then a fresh coroutine runs the next step. The current one ends, so only
        // one opponent loop is active at a time.
        yield return new WaitForSecondsRealtime(waitTime);

        this.StartCoroutine(AiPlayerAddScore());

    }


    /// <summary>
    /// 游戏时间倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator GameCountDown()
    {
        // One clock tick per coroutine: it draws the time, waits one real second and then decides.
        GameTimeText.text = GameCountdownTime + "s";
        // The cast to float avoids integer division; 45 of 60 gives 0.75 rather than 0.
        GameTimeSlider.fillAmount = GameCountdownTime / (float)UserData.gameInfo.PvpTime;
        LayoutRebuilder.ForceRebuildLayoutImmediate(PvpGameTime);
        // Real-time waiting keeps the one-second tick even while a guide page sets timeScale to 0.
        yield return new WaitForSecondsRealtime(1);

        // The clock only moves while Playing; in any other state it keeps polling every second.
        // Deactivating this object, as ReturnMain and NoThanksToMain do, stops the loop, because
        // Unity ends a component's coroutines when its GameObject is disabled.
        if (UnitySingleton<GameContral>.This.gameState == GameState.Playing)
        {
            GameCountdownTime--;
            // The match ends one tick after "0s" is shown. With PvpTime 60, the clock shows 60
            // down to 0 and ends on the next second.
            if (GameCountdownTime < 0)
            {
                PvpOverAni.gameObject.SetActive(true);

                // The end animation plays first; PVPGameOver and hiding the animation run together
                // through Timer.Schedule with a 1.5 delay.
                Timer.Schedule(
                    this, 1.5f,
                    () =>
                    {
                        PVPGameOver();
                        PvpOverAni.gameObject.SetActive(false);
                    }, true
                );

                Debug_ger.LogError("GameOver");
            }
            else
            {
                this.StartCoroutine(GameCountDown());
            }
        }
        else
        {
            this.StartCoroutine(GameCountDown());
        }
    }



    /// <summary>
    /// 对战游戏结束
    /// </summary>
    public void PVPGameOver()
    {
        // Marks that the first match is over, which ends the zeroing of the opponent score in
        // AiPlayerAddScore for later matches.
        if (!PlayerPrefs.HasKey("NoFirstGame"))
        {
            PlayerPrefs.SetInt("NoFirstGame", 1);
        }
        // The no-thanks button is hidden now and shown again by a timer with a 3 delay. A separate
        // timer with a 0.5 delay runs AD.OpenPlaque.
        PvpReturnBtn.gameObject.SetActive(false);
        Timer.Schedule(UnitySingleton<UiManager>.This, 0.5f, () =>
        {
            AD.OpenPlaque("level_win");
        }, true);
        Timer.Schedule(UnitySingleton<UiManager>.This, 3f, () =>
        {
            PvpReturnBtn.gameObject.SetActive(true);
        }, true);

        LjText.transform.parent.gameObject.SetActive(false);
        CloseSpeed(true);
        // Setting Over ends the opponent loop at its next check and stops the AI speed and smoke
        // effects from acting, since each of them tests for Playing.
        UnitySingleton<GameContral>.This.gameState = GameState.Over;
        gm.DesFruitCon();

        PVPOver.gameObject.SetActive(true);
        SmokePicture.SetActive(false);
        // The final ranks come only from the scores; SetRank's targets are overwritten. A tie goes
        // to the player, because the opponent needs a strictly higher score.
        if (UserData.gameInfo.PlayerInfos[0].score > UserData.gameInfo.GameScore)
        {
            gm.PvpRank = 2;
            UserData.gameInfo.PlayerInfos[0].Rank = 1;
        }
        else
        {
            gm.PvpRank = 1;

            UserData.gameInfo.PlayerInfos[0].Rank = 2;
        }



        // All four result sections stay hidden until the result animation finishes and one result
        // method reveals its own pair.
        PVPOver.transform.Find("WinTitle").gameObject.SetActive(false);
        PVPOver.transform.Find("WinReward").gameObject.SetActive(false);
        PVPOver.transform.Find("FailTitle").gameObject.SetActive(false);
        PVPOver.transform.Find("FailReward").gameObject.SetActive(false);

        // Records the match under the current dan before the result panels can change CurDan.
        UnitySingleton<UiManager>.This.AddPvpHistory(UserData.CurDan, UserData.gameInfo.PlayerInfos[0]);
        UserData.LSPvpNum += 1;

        // Initialize(true) rebuilds the skeleton and its AnimationState, so the Complete handler
        // added below goes onto a fresh state instead of stacking on the previous match's. If
        // AnimationState is null, no animation plays and no result panel is opened from here.
        if (sgp.AnimationState != null)
        {
            sgp.Initialize(true);
            sgp.AnimationState.ClearTracks();
            sgp.Skeleton.SetToSetupPose();


        }

        // The win path plays "win" once, and its Complete event opens ShowWinPanel. The lose path
        // does the same with "lose" and ShowFailPanel.
        if (gm.PvpRank == 1)
        {

            MD.AddMd("self_pk_success", "level_id", "0");
            UnitySingleton<MusicManager>.This.playFirstSound();

            if (sgp.AnimationState != null)
            {
                sgp.AnimationState.SetAnimation(0, "win", false).Complete += (c) =>
                {
                    ShowWinPanel();
                };

            }
        }
        else
        {
            MD.AddMd("self_pk_success", "level_id", "1");
            UnitySingleton<MusicManager>.This.playSecendSound();
            if (sgp.AnimationState != null)
            {
                sgp.AnimationState.SetAnimation(0, "lose", false).Complete += (c) =>
                {
                    ShowFailPanel();
                };

            }

        }


    }
    /// <summary>
    /// 放弃奖励，返回主页
    /// </summary>
    public void NoThanksToMain()
    {
        // Same teardown as ReturnMain, with an added MD.AddMd call and AD.OpenPlaque call. The
        // rewards ShowWinPanel or ShowFailPanel already granted are kept; only the queued extras
        // are skipped.
        MD.AddMd("self_pk_money", "level_id", "1");
        AD.CloseMSG();
        AD.OpenPlaque("level_out");
        UserData.gameInfo.IsSpeed = false;
        SpeedAni.gameObject.SetActive(false);
        speedAiNmaeBg.gameObject.SetActive(false);
        // The NotPlay state and the deactivation that follows stop every coroutine this component
        // started, including any clock or AI loop still running.
        UnitySingleton<GameContral>.This.gameState = GameState.NotPlay;
        gm.DesFruitCon();
        gameObject.SetActive(false);
        PVPOver.gameObject.SetActive(false);
        PvpBg.gameObject.SetActive(false);
        speedBtn.gameObject.SetActive(false);
        UnitySingleton<UiManager>.This.ShowMainPanel();
    }

    /// <summary>
    /// 领取奖励，返回主页
    /// </summary>
    public void ReturnMain()
    {

        // Leaves the match screen: clears the opponent-speed flag and visuals, sets NotPlay,
        // deactivates this object (which stops its coroutines) and shows the main panel. It runs
        // from every callback of the extra-reward button.
        AD.CloseMSG();
        UserData.gameInfo.IsSpeed = false;
        SpeedAni.gameObject.SetActive(false);
        speedAiNmaeBg.gameObject.SetActive(false);
        UnitySingleton<GameContral>.This.gameState = GameState.NotPlay;
        gm.DesFruitCon();
        gameObject.SetActive(false);
        PVPOver.gameObject.SetActive(false);
        PvpBg.gameObject.SetActive(false);
        speedBtn.gameObject.SetActive(false);
        UnitySingleton<UiManager>.This.ShowMainPanel();
    }






    /// <summary>
    /// Schedules a single opponent speed-up at a random 5..20 real seconds, but only when the
    /// player's PlayerNinjutsuIds includes speedUp.
    /// </summary>
    void AiUseSpeed()
    {
        if (!UnitySingleton<UiManager>.This.PlayerNinjutsuIds.Contains((int)PropType.speedUp))
        {//玩家没有解锁加速
            return;
        }
        // Float Random.Range includes both ends. The name is read now, so the banner shows the
        // opponent active when this call ran.
        float time = Random.Range(5f, 20f);
        string _name = UserData.gameInfo.PlayerInfos[0].name;
        StartCoroutine(AiStartSpeed(time, _name));
    }

    IEnumerator AiStartSpeed(float time, string _name)
    {

        // The delay runs in real time, so time spent on a guide page counts toward it.
        yield return new WaitForSecondsRealtime(time);
        if (isOffine)
        {
            Debug_ger.LogError("加速的玩家已离线：" + _name);
            yield break;
        }
        if (UnitySingleton<GameContral>.This.gameState == GameState.Playing)
        {
            // ShowSpeed(false) sets IsSpeed and shows the opponent speed animation and banner;
            // after 10 real seconds, CloseSpeed(false) clears them if play is still on.
            ShowSpeed(false);


            speedAiNmaeBg.transform.Find("Bg/speedAiNmae").GetComponent<Text>().text = _name + "使用了加速道具";
            LayoutRebuilder.ForceRebuildLayoutImmediate(speedAiNmaeBg.transform.Find("Bg").GetComponent<RectTransform>());
            // If the match ends during these 10 seconds, the close is skipped here. PVPGameOver's
            // CloseSpeed(true) and the return-to-menu methods clear the same objects.
            yield return new WaitForSecondsRealtime(10);
            if (UnitySingleton<GameContral>.This.gameState == GameState.Playing)
            {
                CloseSpeed(false);
            }
        }

    }

    /// <summary>
    /// Schedules one opponent smoke at a random 3..25 real seconds, only when PlayerNinjutsuIds
    /// includes smoke.
    /// </summary>
    void AiUseSmoke()
    {
        if (!UnitySingleton<UiManager>.This.PlayerNinjutsuIds.Contains((int)PropType.smoke))
        {//玩家没有解锁烟雾弹
            return;
        }
        float time = Random.Range(3f, 25f);
        string _name = UserData.gameInfo.PlayerInfos[0].name;
        StartCoroutine(AiStartSmoke(time, _name));
    }

    IEnumerator AiStartSmoke(float time, string _name)
    {

        yield return new WaitForSecondsRealtime(time);
        if (isOffine)
        {
            Debug_ger.LogError("加速的玩家已离线：" + _name);
            yield break;
        }
        if (UnitySingleton<GameContral>.This.gameState == GameState.Playing)
        {

            speedAiNmaeBg.transform.Find("Bg/speedAiNmae").GetComponent<Text>().text = _name + "使用了烟雾弹道具";
            LayoutRebuilder.ForceRebuildLayoutImmediate(speedAiNmaeBg.transform.Find("Bg").GetComponent<RectTransform>());

            // The smoke overlay stays for 2 real seconds. It is also hidden by PVPGameOver and by
            // every updateSmokeBtnStatue call.
            SmokePicture.SetActive(true);
            yield return new WaitForSecondsRealtime(2);
            if (UnitySingleton<GameContral>.This.gameState == GameState.Playing)
            {
                SmokePicture.SetActive(false);
            }
        }
    }




    /// <summary>
    /// 获取道具
    /// </summary>
    void GetWeaponPropNums()
    {
        //武器会影响到道具
        Weapon_SpeedNum = 0;
        // Speed and shuriken free uses are reset to 0 and then granted by the weapon effect:
        // speedUp gives one speed, shuriken gives one shuriken, speedUpshuriken gives one of each,
        // and any other effect gives none.
        Weapon_ShurikenNum = 0;
        switch (UnitySingleton<UiManager>.This.effectType)
        {

            case WeaponEffectType.speedUp:
                Weapon_SpeedNum = 1;
                break;
            case WeaponEffectType.shuriken:
                Weapon_ShurikenNum = 1;
                break;
            case WeaponEffectType.speedUpshuriken:
                Weapon_SpeedNum = 1;
                Weapon_ShurikenNum = 1;
                break;
        }

    }



    /// <summary>
    /// 加速道具
    /// </summary>
    void Speed()
    {
        // isSpeed blocks a second use while the 10-unit timer is running.
        if (isSpeed)
            return;
        MD.AddMd("self_props_play", "level_id", "2");


        MD.AddMd("self_pk_props", "type_id", "2");
        UnitySingleton<MusicManager>.This.playSpeedSound();
        speedBtn.interactable = false;
        ShowSpeed(true);
        // The flag is set before the button refresh, so the refresh shows the button disabled with
        // its count hidden. The count spent below is shown when the timer refreshes the button
        // again.
        isSpeed = true;
        updateSpeedBtnStatue();
        // When the timer fires, the flag and the own speed marker are cleared and the button is
        // refreshed.
        Timer.Schedule(this, 10, () =>
        {
            isSpeed = false;
            CloseSpeed(true);
            updateSpeedBtnStatue();
        }, true);
        // Weapon-granted uses are spent first. The stored count is lowered only when none are
        // left, and it is clamped at 0.
        if (Weapon_SpeedNum > 0)
        {
            Weapon_SpeedNum--;
        }
        else
        {
            UserData.SpeedNums--;
            if (UserData.SpeedNums <= 0)
            {
                UserData.SpeedNums = 0;
            }
        }
    }

    /// <summary>
    /// 手里剑道具
    /// </summary>
    void shuriken()
    {
        // Once isShurik is set, later presses return here.
        if (isShurik)
            return;
        MD.AddMd("self_props_play", "level_id", "1");
        // The use is wrapped in an action, so it can run at once or later as the success callback
        // of AD.OpenVideo.
        System.Action action = () =>
        {
            MD.AddMd("self_pk_props", "type_id", "1");
            UnitySingleton<MusicManager>.This.playShurikSound();
            shurikenBtn.interactable = false;//按钮不可点击


            //播放两个手里剑的动画
            shurikenParent.transform.Find("shurikenAni1").gameObject.SetActive(true);
            // Each of the two Spine objects plays "animation" once. On Complete, the animation
            // object is hidden and its paired shuriken object is shown after KnifeSpriteChange.
            // The child names must match, or Find returns null.
            shurikenParent.transform.Find("shurikenAni1").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
            shurikenParent.transform.Find("shurikenAni1").GetComponent<SkeletonAnimation>().state.Complete += (c) =>
            {
                shurikenParent.transform.Find("shurikenAni1").gameObject.SetActive(false);
                shurikenParent.transform.Find("shuriken1").GetComponent<KnifeScript>().KnifeSpriteChange();
                shurikenParent.transform.Find("shuriken1").gameObject.SetActive(true);

            };
            shurikenParent.transform.Find("shurikenAni2").gameObject.SetActive(true);
            shurikenParent.transform.Find("shurikenAni2").GetComponent<SkeletonAnimation>().state.SetAnimation(0, "animation", false);
            shurikenParent.transform.Find("shurikenAni2").GetComponent<SkeletonAnimation>().state.Complete += (c) =>
            {
                shurikenParent.transform.Find("shurikenAni2").gameObject.SetActive(false);
                shurikenParent.transform.Find("shuriken2").GetComponent<KnifeScript>().KnifeSpriteChange();
                shurikenParent.transform.Find("shuriken2").gameObject.SetActive(true);

            };

            // As with Speed, weapon uses are spent before UserData.ShurikenNums, which is clamped
            // at 0.
            if (Weapon_ShurikenNum > 0)
            {
                Weapon_ShurikenNum--;
            }
            else
            {
                UserData.ShurikenNums--;
                if (UserData.ShurikenNums <= 0)
                {
                    UserData.ShurikenNums = 0;
                }
            }
            // The flag is set only when the action actually runs, so a video that fails in the
            // deferred path leaves the shuriken unused.
            isShurik = true;
        };

        // In GameType.NewFiled with no stored shurikens, the use waits for the first AD.OpenVideo
        // callback; the other two show a tip. In every other case the action runs at once.
        if (UnitySingleton<GameContral>.This.gameType == GameType.NewFiled)
        {
            if (UserData.ShurikenNums <= 0)
            {
                AD.OpenVideo("dj_mfzs", action, () =>
                {
                    UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
                }, () =>
                {
                    UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
                });
            }
            else
            {
                action?.Invoke();
            }
        }
        else
        {
            action?.Invoke();
        }
        // This runs right away, so in the deferred video path the button is refreshed before the
        // action has changed any count or flag.
        updateShurikenBtnStatue();
    }





    /// <summary>
    /// 显示加速
    /// </summary>
    /// <param name="MyselfUse">自己使用</param>
    void ShowSpeed(bool MyselfUse)
    {
        // The player's own use hides the opponent speed animation and banner, clears IsSpeed and
        // shows the Speed marker on MySelf. IsSpeed is only set true by the opponent path.
        if (MyselfUse)
        {
            UserData.gameInfo.IsSpeed = false;
            SpeedAni.gameObject.SetActive(false);
            speedAiNmaeBg.gameObject.SetActive(false);
            MySelf.Find("Speed").gameObject.SetActive(true);
        }
        else
        {
            UserData.gameInfo.IsSpeed = true;
            SpeedAni.gameObject.SetActive(true);
            speedAiNmaeBg.gameObject.SetActive(true);

        }
    }


    /// <summary>
    /// 关闭加速
    /// </summary>
    /// <param name="MyselfUse"></param>
    void CloseSpeed(bool MyselfUse)
    {
        // Both branches clear IsSpeed and hide the opponent visuals. The true branch also hides
        // the player's own Speed marker.
        if (MyselfUse)
        {
            UserData.gameInfo.IsSpeed = false;
            SpeedAni.gameObject.SetActive(false);
            speedAiNmaeBg.gameObject.SetActive(false);
            MySelf.Find("Speed").gameObject.SetActive(false);
        }
        else
        {
            UserData.gameInfo.IsSpeed = false;
            SpeedAni.gameObject.SetActive(false);
            speedAiNmaeBg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 烟雾道具
    /// </summary>
    void Smoke()
    {
        // Each press spends one smoke: weapon uses first, then the stored count clamped at 0. It
        // then refreshes the button, which also hides the smoke overlay.
        MD.AddMd("self_props_play", "level_id", "0");
        UnitySingleton<MusicManager>.This.playSmokeSound();
        if (Weapon_SmokeNum > 0)
        {
            Weapon_SmokeNum--;
        }
        else
        {
            UserData.SmokeNums--;
            if (UserData.SmokeNums <= 0)
            {
                UserData.SmokeNums = 0;
            }
        }
        updateSmokeBtnStatue();
    }

    /// <summary>
    /// 手里剑按钮
    /// </summary>
    public void updateShurikenBtnStatue()
    {
        // The button is shown only when NinjutsuIds contains shuriken. This check comes before any
        // count is read.
        if (!UnitySingleton<UiManager>.This.NinjutsuIds.Contains((int)PropType.shuriken))
        {
            shurikenBtn.gameObject.SetActive(false);
            return;
        }
        Debug_ger.LogError("UserData.ShurikenNums:" + UserData.ShurikenNums);
        shurikenBtn.gameObject.SetActive(true);


        // && binds tighter than ||, so this reads as isShurik || (no stored shurikens && no weapon
        // shurikens).
        if (isShurik || UserData.ShurikenNums <= 0 && Weapon_ShurikenNum <= 0)
        {
            shurikenBtn.interactable = false;
            shurikenBtn.transform.Find("shurikenNums").gameObject.SetActive(false);
            Debug_ger.LogError("isShurik:" + isShurik);
            if (!isShurik)
            {
                // In NewFiled with none stored and none used yet, the button is re-enabled without
                // a count, so a press goes to the video path in shuriken.
                if (UserData.ShurikenNums <= 0 && UnitySingleton<GameContral>.This.gameType == GameType.NewFiled)
                {
                    Debug_ger.LogError("GameContral.This.gameType:" + UnitySingleton<GameContral>.This.gameType);
                    shurikenBtn.interactable = true;
                    shurikenBtn.transform.Find("shurikenNums").gameObject.SetActive(false);
                }
            }
        }
        else
        {
            shurikenBtn.interactable = true;
            // The count shown is stored plus weapon uses; for example, 2 stored and 1 from the
            // weapon shows "3".
            shurikenBtn.transform.Find("shurikenNums").GetComponent<Text>().text = (UserData.ShurikenNums + Weapon_ShurikenNum).ToString();
            shurikenBtn.transform.Find("shurikenNums").gameObject.SetActive(true);
            shurikenBtn.transform.Find("Image").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新加速按钮状态
    /// </summary>
    public void updateSpeedBtnStatue()
    {
        // Same pattern as the shuriken button: hidden without the unlock, disabled while in use or
        // empty, otherwise enabled with the stored plus weapon total.
        if (!UnitySingleton<UiManager>.This.NinjutsuIds.Contains((int)PropType.speedUp))
        {
            speedBtn.gameObject.SetActive(false);
            return;
        }
        speedBtn.gameObject.SetActive(true);
        if (isSpeed || (UserData.SpeedNums <= 0 && Weapon_SpeedNum <= 0))
        {
            speedBtn.interactable = false;
            speedBtn.transform.Find("speedNums").gameObject.SetActive(false);
        }
        else
        {
            speedBtn.interactable = true;
            speedBtn.transform.Find("speedNums").GetComponent<Text>().text = (UserData.SpeedNums + Weapon_SpeedNum).ToString();
            speedBtn.transform.Find("speedNums").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 更新烟雾道具按钮状态
    /// </summary>
    public void updateSmokeBtnStatue()
    {
        // Hidden without the smoke unlock. Every call that gets past this check also hides the
        // smoke overlay, including the one Smoke makes after each press.
        if (!UnitySingleton<UiManager>.This.NinjutsuIds.Contains((int)PropType.smoke))
        {
            SmokeBtn.gameObject.SetActive(false);
            return;
        }
        // The count shown is UserData.SmokeNums plus Weapon_SmokeNum. The button stays enabled
        // while that total is above zero and isSmoke is false.
        SmokePicture.SetActive(false);
        SmokeBtn.gameObject.SetActive(true);
        if (isSmoke || (UserData.SmokeNums <= 0 && Weapon_SmokeNum <= 0))
        {
            SmokeBtn.interactable = false;
            SmokeBtn.transform.Find("SmokeNums").gameObject.SetActive(false);
        }
        else
        {
            SmokeBtn.interactable = true;
            SmokeBtn.transform.Find("SmokeNums").GetComponent<Text>().text = (UserData.SmokeNums + Weapon_SmokeNum).ToString();
            SmokeBtn.transform.Find("SmokeNums").gameObject.SetActive(true);
        }
    }

    public void ShowLj(int num)
    {



        // Cancels any pending hide timer named "ShowLj" before starting a new one. Repeated calls
        // therefore restart the 2-unit window: calls at 0 and 1.5 keep the number visible until
        // 3.5.
        showLjNum++;
        Timer.StopSchedule(UnitySingleton<UiManager>.This, "ShowLj");
        LjText.transform.parent.gameObject.SetActive(true);

        LjText.text = num + "";
        LayoutRebuilder.ForceRebuildLayoutImmediate(LjText.transform.parent.GetComponent<RectTransform>());
        // The timer is owned by UiManager and named "ShowLj", which is how the StopSchedule call
        // above finds it.
        Timer.StartSchedule(UnitySingleton<UiManager>.This, 2, () =>
        {

            LjText.transform.parent.gameObject.SetActive(false);

        }, "ShowLj", true);


    }


    public void ShowWinPanel()
    {

        // Shows guide step 5 only on the first win after the start guide reached step 4.
        UpdateGameWinGuide();

        // The key passed here matches the one the extra-reward button uses after a win.
        GARSABEXManager.instance.CheckAdReady("extra_mfzs", PvpReceiveExtraBtn.gameObject);
        BePromotedData curBePromotedData = ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan];
        // NeedExp is read before any dan change below, so promotion compares against the current
        // dan's threshold.
        int NeedExp = curBePromotedData.NeedExp;

        string[] WinExps = curBePromotedData.WinExp.Split('_');
        // WinExp is stored as "min_max" and rolled with an integer Random.Range, which excludes
        // the upper bound: "10_20" gives 10..19.
        int RandomNum = Random.Range(int.Parse(WinExps[0]), int.Parse(WinExps[1]));
        PVPOver.transform.Find("WinReward/CurReward/Exp/Text").GetComponent<Text>().text = "+" + RandomNum;
        // The experience is added at once, whether or not the extra reward is claimed.
        UserData.CurDanExp += RandomNum;



        // A box is granted only while the saved box count is below TreasureBoxMaxNum. On a win it
        // is added at once, not queued.
        if (UserData.saveGetTreasureBox.getTreasureBox.Count < UserData.TreasureBoxMaxNum)
        {
            PVPOver.transform.Find("WinReward/CurReward/Box").gameObject.SetActive(true);
            PvpRewardBoxData pvpRewardBoxData = ResourcesLoad.excelData.PvpRewardBoxDatas[UserData.CurDan];
            // Integer roll from 0 up to the weight total minus one. Because the tests use <=,
            // Copper gets one extra value: weights 50/30/20 give Copper 0..50 (51 values), Silver
            // 51..80 (30) and Gold 81..99 (19).
            int BoxRandom = Random.Range(0, pvpRewardBoxData.Copper + pvpRewardBoxData.Silver + pvpRewardBoxData.Gold);
            if (BoxRandom <= pvpRewardBoxData.Copper)
            {
                UnitySingleton<UiManager>.This.AddTreasureBox(TreasureBoxType.Copper);
                PVPOver.transform.Find("WinReward/CurReward/Box/Text").GetComponent<Text>().text = "初级宝箱";
            }
            else if (BoxRandom > pvpRewardBoxData.Copper && BoxRandom <= pvpRewardBoxData.Copper + pvpRewardBoxData.Silver)
            {
                UnitySingleton<UiManager>.This.AddTreasureBox(TreasureBoxType.Silver);
                PVPOver.transform.Find("WinReward/CurReward/Box/Text").GetComponent<Text>().text = "中级宝箱";
            }
            else
            {
                UnitySingleton<UiManager>.This.AddTreasureBox(TreasureBoxType.Gold);
                PVPOver.transform.Find("WinReward/CurReward/Box/Text").GetComponent<Text>().text = "高级宝箱";
            }
        }
        else
        {
            PVPOver.transform.Find("WinReward/CurReward/Box").gameObject.SetActive(false);
        }




        PvpRewardData pvpRewardData = ResourcesLoad.excelData.PvpRewardDatas[UserData.CurDan];
        // Each '_'-separated entry must be an integer, because int.Parse throws FormatException on
        // anything else and that would stop the rest of the panel from being set up.
        string[] types1 = pvpRewardData.RewrdTypes_1.Split('_');
        string[] rates1 = pvpRewardData.RewrdRates_1.Split('_');
        for (int i = 0; i < types1.Length; i++)
        {
            PvpAwardType awardType = (PvpAwardType)int.Parse(types1[i]);


            switch (awardType)
            {
                case PvpAwardType.none:
                    break;
                case PvpAwardType.RankScore:
                    break;
                case PvpAwardType.Ingot:
                    break;
                case PvpAwardType.Hb:
                    break;
                case PvpAwardType.shuriken_1:
                    break;
                case PvpAwardType.speedUp_1:
                    break;
                case PvpAwardType.SkinDebris_10_20:
                    break;
                case PvpAwardType.shuriken_2:
                    break;
                case PvpAwardType.speedUp_2:
                    break;
                case PvpAwardType.SkinDebris_30_50:
                    break;
                case PvpAwardType.shuriken_3:
                    break;
                case PvpAwardType.speedUp_3:
                    break;
                case PvpAwardType.SkinDebris_50_80:
                    break;
                case PvpAwardType.SkinDebris_100:
                    break;
            }
        }
        float HbNum = 0;
        float HbExtraNum = 0;
        // Takes the first Hb tier whose LimitHbNum is at or above the player's HbNum, so the tiers
        // must be listed in ascending order. With limits 10, 50 and 100 and HbNum 30, the second
        // tier is used. If no tier matches, both amounts stay 0.
        for (int i = 0; i < ResourcesLoad.excelData.PvpRewardHbNumDatas.Count; i++)
        {
            if (UserData.HbNum <= ResourcesLoad.excelData.PvpRewardHbNumDatas[i].LimitHbNum)
            {
                string[] HbNumStr = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdHbNum_1.Split('_');
                string[] HbExtraNumStr = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdExtraHbNum_1.Split('_');


                if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.RewarHb)
                {
                    // Ranges are "min_max" and parsed with the invariant culture, so a dot is
                    // always the decimal mark; float Random.Range includes both ends. The RewarHb
                    // weapon effect adds effectNum as a flat bonus to both rolls.
                    HbNum = Random.Range(float.Parse(HbNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbNumStr[1], CultureInfo.InvariantCulture)) + UnitySingleton<UiManager>.This.effectNum;
                    HbExtraNum = Random.Range(float.Parse(HbExtraNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbExtraNumStr[1], CultureInfo.InvariantCulture)) + UnitySingleton<UiManager>.This.effectNum;
                }
                else
                {
                    HbNum = Random.Range(float.Parse(HbNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbNumStr[1], CultureInfo.InvariantCulture));
                    HbExtraNum = Random.Range(float.Parse(HbExtraNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbExtraNumStr[1], CultureInfo.InvariantCulture));
                }
                break;
            }
        }
        // The label rounds to two decimals, while AddHbNum receives the unrounded value.
        PVPOver.transform.Find("WinReward/CurReward/Hb/Text").GetComponent<Text>().text = "+" + HbNum.ToString("F2");



        UnitySingleton<UiManager>.This.AddHbNum(HbNum);


        // Cleared here so a new result never runs extras queued for an earlier one.
        ReceiveExtraRewardAction.Clear();
        PvpRewardData ExtraReward = ResourcesLoad.excelData.PvpExtraRewardDatas[UserData.CurDan];
        string[] ExtraRewardTypes = ExtraReward.RewrdTypes_1.Split('_');
        string[] ExtraRewardRates = ExtraReward.RewrdRates_1.Split('_');


        // Count is the number of extra slots filled so far (ExtraReward0 to ExtraReward3), and the
        // loop stops once four are filled.
        int Count = 0;
        for (int i = 0; i < ExtraRewardTypes.Length; i++)
        {

            if (Count > 3)
                break;
            int RandomExtraReward = Random.Range(0, 100);
            // A real roll is made only while every earlier entry has been granted (Count equals
            // i). After the first missed roll, later entries roll 0 and pass whenever their rate
            // is 0 or more. For example, rates "50_30_100" with a first roll of 70 skip entry 0,
            // then fill slots 0 and 1 with entries 1 and 2.
            if (Count != i)
            {
                RandomExtraReward = 0;
            }

            // The roll is 0..99 and the test is <=, so a rate of 100 always passes and a rate of 0
            // passes only on a roll of 0.
            if (RandomExtraReward <= int.Parse(ExtraRewardRates[i]))
            {


                PvpAwardType awardType = (PvpAwardType)int.Parse(ExtraRewardTypes[i]);
                // The slot's current sprite is the fallback for award types that match no case
                // below.
                Sprite sprite = PVPOver.transform.Find("WinReward/ExtraReward/ExtraReward" + Count).GetComponent<Image>().sprite;
                float ExtraReward_Num = 0;
                switch (awardType)
                {

                    case PvpAwardType.Ingot:
                        // The first ingot extra ever offered is 0.3, and the key is written when
                        // the offer is shown, not when it is claimed. Later offers are Ecpm /
                        // 200000; for example, Ecpm 60000 gives 0.3.
                        if (!PlayerPrefs.HasKey("ECPMFrist"))
                        {
                            ExtraReward_Num = 0.3f;
                            PlayerPrefs.SetInt("ECPMFrist", 1);
                        }
                        else
                        {
                            ExtraReward_Num = UserData.Ecpm / 200000f;
                        }
                        UnityAction extra_Ingot = () =>
                        {
                            UserData.Ingot += ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Ingot);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/Ingot");
                        break;
                    case PvpAwardType.Hb:
                        ExtraReward_Num = HbExtraNum;
                        // The string round trip rounds to two decimals, so the amount claimed
                        // equals the "+x.xx" shown in the slot.
                        ExtraReward_Num = float.Parse(ExtraReward_Num.ToString("F2"));
                        UnityAction extra_Hb = () =>
                        {

                            UnitySingleton<UiManager>.This.AddHbNum(ExtraReward_Num);
                        };
                        ReceiveExtraRewardAction.Add(extra_Hb);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/Hb");
                        break;
                    case PvpAwardType.shuriken_1:
                        ExtraReward_Num = 1;
                        UnityAction extra_Shuriken_1 = () =>
                        {
                            UserData.ShurikenNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Shuriken_1);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
                        break;
                    case PvpAwardType.speedUp_1:
                        ExtraReward_Num = 1;
                        UnityAction extra_Speed_1 = () =>
                        {
                            UserData.SpeedNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Speed_1);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
                        break;
                    case PvpAwardType.SkinDebris_10_20:
                        // 10..19 points, times effectNum truncated when the SkinDebris weapon
                        // effect is active; for example, 15 × 1.5 = 22.5 becomes 22. The 30_50,
                        // 50_80 and 100 cases below follow the same rule.
                        ExtraReward_Num = Random.Range(10, 20);
                        if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.SkinDebris)
                        {
                            ExtraReward_Num = (int)(ExtraReward_Num * UnitySingleton<UiManager>.This.effectNum);
                        }
                        UnityAction extra_SkinDebris_10_20 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_10_20);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;

                    case PvpAwardType.shuriken_2:
                        ExtraReward_Num = 2;
                        UnityAction extra_Shuriken_2 = () =>
                        {
                            UserData.ShurikenNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Shuriken_2);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
                        break;
                    case PvpAwardType.speedUp_2:
                        ExtraReward_Num = 2;
                        UnityAction extra_Speed_2 = () =>
                        {
                            UserData.SpeedNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Speed_2);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
                        break;
                    case PvpAwardType.SkinDebris_30_50:
                        ExtraReward_Num = Random.Range(30, 50);
                        if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.SkinDebris)
                        {
                            ExtraReward_Num = (int)(ExtraReward_Num * UnitySingleton<UiManager>.This.effectNum);
                        }
                        UnityAction extra_SkinDebris_30_50 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_30_50);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;
                    case PvpAwardType.shuriken_3:
                        ExtraReward_Num = 3;
                        UnityAction extra_Shuriken_3 = () =>
                        {
                            UserData.ShurikenNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Shuriken_3);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
                        break;
                    case PvpAwardType.speedUp_3:
                        ExtraReward_Num = 3;
                        UnityAction extra_Speed_3 = () =>
                        {
                            UserData.SpeedNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Speed_3);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
                        break;
                    case PvpAwardType.SkinDebris_50_80:
                        ExtraReward_Num = Random.Range(50, 80);
                        if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.SkinDebris)
                        {
                            ExtraReward_Num = (int)(ExtraReward_Num * UnitySingleton<UiManager>.This.effectNum);
                        }
                        UnityAction extra_SkinDebris_50_80 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_50_80);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;
                    case PvpAwardType.SkinDebris_100:
                        ExtraReward_Num = 100;
                        if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.SkinDebris)
                        {
                            ExtraReward_Num = (int)(ExtraReward_Num * UnitySingleton<UiManager>.This.effectNum);
                        }
                        UnityAction extra_SkinDebris_100 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_100);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;

                }

                // Icon and amount go into the slot numbered by Count, so the granted entries fill
                // slots from 0 upward with no gaps.
                PVPOver.transform.Find("WinReward/ExtraReward/ExtraReward" + Count + "/icon").GetComponent<Image>().sprite = sprite;
                PVPOver.transform.Find("WinReward/ExtraReward/ExtraReward" + Count + "/Text").GetComponent<Text>().text = "+" + ExtraReward_Num;
                Count++;

                Debug_ger.LogError("n:" + Count);
            }

        }


        // Promotion resets experience to 0 instead of keeping the surplus: NeedExp 100, current 95
        // + 15 = 110 moves to the next dan with 0. Only one dan is gained per win.
        if (UserData.CurDanExp >= NeedExp)
        {
            UserData.CurDanExp = 0;
            UserData.CurDan++;
            // The new dan is reported in groups of three: dans 0..2 send "0", dans 3..5 send "1",
            // and so on up to "5" for 15..17. Dans of 18 or higher send no level-up event.
            if (UserData.CurDan >= 0 && UserData.CurDan < 3)
            {
                MD.AddMd("self_level_up", "level_id", "0");
            }
            else if (UserData.CurDan >= 3 && UserData.CurDan < 6)
            {
                MD.AddMd("self_level_up", "level_id", "1");
            }
            else if (UserData.CurDan >= 6 && UserData.CurDan < 9)
            {
                MD.AddMd("self_level_up", "level_id", "2");
            }
            else if (UserData.CurDan >= 9 && UserData.CurDan < 12)
            {
                MD.AddMd("self_level_up", "level_id", "3");
            }
            else if (UserData.CurDan >= 12 && UserData.CurDan < 15)
            {
                MD.AddMd("self_level_up", "level_id", "4");
            }
            else if (UserData.CurDan >= 15 && UserData.CurDan < 18)
            {
                MD.AddMd("self_level_up", "level_id", "5");
            }
        }

        PVPOver.transform.Find("WinTitle").gameObject.SetActive(true);
        PVPOver.transform.Find("WinReward").gameObject.SetActive(true);
    }

    public void ShowFailPanel()
    {

        // The key passed here matches the one the extra-reward button uses after a loss.
        GARSABEXManager.instance.CheckAdReady("fast_mfzs", PvpReceiveExtraBtn.gameObject);
        PVPOver.transform.Find("WinTitle").gameObject.SetActive(false);
        PVPOver.transform.Find("WinReward").gameObject.SetActive(false);
        BePromotedData curBePromotedData = ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan];
        int NeedExp = curBePromotedData.NeedExp;
        string[] FailExps = curBePromotedData.FailExp.Split('_');
        // FailExp is "min_max" with an exclusive upper bound, like WinExp.
        int RandomNum = Random.Range(int.Parse(FailExps[0]), int.Parse(FailExps[1]));
        PVPOver.transform.Find("FailReward/CurReward/Exp/Text").GetComponent<Text>().text = "-" + RandomNum;
        // At dan 0 the label still shows "-N", but no experience is taken away.
        if (UserData.CurDan > 0)
        {
            UserData.CurDanExp -= RandomNum;
        }



        // Same integer-parse rule as the win panel: each entry of RewrdTypes_2 must be a number.
        PvpRewardData pvpRewardData = ResourcesLoad.excelData.PvpRewardDatas[UserData.CurDan];
        string[] types2 = pvpRewardData.RewrdTypes_2.Split('_');
        string[] rates2 = pvpRewardData.RewrdRates_2.Split('_');
        for (int i = 0; i < types2.Length; i++)
        {
            PvpAwardType awardType = (PvpAwardType)int.Parse(types2[i]);


            switch (awardType)
            {
                case PvpAwardType.none:
                    break;
                case PvpAwardType.RankScore:
                    break;
                case PvpAwardType.Ingot:
                    break;
                case PvpAwardType.Hb:
                    break;
                case PvpAwardType.shuriken_1:
                    break;
                case PvpAwardType.speedUp_1:
                    break;
                case PvpAwardType.SkinDebris_10_20:
                    break;
                case PvpAwardType.shuriken_2:
                    break;
                case PvpAwardType.speedUp_2:
                    break;
                case PvpAwardType.SkinDebris_30_50:
                    break;
                case PvpAwardType.shuriken_3:
                    break;
                case PvpAwardType.speedUp_3:
                    break;
                case PvpAwardType.SkinDebris_50_80:
                    break;
                case PvpAwardType.SkinDebris_100:
                    break;
            }
        }
        float HbNum = 0;
        float HbExtraNum = 0;
        for (int i = 0; i < ResourcesLoad.excelData.PvpRewardHbNumDatas.Count; i++)
        {
            if (UserData.HbNum <= ResourcesLoad.excelData.PvpRewardHbNumDatas[i].LimitHbNum)
            {
                string[] HbNumStr = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdHbNum_2.Split('_');
                string[] HbExtraNumStr = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdExtraHbNum_2.Split('_');

                if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.RewarHb)
                {
                    HbNum = Random.Range(float.Parse(HbNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbNumStr[1], CultureInfo.InvariantCulture)) + UnitySingleton<UiManager>.This.effectNum;
                    HbExtraNum = Random.Range(float.Parse(HbExtraNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbExtraNumStr[1], CultureInfo.InvariantCulture)) + UnitySingleton<UiManager>.This.effectNum;

                }
                else
                {
                    HbNum = Random.Range(float.Parse(HbNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbNumStr[1], CultureInfo.InvariantCulture));
                    HbExtraNum = Random.Range(float.Parse(HbExtraNumStr[0], CultureInfo.InvariantCulture), float.Parse(HbExtraNumStr[1], CultureInfo.InvariantCulture));
                }
                break;
            }
        }
        PVPOver.transform.Find("FailReward/CurReward/Hb/Text").GetComponent<Text>().text = "+" + HbNum.ToString("F2");


        // The loss Hb amount uses the _2 columns of the same tier table and is granted at once.
        UnitySingleton<UiManager>.This.AddHbNum(HbNum);
        // Cleared before the box action, so on a loss the queue starts with the box when one is
        // allowed.
        ReceiveExtraRewardAction.Clear();
        // On a loss the box is only queued. Its type is rolled, and its label written, when the
        // extra reward is claimed, so the label keeps its old text until then.
        if (UserData.saveGetTreasureBox.getTreasureBox.Count < UserData.TreasureBoxMaxNum)
        {
            PVPOver.transform.Find("FailReward/ExtraReward/Box").gameObject.SetActive(true);
            UnityAction Box = () =>
            {
                PvpRewardBoxData pvpRewardBoxData = ResourcesLoad.excelData.PvpRewardBoxDatas[UserData.CurDan];
                int BoxRandom = Random.Range(0, pvpRewardBoxData.Copper + pvpRewardBoxData.Silver + pvpRewardBoxData.Gold);
                if (BoxRandom <= pvpRewardBoxData.Copper)
                {
                    UnitySingleton<UiManager>.This.AddTreasureBox(TreasureBoxType.Copper);
                    PVPOver.transform.Find("FailReward/ExtraReward/Box/Text").GetComponent<Text>().text = "初级宝箱";
                }
                else if (BoxRandom > pvpRewardBoxData.Copper && BoxRandom <= pvpRewardBoxData.Copper + pvpRewardBoxData.Silver)
                {
                    UnitySingleton<UiManager>.This.AddTreasureBox(TreasureBoxType.Silver);
                    PVPOver.transform.Find("FailReward/ExtraReward/Box/Text").GetComponent<Text>().text = "中级宝箱";
                }
                else
                {
                    UnitySingleton<UiManager>.This.AddTreasureBox(TreasureBoxType.Gold);
                    PVPOver.transform.Find("FailReward/ExtraReward/Box/Text").GetComponent<Text>().text = "高级宝箱";
                }
            };

            // The box action comes first in the list, so it runs before the extra rewards chosen
            // below.
            ReceiveExtraRewardAction.Add(Box);
        }
        else
        {
            PVPOver.transform.Find("FailReward/ExtraReward/Box").gameObject.SetActive(false);
        }
        PvpRewardData ExtraReward = ResourcesLoad.excelData.PvpExtraRewardDatas[UserData.CurDan];
        string[] ExtraRewardTypes = ExtraReward.RewrdTypes_2.Split('_');
        string[] ExtraRewardRates = ExtraReward.RewrdRates_2.Split('_');
        // Same slot-filling rules as the win panel: at most four slots, and once one entry misses
        // its roll, every later entry passes when its rate is 0 or more.
        int Count = 0;
        for (int i = 0; i < ExtraRewardTypes.Length; i++)
        {

            if (Count > 3)
                break;
            int RandomExtraReward = Random.Range(0, 100);
            if (Count != i)
            {
                RandomExtraReward = 0;
            }

            if (RandomExtraReward <= int.Parse(ExtraRewardRates[i]))
            {


                PvpAwardType awardType = (PvpAwardType)int.Parse(ExtraRewardTypes[i]);
                Sprite sprite = PVPOver.transform.Find("FailReward/ExtraReward/ExtraReward" + Count).GetComponent<Image>().sprite;
                float ExtraReward_Num = 0;
                switch (awardType)
                {

                    case PvpAwardType.Ingot:
                        if (!PlayerPrefs.HasKey("ECPMFrist"))
                        {
                            ExtraReward_Num = 0.3f;
                            PlayerPrefs.SetInt("ECPMFrist", 1);
                        }
                        else
                        {
                            ExtraReward_Num = UserData.Ecpm / 200000f;
                        }
                        UnityAction extra_Ingot = () =>
                        {
                            UserData.Ingot += ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Ingot);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/Ingot");
                        break;
                    case PvpAwardType.Hb:
                        ExtraReward_Num = HbExtraNum;
                        ExtraReward_Num = float.Parse(ExtraReward_Num.ToString("F2"));
                        UnityAction extra_Hb = () =>
                        {

                            UnitySingleton<UiManager>.This.AddHbNum(ExtraReward_Num);
                        };
                        ReceiveExtraRewardAction.Add(extra_Hb);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/Hb");
                        break;
                    case PvpAwardType.shuriken_1:
                        ExtraReward_Num = 1;
                        UnityAction extra_Shuriken_1 = () =>
                        {
                            UserData.ShurikenNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Shuriken_1);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
                        break;
                    case PvpAwardType.speedUp_1:
                        ExtraReward_Num = 1;
                        UnityAction extra_Speed_1 = () =>
                        {
                            UserData.SpeedNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Speed_1);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
                        break;
                    case PvpAwardType.SkinDebris_10_20:
                        ExtraReward_Num = Random.Range(10, 20);
                        UnityAction extra_SkinDebris_10_20 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_10_20);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;

                    case PvpAwardType.shuriken_2:
                        ExtraReward_Num = 2;
                        UnityAction extra_Shuriken_2 = () =>
                        {
                            UserData.ShurikenNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Shuriken_2);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
                        break;
                    case PvpAwardType.speedUp_2:
                        ExtraReward_Num = 2;
                        UnityAction extra_Speed_2 = () =>
                        {
                            UserData.SpeedNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Speed_2);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
                        break;
                    case PvpAwardType.SkinDebris_30_50:
                        ExtraReward_Num = Random.Range(30, 50);
                        UnityAction extra_SkinDebris_30_50 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_30_50);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;
                    case PvpAwardType.shuriken_3:
                        ExtraReward_Num = 3;
                        UnityAction extra_Shuriken_3 = () =>
                        {
                            UserData.ShurikenNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Shuriken_3);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
                        break;
                    case PvpAwardType.speedUp_3:
                        ExtraReward_Num = 3;
                        UnityAction extra_Speed_3 = () =>
                        {
                            UserData.SpeedNums += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_Speed_3);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
                        break;
                    case PvpAwardType.SkinDebris_50_80:
                        ExtraReward_Num = Random.Range(50, 80);
                        UnityAction extra_SkinDebris_50_80 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_50_80);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;
                    case PvpAwardType.SkinDebris_100:
                        ExtraReward_Num = 100;
                        UnityAction extra_SkinDebris_100 = () =>
                        {
                            UserData.DebrisNum += (int)ExtraReward_Num;
                        };
                        ReceiveExtraRewardAction.Add(extra_SkinDebris_100);
                        sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
                        break;

                }

                PVPOver.transform.Find("FailReward/ExtraReward/ExtraReward" + Count + "/icon").GetComponent<Image>().sprite = sprite;
                PVPOver.transform.Find("FailReward/ExtraReward/ExtraReward" + Count + "/Text").GetComponent<Text>().text = "+" + ExtraReward_Num;
                Count++;
            }

        }




        // Demotion needs negative experience and a dan above 0. For example, 10 experience minus a
        // loss of 15 gives −5, which drops one dan and sets experience to 50.
        if (UserData.CurDanExp < 0 && UserData.CurDan > 0)
        {
            UserData.CurDanExp = 50;
            UserData.CurDan--;
            // The lower dan is reported with the same groups of three as promotion, for dans
            // 0..17.
            if (UserData.CurDan >= 0 && UserData.CurDan < 3)
            {
                MD.AddMd("self_level_fall", "level_id", "0");
            }
            else if (UserData.CurDan >= 3 && UserData.CurDan < 6)
            {
                MD.AddMd("self_level_fall", "level_id", "1");
            }
            else if (UserData.CurDan >= 6 && UserData.CurDan < 9)
            {
                MD.AddMd("self_level_fall", "level_id", "2");
            }
            else if (UserData.CurDan >= 9 && UserData.CurDan < 12)
            {
                MD.AddMd("self_level_fall", "level_id", "3");
            }
            else if (UserData.CurDan >= 12 && UserData.CurDan < 15)
            {
                MD.AddMd("self_level_fall", "level_id", "4");
            }
            else if (UserData.CurDan >= 15 && UserData.CurDan < 18)
            {
                MD.AddMd("self_level_fall", "level_id", "5");
            }
        }
        PVPOver.transform.Find("FailTitle").gameObject.SetActive(true);
        PVPOver.transform.Find("FailReward").gameObject.SetActive(true);
    }

}
