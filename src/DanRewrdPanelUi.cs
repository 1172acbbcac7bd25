/*
 * Shows the dan reward panel. The player pages through dans 1 to 17, sees each dan's title, icon
 * and rewards from the loaded table data, and claims an unlocked dan's rewards after a video ad.
 * OnEnable starts on the player's stored dan, and every page change or claim ends in UpdateUi,
 * which rebuilds the buttons, labels and reward slots from CurDan. Each claim is stored in
 * DataPrefabs under "DanReward" plus the dan number, and UpdateUi reads the same key to pick the
 * button sprite. Receive uses CurDanRewardData, which the last UpdateUi set for the same CurDan.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.Events;
using System;
using System.Globalization;

public class DanRewrdPanelUi: MonoBehaviour
{
    public Button CloseBtn;//关闭按钮
    public Button LeftBtn;//左
    public Button RightBtn;//右
    public Image DanImage;//称号
    public Transform RewardParent;//奖励父物体
    public Text Title;//标题描述
    public Button ReceiveBtn;//领取按钮
    public Sprite ReceiveUnLock;//未解锁
    public Sprite ReceiveGet;//已领取
    public Sprite ReceiveNoGet;//未领取
    /// <summary>
    /// Set by UpdateUi to the table row whose Id equals CurDan; Receive parses its reward strings.
    /// </summary>
    public DanRewardData CurDanRewardData;//当前数据
    //当前段位
    public int CurDan = 1;
    void Start()
    {
        // Listeners are added once here; when the panel is shown again, OnEnable refreshes the
        // content.
        CloseBtn.onClick.AddListener(BackMain);
        LeftBtn.onClick.AddListener(Left);
        RightBtn.onClick.AddListener(Right);
        ReceiveBtn.onClick.AddListener(Receive);
    }
    public void BackMain()
    {
        // The main screen's dan and experience display is refreshed before the panel hides.
        UnitySingleton<UiManager>.This.mainUi.UpdateDan_Exp();
        gameObject.SetActive(false);
    }
    void OnEnable()
    {
        //初始化
        if (UserData.CurDan == 0)
        {
            // A stored dan of 0 is shown as dan 1, the lowest page.
            CurDan = 1;
        }
        else
        {
            CurDan = UserData.CurDan;
        }
        UpdateUi();
    }


    void Update()
    {

    }

    void Left()
    {
        // UpdateUi hides the left button at dan 1 and the right button at dan 17, which keeps
        // paging within that range.
        CurDan--;
        if (CurDan == 1)
        {
            CurDan = 1;
        }
        UpdateUi();
    }
    void Right()
    {
        CurDan++;
        if (CurDan == 17)
        {
            CurDan = 17;
        }
        UpdateUi();
    }
    void UpdateUi()
    {
        // Checks ad readiness for the same placement that Receive plays.
        GARSABEXManager.instance.CheckAdReady("mission_mfzs", ReceiveBtn.gameObject);
        if (CurDan == 1)
        {
            LeftBtn.gameObject.SetActive(false);
            RightBtn.gameObject.SetActive(true);
        }
        else if (CurDan == 17)
        {
            LeftBtn.gameObject.SetActive(true);
            RightBtn.gameObject.SetActive(false);
        }
        else
        {
            LeftBtn.gameObject.SetActive(true);
            RightBtn.gameObject.SetActive(true);
        }
        //按钮状态
        if (CurDan <= UserData.CurDan)//可领取
        {
            // Dans at or below the player's stored dan are unlocked. A pref value of 0 means the
            // reward is not yet claimed, so the video marker is shown.
            if (DataPrefabs.GetInt("DanReward" + CurDan.ToString(), 0) == 0)
            {
                ReceiveBtn.interactable = true;
                ReceiveBtn.transform.Find("Image").GetComponent<Image>().sprite = ReceiveNoGet;
                ReceiveBtn.transform.Find("Video").gameObject.SetActive(true);

            }
            else
            {
                // A claimed dan keeps the button pressable, but Receive does nothing once the key
                // is nonzero.
                ReceiveBtn.interactable = true;
                ReceiveBtn.transform.Find("Image").GetComponent<Image>().sprite = ReceiveGet;
                ReceiveBtn.transform.Find("Video").gameObject.SetActive(false);

            }
        }
        else
        {
            // Dans above the player's stored dan are locked, and their button cannot be pressed.
            ReceiveBtn.interactable = false;
            ReceiveBtn.transform.Find("Image").GetComponent<Image>().sprite = ReceiveUnLock;
            ReceiveBtn.transform.Find("Video").gameObject.SetActive(false);
        }
        // The three sprites may differ in size, so the image is resized after each swap.
        ReceiveBtn.transform.Find("Image").GetComponent<Image>().SetNativeSize();
        Title.text = UserData.GetDanRewardTitle((Dan)CurDan);
        SpriteAtlas atlas = Resources.Load<SpriteAtlas>("RewardIcon/LevelIcon");
        // Linear search for the row whose Id is CurDan. If no row matches, the title still
        // updates, but the icon, label and slots keep their previous content.
        for (int i = 0; i < ResourcesLoad.excelData.DanRewardDatas.Count; i++)
        {
            if (CurDan == ResourcesLoad.excelData.DanRewardDatas[i].Id)
            {
                CurDanRewardData = ResourcesLoad.excelData.DanRewardDatas[i];
                DanImage.transform.Find("Text").GetComponent<Text>().text = UserData.GetDanReward((Dan)CurDan);
                DanImage.sprite = atlas.GetSprite(UserData.GetDanRewardIcon((Dan)CurDan));
                // RewardType and RewardNum are parallel lists separated by '_'. For example, types
                // "Hb_shuriken" with nums "0.5_3" fill slot 0 with "+0.5元" and slot 1 with "+3".
                string[] types = CurDanRewardData.RewardType.Split('_');
                string[] nums = CurDanRewardData.RewardNum.Split('_');
                for (int j = 0; j < RewardParent.childCount; j++)
                {
                    if (j < types.Length)
                    {
                        RewardParent.GetChild(j).gameObject.SetActive(true);
                        RewardParent.GetChild(j).transform.Find("Image").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("RewardIcon/" + types[j]);
                        if ((DanAwardType)Enum.Parse(typeof(DanAwardType), types[j]) == DanAwardType.Hb)
                        {
                            RewardParent.GetChild(j).transform.Find("Text").GetComponent<Text>().text = "+" + nums[j] + "元";
                        }
                        else
                        {
                            RewardParent.GetChild(j).transform.Find("Text").GetComponent<Text>().text = "+" + nums[j];
                        }
                    }
                    else
                    {
                        // Slots beyond the number of reward types are hidden.
                        RewardParent.GetChild(j).gameObject.SetActive(false);
                    }
                }
                break;
            }
        }

    }
    void Receive()
    {
        if (DataPrefabs.GetInt("DanReward" + CurDan.ToString(), 0) == 0)
        {
            // Only the success callback grants rewards; the other two callbacks only show a
            // failure tip.
            AD.OpenVideo("mission_mfzs", delegate
            {

                // The dan is marked as claimed before any reward is granted.
                DataPrefabs.SetInt("DanReward" + CurDan.ToString(), 1);
                #region MD数据统计打点：段位奖励
                // Analytics groups dans in threes: CurDan 7 falls in 6 to 8 and is logged as "2".
                if (CurDan >= 0 && CurDan < 3)
                {
                    MD.AddMd("self_level_reward", "level_id", "0");
                }
                else if (CurDan >= 3 && CurDan < 6)
                {
                    MD.AddMd("self_level_reward", "level_id", "1");
                }
                else if (CurDan >= 6 && CurDan < 9)
                {
                    MD.AddMd("self_level_reward", "level_id", "2");
                }
                else if (CurDan >= 9 && CurDan < 12)
                {
                    MD.AddMd("self_level_reward", "level_id", "3");
                }
                else if (CurDan >= 12 && CurDan < 15)
                {
                    MD.AddMd("self_level_reward", "level_id", "4");
                }
                else if (CurDan >= 15 && CurDan < 18)
                {
                    MD.AddMd("self_level_reward", "level_id", "5");
                }
                #endregion
                //音效
                UnitySingleton<MusicManager>.This.playDanRewardSound();
                string[] types = CurDanRewardData.RewardType.Split('_');
                string[] nums = CurDanRewardData.RewardNum.Split('_');
                // Each type is parsed into DanAwardType, and the amount at the same index is added
                // to the matching total. Hb and Ingot amounts parse as floats with invariant
                // culture, the others as ints.
                for (int i = 0; i < types.Length; i++)
                {
                    switch ((DanAwardType)Enum.Parse(typeof(DanAwardType), types[i]))
                    {
                        case DanAwardType.none:
                            break;
                        case DanAwardType.Hb:
                            UnitySingleton<UiManager>.This.AddHbNum(float.Parse(nums[i], CultureInfo.InvariantCulture));
                            break;
                        case DanAwardType.Ingot:
                            UserData.Ingot = UserData.Ingot + float.Parse(nums[i], CultureInfo.InvariantCulture);
                            break;
                        case DanAwardType.shuriken:
                            UserData.ShurikenNums = UserData.ShurikenNums + int.Parse(nums[i]);
                            break;
                        case DanAwardType.speedUp:
                            UserData.SpeedNums = UserData.SpeedNums + int.Parse(nums[i]);
                            break;
                        case DanAwardType.SkinDebris:
                            UserData.DebrisNum = UserData.DebrisNum + int.Parse(nums[i]);
                            break;
                    }
                }
                // The top bar and this panel are refreshed, so the button now shows the claimed
                // sprite.
                UnitySingleton<UiManager>.This.updateTopUi();
                UpdateUi();

            }, delegate { 
                UnitySingleton<GameContral>.This.ShowTips("视频播放失败");
            }, delegate { 
                UnitySingleton<GameContral>.This.ShowTips("视频播放失败"); 
            });
        }
    }
}
