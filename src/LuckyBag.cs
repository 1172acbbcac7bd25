/*
 * Runs a three-bag reward panel in Unity UI. The player opens one bag for free, can then watch a
 * rewarded video to open the other two, or can decline. Every reward is chosen by
 * UserData.GetLuckyBagAwardType from how many bags have been opened so far, and it is granted to
 * UserData or the UiManager before its icon is shown. The handlers share OpenBagTimecs,
 * OpenedBagId, isOpen and winExtrahbNum, and Show (reached through OnEnable) resets all of them.
 * Both close paths reduce LSPvpNum, run the continue callback and deactivate the panel, so the
 * next activation starts clean.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using SDK;
using UnityEngine.Events;

public class LuckyBag : MonoBehaviour
{
    public GameObject Bag;
    public Button Bag1Btn;
    public Button Bag2Btn;
    public Button Bag3Btn;

    public GameObject TipText1;
    public GameObject TipText2;
    public GameObject TipText3;

    public Button ReceiveBtn;          //点击领取按钮
    public Button AllReceiveBtn;     //看视频全部领取按钮
    public Button NotReceiveBtn;    //残忍拒绝按钮

    /// <summary>
    /// Number of bags opened in the current showing, from 0 to 3. It is passed to
    /// GetLuckyBagAwardType, so the first, second and third opens can draw from different rules.
    /// </summary>
    private int OpenBagTimecs;
    /// <summary>
    /// Which bag (1 to 3) was opened for free. It stays 0 until OpenBag runs, and AllReceive uses
    /// it to pick the two remaining bags.
    /// </summary>
    private int OpenedBagId; 
    /// <summary>
    /// Run by Close or NoThanksClose just before the panel is deactivated.
    /// </summary>
    private UnityAction ContinueAction;

    //true:第一个红包可获得，false：福袋中没有红包
    private bool IsOneMustRward;

    /// <summary>
    /// Set on a bag click to block repeat clicks while an open or a video is pending. ShowBtnReward
    /// and the video failure callbacks clear it again.
    /// </summary>
    private bool isOpen;// 红包已开启
    private bool isShowContinueBtn2;

    private bool isClick;

    //闯关额外红包数量
    private float winExtrahbNum;

    /// <summary>
    /// Every activation resets the panel. Show with a null callback takes the full reset path,
    /// because the object is already active by the time OnEnable runs.
    /// </summary>
    private void OnEnable()
    {
        Show(null);
    }

    /// <summary>
    /// Start runs once, after the first OnEnable, so the listeners are added only once even though
    /// the panel is shown many times.
    /// </summary>
    void Start()
    {
        Bag1Btn.onClick.AddListener(() =>
        {
            // Drops clicks while a bag is opening or a video is running, which would otherwise
            // start a second open.
            if (isOpen) return;
            UnitySingleton<MusicManager>.This.playAOpenBagSound();
            isOpen = true;
            // Only the first open is free. Once a bag is open, clicking any bag has the same
            // effect as the watch-video button.
            if (OpenBagTimecs == 0)
            {
                Bag1Btn.interactable = false;
                StartCoroutine(OpenBag(1));
                Bag1Btn.GetComponent<scaleAni>().StopScale();
                SkeletonGraphic Bag1Skeleton = Bag1Btn.transform.GetChild(0).GetComponent<SkeletonGraphic>();
                if (Bag1Skeleton.AnimationState != null)
                {
                    Bag1Skeleton.Initialize(true);
                    Bag1Skeleton.AnimationState.ClearTracks();
                    Bag1Skeleton.Skeleton.SetToSetupPose();
                    // The open animation is purely visual; the reward is granted by the OpenBag
                    // coroutine after its own fixed delay.
                    Bag1Skeleton.AnimationState.SetAnimation(0, "fd_open", false).Complete += delegate (Spine.TrackEntry ce)
                    {
                     
                    };
                }
            }
            else
            {
                AllReceive();
            }

        });

        Bag2Btn.onClick.AddListener(() =>
        {
            // Same flow as bag 1, with this bag's id passed to OpenBag.
            if (isOpen) return;
            UnitySingleton<MusicManager>.This.playAOpenBagSound();
            isOpen = true;
            if (OpenBagTimecs == 0)
            {
                Bag2Btn.interactable = false;
                StartCoroutine(OpenBag(2));
                Bag2Btn.GetComponent<scaleAni>().StopScale();
                SkeletonGraphic Bag2Skeleton = Bag2Btn.transform.GetChild(0).GetComponent<SkeletonGraphic>();
                if (Bag2Skeleton.AnimationState != null)
                {
                    Bag2Skeleton.AnimationState.ClearTracks();
                    Bag2Skeleton.Skeleton.SetToSetupPose();
                    Bag2Skeleton.startingAnimation = "fd_open";
                    Bag2Skeleton.AnimationState.SetAnimation(0, "fd_open", false).End += delegate (Spine.TrackEntry ce)
                    {
                        
                    };
                }
            }
            else
            {
                AllReceive();
            }
        });

        Bag3Btn.onClick.AddListener(() =>
        {
            // Same flow as bag 1, with this bag's id passed to OpenBag.
            if (isOpen) return;
            UnitySingleton<MusicManager>.This.playAOpenBagSound();
            isOpen = true;
            if (OpenBagTimecs == 0)
            {
                Bag3Btn.interactable = false;
                StartCoroutine(OpenBag(3));
                Bag3Btn.GetComponent<scaleAni>().StopScale();
                SkeletonGraphic Bag3Skeleton = Bag3Btn.transform.GetChild(0).GetComponent<SkeletonGraphic>();
                if (Bag3Skeleton.AnimationState != null)
                {
                    Bag3Skeleton.AnimationState.ClearTracks();
                    Bag3Skeleton.Skeleton.SetToSetupPose();
                    Bag3Skeleton.AnimationState.SetAnimation(0, "fd_open", false).End += delegate (Spine.TrackEntry ce)
                    {
                     
                    };
                }
            }
            else
            {
                AllReceive();
            }

        });


        AllReceiveBtn.onClick.AddListener(() =>
        {

            AllReceive();
        });

        ReceiveBtn.onClick.AddListener(Close);
        NotReceiveBtn.onClick.AddListener(NoThanksClose);

    }
    /// <summary>
    /// 福袋弹出界面
    /// </summary>
    public void Show(UnityAction _ContinueAction)
    {
        // Activating the object triggers OnEnable, which calls Show(null) and runs the full reset
        // below. That nested call also sets ContinueAction to null, which is why the real callback
        // is assigned only after SetActive returns.
        if (!gameObject.activeSelf)
        {
            // OnEnable shows the panel; the callback is kept after it.
            gameObject.SetActive(true);
            ContinueAction = _ContinueAction;
            return;
        }
        // Schedules an interstitial ad one second after the panel opens.
        Timer.Schedule(UnitySingleton<UiManager>.This, 1, () =>
        {
            //插屏1：通关、开福袋
            AD.OpenPlaque("game_in");
        }, true);
        GARSABEXManager.instance.CheckAdReady("gift_mfzs",AllReceiveBtn.gameObject);
        ContinueAction = _ContinueAction;
        gameObject.SetActive(true);
        // Clearing the id and counter makes the next bag click take the free-open path again.
        OpenedBagId = 0;
        OpenBagTimecs = 0;
        InitBag();
    }

    // 初始化
    void InitBag()
    {
        isShowContinueBtn2 = false;
        isOpen = false;
        // Each bag gets the same reset: hide its reward card, rebuild its Spine skeleton in setup
        // pose, make it clickable and restart its pulse. Calling StopScale before StartScale
        // restarts the pulse from a known state.
        Bag1Btn.transform.Find("RewardBg").gameObject.SetActive(false);
        Bag1Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().Initialize(true);
        Bag1Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().AnimationState.ClearTracks();
        Bag1Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().Skeleton.SetToSetupPose();

        Bag1Btn.interactable = true;
        Bag1Btn.GetComponent<scaleAni>().StopScale();
        Bag1Btn.GetComponent<scaleAni>().StartScale();
        Bag2Btn.transform.Find("RewardBg").gameObject.SetActive(false);
        Bag2Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().Initialize(true);
        Bag2Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().AnimationState.ClearTracks();
        Bag2Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().Skeleton.SetToSetupPose();

        Bag2Btn.interactable = true;
        Bag2Btn.GetComponent<scaleAni>().StopScale();
        Bag2Btn.GetComponent<scaleAni>().StartScale();
        Bag3Btn.transform.Find("RewardBg").gameObject.SetActive(false);
        Bag3Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().Initialize(true);
        Bag3Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().AnimationState.ClearTracks();
        Bag3Btn.transform.Find("Ani").GetComponent<SkeletonGraphic>().Skeleton.SetToSetupPose();

        Bag3Btn.interactable = true;
        Bag3Btn.GetComponent<scaleAni>().StopScale();
        Bag3Btn.GetComponent<scaleAni>().StartScale();

        Bag1Btn.transform.Find("ad").gameObject.SetActive(false);
        Bag2Btn.transform.Find("ad").gameObject.SetActive(false);
        Bag3Btn.transform.Find("ad").gameObject.SetActive(false);
     
        AllReceiveBtn.interactable = true;
        NotReceiveBtn.interactable = true;

        // Only the first tip is shown until a bag is opened. No action buttons are shown, so the
        // panel cannot be closed before a bag is picked.
        AllReceiveBtn.gameObject.SetActive(false);
        ReceiveBtn.gameObject.SetActive(false);
        NotReceiveBtn.gameObject.SetActive(false);
        TipText1.gameObject.SetActive(true);
        TipText2.gameObject.SetActive(false);
        TipText3.gameObject.SetActive(false);
    }
    IEnumerator OpenBag(int _OpenId)
    {
        // Runs only from a bag click while OpenBagTimecs is 0, so the counter becomes 1 here.
        OpenedBagId = _OpenId;
        OpenBagTimecs++;
        TipText1.gameObject.SetActive(false);

        // Waits 1.5 seconds of scaled time so the reward appears after the open animation has
        // played.
        yield return new WaitForSeconds(1f*1.5f);

        // Marks the two unopened bags with the ad icon to show they need a video.
        if (_OpenId == 1)
        {
            Bag1Btn.transform.Find("ad").gameObject.SetActive(false);
            Bag2Btn.transform.Find("ad").gameObject.SetActive(true);
            Bag3Btn.transform.Find("ad").gameObject.SetActive(true);
        }
        else if (_OpenId == 2)
        {
            Bag1Btn.transform.Find("ad").gameObject.SetActive(true);
            Bag2Btn.transform.Find("ad").gameObject.SetActive(false);
            Bag3Btn.transform.Find("ad").gameObject.SetActive(true);
        }
        else if (_OpenId == 3)
        {
            Bag1Btn.transform.Find("ad").gameObject.SetActive(true);
            Bag2Btn.transform.Find("ad").gameObject.SetActive(true);
            Bag3Btn.transform.Find("ad").gameObject.SetActive(false);
        }

        // Takes the first table row whose LimitHbNum is at least the current balance, so the rows
        // act as ascending balance tiers. RewrdExtraHbNum_1 holds "min_max". For example,
        // "0.1_0.5" yields a random float in that range, such as 0.3172, plus effectNum when the
        // RewarHb weapon effect is active. If no row matches, winExtrahbNum keeps its previous
        // value.
        for (int i = 0; i < ResourcesLoad.excelData.PvpRewardHbNumDatas.Count; i++)
        {
            if (UserData.HbNum <= ResourcesLoad.excelData.PvpRewardHbNumDatas[i].LimitHbNum)
            {
                string[] RewrdHbNum = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdHbNum_1.Split('_');
                string[] RewrdExtraHbNum = ResourcesLoad.excelData.PvpRewardHbNumDatas[i].RewrdExtraHbNum_1.Split('_');
              
                if (UnitySingleton<UiManager>.This.effectType == WeaponEffectType.RewarHb)
                {
                    winExtrahbNum = Random.Range(float.Parse(RewrdExtraHbNum[0], CultureInfo.InvariantCulture), float.Parse(RewrdExtraHbNum[1], CultureInfo.InvariantCulture))+ UnitySingleton<UiManager>.This.effectNum; ;
                }
                else
                {
                    winExtrahbNum = Random.Range(float.Parse(RewrdExtraHbNum[0], CultureInfo.InvariantCulture), float.Parse(RewrdExtraHbNum[1], CultureInfo.InvariantCulture));
                }
                break;
            }
        }
        // The reward is applied to the player's data before it is displayed. The amount computed
        // above is reused by OpenOtherBag, so every Hb reward in one showing pays the same amount.
        LuckyBagAwardType awardType = UserData.GetLuckyBagAwardType(OpenBagTimecs);
        switch (awardType)
        {
            case LuckyBagAwardType.Hb:
                // Round-trips through a two-decimal string so the granted amount matches the
                // displayed one. For example, 0.3172 becomes "0.32" and then 0.32.
                winExtrahbNum = float.Parse(winExtrahbNum.ToString("F2"));
                UnitySingleton<UiManager>.This.AddHbNum(winExtrahbNum);
                UnitySingleton<UiManager>.This.updateTopUi();
                break;
            case LuckyBagAwardType.shuriken:
                UserData.ShurikenNums += 1;
                break;
            case LuckyBagAwardType.speedUp:
                UserData.SpeedNums += 1;
                break;
            case LuckyBagAwardType.SkinDebris_25:
                UserData.DebrisNum += 25;
                break;
            case LuckyBagAwardType.SkinDebris_50:
                UserData.DebrisNum += 50;
                break;
            case LuckyBagAwardType.SkinDebris_100:
                UserData.DebrisNum += 100;
                break;
            case LuckyBagAwardType.none:
                break;
        }
        // The free bag's card is shown with the "My" marker that sets it apart from the bags
        // opened by video.
        if (OpenBagTimecs == 1)
        {
            if (OpenedBagId == 1)
            {
                ShowBtnReward(awardType, Bag1Btn, true);
            }
            else if (OpenedBagId == 2)
            {
                ShowBtnReward(awardType, Bag2Btn, true);
            }
            else
            {
                ShowBtnReward(awardType, Bag3Btn, true);
            }
        }
        TipText2.gameObject.SetActive(true);
        AllReceiveBtn.gameObject.SetActive(true);
        NotReceiveBtn.gameObject.SetActive(false);
        // Started by name so that AllReceive can cancel it with
        // StopCoroutine("showNoteReceiveBtn").
        StartCoroutine("showNoteReceiveBtn");
    }

    /// <summary>
    /// Shows the decline button only after a delay. Real time is used, so the delay still elapses
    /// when timeScale is 0.
    /// </summary>
    IEnumerator showNoteReceiveBtn()
    {
        yield return new WaitForSecondsRealtime(3f);
        NotReceiveBtn.gameObject.SetActive(true);
    }
    /// <summary>
    /// Opens one of the bags bought by video. The counter, the reward and the UI switch all happen
    /// in the animation's Complete callback, so nothing is granted if the skeleton has no
    /// AnimationState. Two bags open at once, and whichever animation finishes first gets count 2
    /// while the other gets count 3.
    /// </summary>
    void OpenOtherBag(int _openId, Button OpenBtn, bool isShowBtn = false)
    {

        OpenBtn.interactable = false;
        OpenBtn.GetComponent<scaleAni>().StopScale();
        SkeletonGraphic bagSkeleton = OpenBtn.transform.GetChild(0).GetComponent<SkeletonGraphic>();
        if (bagSkeleton.AnimationState != null)
        {
            bagSkeleton.Initialize(true);
            bagSkeleton.AnimationState.ClearTracks();
            bagSkeleton.Skeleton.SetToSetupPose();
            bagSkeleton.AnimationState.SetAnimation(0, "fd_open", false).Complete += delegate (Spine.TrackEntry ce)
            {
                OpenBagTimecs++;
                LuckyBagAwardType awardType = UserData.GetLuckyBagAwardType(OpenBagTimecs);
                switch (awardType)
                {
                    case LuckyBagAwardType.Hb:
                        winExtrahbNum = float.Parse(winExtrahbNum.ToString("F2"));
                        UnitySingleton<UiManager>.This.AddHbNum(winExtrahbNum);
                        UnitySingleton<UiManager>.This.updateTopUi();
                        break;
                    case LuckyBagAwardType.shuriken:
                        UserData.ShurikenNums += 1;
                        break;
                    case LuckyBagAwardType.speedUp:
                        UserData.SpeedNums += 1;
                        break;
                    case LuckyBagAwardType.SkinDebris_25:
                        UserData.DebrisNum += 25;
                        break;
                    case LuckyBagAwardType.SkinDebris_50:
                        UserData.DebrisNum += 50;
                        break;
                    case LuckyBagAwardType.SkinDebris_100:
                        UserData.DebrisNum += 100;
                        break;
                    case LuckyBagAwardType.none:
                        break;
                }

                // After each video-opened bag finishes, only the Receive button is left, so Close
                // becomes the only way out.
                ShowBtnReward(awardType, OpenBtn, false);
                TipText1.gameObject.SetActive(false);
                TipText2.gameObject.SetActive(false);
                TipText3.gameObject.SetActive(true);
                AllReceiveBtn.gameObject.SetActive(false);
                NotReceiveBtn.gameObject.SetActive(false);
                ReceiveBtn.gameObject.SetActive(true);
            };
        }
    }
    /// <summary>
    /// Logs the event, cancels the pending decline button and disables both buttons so the video
    /// cannot be requested twice.
    /// </summary>
    private void AllReceive()
    {
        //福袋界面：领取其他3个奖励的弹窗btn数据
        MD.AddMd("self_fudai_play", "type_id", "0");
        StopCoroutine("showNoteReceiveBtn");
        AllReceiveBtn.interactable = false;
        NotReceiveBtn.interactable = false;
        AD.OpenVideo("gift_mfzs", () =>
        {
            Bag1Btn.transform.Find("ad").gameObject.SetActive(false);
            Bag2Btn.transform.Find("ad").gameObject.SetActive(false);
            Bag3Btn.transform.Find("ad").gameObject.SetActive(false);
            // Opens the two bags that were not opened for free. The final branch covers bag 3.
            if (OpenedBagId == 1)
            {
                OpenOtherBag(2, Bag2Btn);
                OpenOtherBag(3, Bag3Btn, true);
            }
            else if (OpenedBagId == 2)
            {
                OpenOtherBag(1, Bag1Btn);
                OpenOtherBag(3, Bag3Btn, true);
            }
            else
            {
                OpenOtherBag(1, Bag1Btn);
                OpenOtherBag(2, Bag2Btn, true);
            }
            // 主界面领取限时礼包入口刷新
            UnitySingleton<UiManager>.This.mainUi.UpdateLuckyBagUi();
        },
        () =>
        {
            UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
            isOpen = false;
            AllReceiveBtn.interactable = true;
            NotReceiveBtn.interactable = true;
            StartCoroutine("showNoteReceiveBtn");
        },
        () =>
        {
            UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
            isOpen = false;
            AllReceiveBtn.interactable = true;
            NotReceiveBtn.interactable = true;
            StartCoroutine("showNoteReceiveBtn");
        });
    }

    private void ShowBtnReward(LuckyBagAwardType _Type, Button curBtn, bool isCurClick)
    {
        // Clearing isOpen lets later bag clicks reach AllReceive once the free bag is shown.
        isOpen = false;
        // Resets the scale because the pulse animation may have been stopped mid-scale.
        curBtn.transform.localScale = Vector3.one;
        curBtn.transform.Find("RewardBg").gameObject.SetActive(true);
        // Reward children are named "1" to "6" after the award type's integer value. The child
        // that matches is shown and the others are hidden. An Hb reward shows the rounded amount;
        // other types show "1" if their card has a Text child.
        for (int i = 1; i <= 6; i++)
        {
            if (i == (int)_Type)
            {
                curBtn.transform.Find("RewardBg/Reward/" + i).gameObject.SetActive(true);

                if (_Type == LuckyBagAwardType.Hb)
                {
                    winExtrahbNum = float.Parse(winExtrahbNum.ToString("F2"));
                    curBtn.transform.Find("RewardBg/Reward/" + i + "/Text").GetComponent<Text>().text = winExtrahbNum.ToString();

                }
                else
                {
                    if (curBtn.transform.Find("RewardBg/Reward/" + i + "/Text") != null)
                    {
                        curBtn.transform.Find("RewardBg/Reward/" + i + "/Text").GetComponent<Text>().text = 1.ToString();
                    }

                }

            }
            else
            {
                curBtn.transform.Find("RewardBg/Reward/" + i).gameObject.SetActive(false);
            }
        }
        // Only the bag the player opened for free shows the "My" marker. The marker is turned off
        // explicitly on the other bags, because the children may keep it from an earlier showing.
        if (isCurClick)
        {
            if (_Type == LuckyBagAwardType.Hb)
            {
                winExtrahbNum = float.Parse(winExtrahbNum.ToString("F2"));
                curBtn.transform.Find("RewardBg/Reward/" + (int)_Type + "/Text").GetComponent<Text>().text = winExtrahbNum.ToString();

            }
            else
            {
                if (curBtn.transform.Find("RewardBg/Reward/" + (int)_Type + "/Text") != null)
                {
                    curBtn.transform.Find("RewardBg/Reward/" + (int)_Type + "/Text").GetComponent<Text>().text = 1.ToString();
                }
            }
            curBtn.transform.Find("RewardBg/Reward/" + (int)_Type + "/My").gameObject.SetActive(true);
        }
        else
        {
            curBtn.transform.Find("RewardBg/Reward/" + (int)_Type + "/My").gameObject.SetActive(false);
        }

    }
    private void Close()
    {
        // Uses up one bag's worth of the counter, with a floor of 0. For example, 7 minus a
        // maximum of 5 leaves 2, while 3 minus 5 is clamped to 0.
        UserData.LSPvpNum -= UserData.LSMaxPvpNum;

        if (UserData.LSPvpNum < 0)
        {
            UserData.LSPvpNum = 0;
        }
        // 主界面领取限时礼包入口刷新
        UnitySingleton<UiManager>.This.mainUi.UpdateLuckyBagUi();

        ContinueAction?.Invoke();
        // Deactivating also stops any running coroutines of this component, so a pending
        // showNoteReceiveBtn cannot fire after the panel closes.
        gameObject.SetActive(false);
    }
    private void NoThanksClose()
    {
        //福袋界面：残忍拒绝弹窗btn数据
        MD.AddMd("self_fudai_play", "type_id", "1");
        // Declining also shows a "level_out" interstitial before doing the same counter update and
        // close as Close.
        AD.OpenPlaque("level_out");
        UserData.LSPvpNum -= UserData.LSMaxPvpNum;

        if (UserData.LSPvpNum < 0)
        {
            UserData.LSPvpNum = 0;
        }
        // 主界面领取限时礼包入口刷新
        UnitySingleton<UiManager>.This.mainUi.UpdateLuckyBagUi();

        ContinueAction?.Invoke();
        gameObject.SetActive(false);
    }
}
