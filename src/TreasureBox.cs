/*
 * Drives one treasure-box slot button that counts down until its box can be opened. InitBoxInfo
 * picks sprites by box type and computes the seconds left from the pickup time and the box
 * duration in minutes. The updateBoxTime coroutine then ticks once per real second until zero and
 * starts the animator. OnEnable recomputes the time, because deactivating the object stops its
 * coroutines. LockBox empties the slot, and a click hands the box to the reward UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TreasureBox : MonoBehaviour
{
    public Image Title;
    public Image BoxImage;
    public Text TimeText;

    public Sprite BoxImageLow;
    public Sprite BoxImageHigh;
    public Sprite BoxImageMid;

    public Sprite BoxLow;
    public Sprite BoxHigh;
    public Sprite BoxMid;
    public Sprite EmptyBox;

    /// <summary>
    /// isCanOpen and curSecond are shared by InitBoxInfo, the coroutine and OpenBox;
    /// curGetTreasureBox is null for an empty slot.
    /// </summary>
    private bool isCanOpen = false;
    private int curSecond = 0;
    private GetTreasureBox curGetTreasureBox;
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(delegate ()
        {
            OpenBox();
        });
    }

    private void OnEnable()
    {
        OnEnableBoxInfo();
    }

    void OnEnableBoxInfo()
    {
        // Only an assigned box is resumed here. isCanOpen keeps its earlier value and becomes true
        // again when the coroutine reaches zero.
        if (curGetTreasureBox != null)
        {
            System.DateTime getBoxTime = System.DateTime.Parse(curGetTreasureBox.GetBoxTime);
            System.TimeSpan elapsed = UnitySingleton<NetTime>.This.GetTimeNow().Subtract(getBoxTime);
            int elapsedSeconds = (int)elapsed.TotalSeconds;
            Debug_ger.LogError("delta_T:" + elapsedSeconds);
            if (elapsedSeconds >= ResourcesLoad.excelData.TreasureBoxDatas[curGetTreasureBox.TreasureBoxType].Time * 60)
            {
                curSecond = 0;
            }
            else
            {
                curSecond = ResourcesLoad.excelData.TreasureBoxDatas[curGetTreasureBox.TreasureBoxType].Time * 60 - elapsedSeconds;
            }
            // A coroutine started by its string name can only be stopped by that name. Stopping
            // first keeps two loops from decrementing curSecond at once.
            StopCoroutine("updateBoxTime");
            StartCoroutine("updateBoxTime");
        }
    }

    public void LockBox()
    {
        TimeText.gameObject.SetActive(false);
        BoxImage.gameObject.SetActive(false);
        Title.sprite = EmptyBox;
        StopCoroutine("updateBoxTime");
        curGetTreasureBox = null;
    }


    public void InitBoxInfo(GetTreasureBox box)
    {
        GetComponent<Animator>().enabled = false;
        curGetTreasureBox = box;
        TreasureBoxType type = (TreasureBoxType)box.TreasureBoxType;
        TimeText.gameObject.SetActive(true);
        BoxImage.gameObject.SetActive(true);
        Title.gameObject.SetActive(true);
        // Types other than these three keep whatever sprites were set before.
        switch (type)
        {
            case TreasureBoxType.Copper:
                {
                    Title.sprite = BoxLow;
                    BoxImage.sprite = BoxImageLow;
                }
                break;
            case TreasureBoxType.Silver:
                {
                    Title.sprite = BoxMid;
                    BoxImage.sprite = BoxImageMid;
                }
                break;
            case TreasureBoxType.Gold:
                {
                    Title.sprite = BoxHigh;
                    BoxImage.sprite = BoxImageHigh;
                }
                break;
        }
        System.DateTime getBoxTime = System.DateTime.Parse(box.GetBoxTime);
        System.TimeSpan elapsed = UnitySingleton<NetTime>.This.GetTimeNow().Subtract(getBoxTime);
        int elapsedSeconds = (int)elapsed.TotalSeconds;
        Debug_ger.LogError("delta_T:" + elapsedSeconds);
        if (elapsedSeconds >= ResourcesLoad.excelData.TreasureBoxDatas[curGetTreasureBox.TreasureBoxType].Time * 60)
        {
            curSecond = 0;
            isCanOpen = true;
        }
        else
        {
            // Example: a 5-minute box picked up 120 seconds ago gives 300 - 120 = 180 seconds
            // left.
            curSecond = ResourcesLoad.excelData.TreasureBoxDatas[curGetTreasureBox.TreasureBoxType].Time * 60 - elapsedSeconds;
            isCanOpen = false;
        }
        StopCoroutine("updateBoxTime");
        StartCoroutine("updateBoxTime");
        
    }

    IEnumerator updateBoxTime()
    {
        TimeText.text = Utils.SecondDateTime(curSecond);
        yield return new WaitForSecondsRealtime(1f);
        curSecond--;
        // A countdown that starts at 0 still shows one tick and goes to -1 before the box becomes
        // openable.
        if (curSecond <= 0)
        {
            isCanOpen = true;
            TimeText.text = "点击打开";
            GetComponent<Animator>().enabled = true;
            yield break;
        }
        GetComponent<Animator>().enabled = false;
        // Each tick starts a fresh instance by name, so the string-based Stop calls still end the
        // chain.
        StartCoroutine("updateBoxTime");
    }

    void OpenBox()
    {
        // LockBox sets Title to EmptyBox, which marks an empty slot, so clicks on that slot are
        // ignored.
        if (Title.sprite == EmptyBox) return;
        UnitySingleton<UiManager>.This.openBoxRewardUI.gameObject.SetActive(true);
        UnitySingleton<UiManager>.This.openBoxRewardUI.Init(this.gameObject, curGetTreasureBox, isCanOpen);
    }
}
