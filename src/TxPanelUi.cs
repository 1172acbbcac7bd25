/*
 * Drives a withdrawal panel with two sets of toggles: condition entries built from TxTaskDatas,
 * and plain entries built by grouping txDatas rows by MoneyNum. Awake creates both sets once, and
 * OnEnable refreshes labels, availability and the guide each time the panel is shown. The refresh
 * finds condition toggles by child index and plain toggles by a name equal to the amount, so those
 * children must keep their order and names. Picking a plain amount stores its first incomplete row
 * in SeletData, while picking a condition entry clears it and shows that entry's requirements. Tx
 * checks SeletData against the Ingot balance, and when the network call succeeds it marks the row
 * complete and refreshes the plain toggles; guide progress lives in the "Guide" PlayerPrefs key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TxPanelUi : MonoBehaviour
{
    public Button CloseBtn;//关闭按钮
    public Transform TxParent;//提现层
    public Button TxHistoryBtn;//提现历史按钮

    //普通提现
    public Transform NormalTxPrefabParent;//普通提现父物体
    public GameObject TxPrefabObj;//按钮prefab

    /// <summary>
    /// Row that Tx will withdraw; null means no plain amount is chosen, so Tx shows a tip and
    /// returns. Selecting a condition toggle sets it back to null.
    /// </summary>
    public TXData SeletData = null;

    //条件提现
    public Transform ConditionTxPrefabParent;//条件提现按钮父物体
    public Transform ConditionTxRequiresParent;//条件提现条件父级
    public Transform ConditionTxRequiresParentConect;//条件提现条件连接物体
    public GameObject TxConditionObj;//条件position

    public Button TxBtn;//提现按钮

    public GameObject guideStep7;
    public GameObject guideStep8;

    /// <summary>
    /// Runs before OnEnable, which relies on the children created here: UpdateConditionTxPanel
    /// reads them by index and UpdateNormalTx finds them by name.
    /// </summary>
    private void Awake()
    {
        InitConditionTxPanel();//初始化条件提现界面

        InitNormalTx2();//初始化普通提现界面
    }


    void Start()
    {
        // Finishes guide step 8 first, so a guide still at 8 is moved to 99 before the panel
        // hides.
        CloseBtn.onClick.AddListener(() =>
        {
            OnGuideStep8ClickNext();

            this.gameObject.SetActive(false);
        });

        TxHistoryBtn.onClick.AddListener(ShowTxHistory);

        TxBtn.onClick.AddListener(Tx);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Runs on every activation, so counts changed elsewhere show up as soon as the panel is opened
    /// again.
    /// </summary>
    private void OnEnable()
    {
        UpdateConditionTxPanel();

        UpdateNormalTx();

        UpdateGuide();
    }


    /// <summary>
    /// Shows step 7 only when the key exists and holds 6; any other value leaves both guide objects
    /// as they already are.
    /// </summary>
    public void UpdateGuide()
    {
        if (PlayerPrefs.HasKey("Guide"))
        {
            if (PlayerPrefs.GetInt("Guide") == 6)
            {
                MD.AddMd("lead_play7_show");

                guideStep7.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Called from the Tx success callback. Any stored value other than 99, including one that
    /// never reached 6, ends at 8 with step 8 shown.
    /// </summary>
    public void OnGuideStep7ClickNext()
    {
        if (PlayerPrefs.GetInt("Guide") == 99)
        {
            return;
        }

        guideStep7.SetActive(false);
        guideStep8.SetActive(false);

        PlayerPrefs.SetInt("Guide", 7);

        guideStep8.SetActive(true);

        MD.AddMd("lead_play8_show");

        // The value stored at the end is 8, the state that OnGuideStep8ClickNext and the close
        // button test for.
        PlayerPrefs.SetInt("Guide", 8);
    }

    public void OnGuideStep8ClickNext()
    {
        guideStep7.SetActive(false);
        guideStep8.SetActive(false);

        // Once this flag key is set, later calls skip the event even if Guide is still 8.
        if (!DataPrefabs.HasKey("Event_lead_play8_click"))
        {
            if (PlayerPrefs.GetInt("Guide") == 8)
            {
                MD.AddMd("lead_play8_click");

                DataPrefabs.SetString("Event_lead_play8_click", "Event_lead_play8_click");
            }
        }

        // Only a guide at 8 is finished; earlier states stay as they are, so closing the panel
        // early does not skip steps 6 or 7.
        if (PlayerPrefs.GetInt("Guide") == 8)
        {
            PlayerPrefs.SetInt("Guide", 99);
        }
    }

    /// <summary>
    /// Counts rows and completed rows per MoneyNum, then instantiates one TxPrefabObj per distinct
    /// amount without naming, labelling or wiring it.
    /// </summary>
    void InitNormalTx()
    {
        //key海棠币数值  value 对应海棠币数量
        Dictionary<float, int> dic = new Dictionary<float, int>();
        for (int i = 0; i < ResourcesLoad.excelData.txDatas.Length; i++)
        {
            if (dic.ContainsKey(ResourcesLoad.excelData.txDatas[i].MoneyNum))
            {
                int oldVal = dic[ResourcesLoad.excelData.txDatas[i].MoneyNum];
                oldVal += 1;
                dic[ResourcesLoad.excelData.txDatas[i].MoneyNum] = oldVal;
            }
            else
            {
                dic.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 1);
            }
        }

        //key海棠币数值  value 对应海棠币已经完成数量
        Dictionary<float, int> completedCounts = new Dictionary<float, int>();
        for (int i = 0; i < ResourcesLoad.excelData.txDatas.Length; i++)
        {
            if (completedCounts.ContainsKey(ResourcesLoad.excelData.txDatas[i].MoneyNum))
            {
                if (ResourcesLoad.excelData.txDatas[i].isComplete)
                {
                    int oldVal = completedCounts[ResourcesLoad.excelData.txDatas[i].MoneyNum];
                    oldVal += 1;
                    completedCounts[ResourcesLoad.excelData.txDatas[i].MoneyNum] = oldVal;
                }
            }
            else
            {
                if (ResourcesLoad.excelData.txDatas[i].isComplete)
                {
                    completedCounts.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 1);
                }
                else
                {
                    completedCounts.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 0);
                }
            }
        }

        foreach (KeyValuePair<float, int> pair in completedCounts)
        {
            Debug.LogError(pair.Key);
            Debug.LogError(pair.Value);
        }

        var iter = dic.GetEnumerator();
        for (int i = 0; i < dic.Count; i++)
        {
            float Key = 0;
            int completedCount = 0;
            if (iter.MoveNext())
            {
                Key = iter.Current.Key;
                completedCount = iter.Current.Value;
                completedCount = completedCounts[Key];
            }

            GameObject tx = GameObject.Instantiate(TxPrefabObj, NormalTxPrefabParent.transform);
        }
    }

    /// <summary>
    /// Groups rows by amount, counts the completed rows per amount, and creates one toggle per
    /// amount named after the amount. A second pass then turns on the first amount that still has
    /// rows left. Example: amounts 0.3, 0.3 and 1 with one 0.3 row complete give groups {0.3: two
    /// rows, 1: one row} and counts {0.3: 1, 1: 0}. The 0.3 toggle shows one use left, and the 0.3
    /// toggle is the one turned on.
    /// </summary>
    void InitNormalTx2()
    {
        //key海棠币数值  value 对应海棠币数量
        Dictionary<float, List<TXData>> dic = new Dictionary<float, List<TXData>>();
        // Each list keeps txDatas order, and that is the order the first-incomplete searches below
        // walk.
        for (int i = 0; i < ResourcesLoad.excelData.txDatas.Length; i++)
        {
            if (dic.ContainsKey(ResourcesLoad.excelData.txDatas[i].MoneyNum))
            {
                dic[ResourcesLoad.excelData.txDatas[i].MoneyNum].Add(ResourcesLoad.excelData.txDatas[i]);
            }
            else
            {
                List<TXData> TXDatalist = new List<TXData>();
                TXDatalist.Add(ResourcesLoad.excelData.txDatas[i]);
                dic.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, TXDatalist);
            }
        }

        //key海棠币数值  value 对应海棠币已经完成数量
        Dictionary<float, int> completedCounts = new Dictionary<float, int>();
        // Every amount gets a key, even one with zero complete rows, so the completedCounts[Key]
        // lookups below always find it.
        for (int i = 0; i < ResourcesLoad.excelData.txDatas.Length; i++)
        {
            if (completedCounts.ContainsKey(ResourcesLoad.excelData.txDatas[i].MoneyNum))
            {
                if (ResourcesLoad.excelData.txDatas[i].isComplete)
                {
                    int oldVal = completedCounts[ResourcesLoad.excelData.txDatas[i].MoneyNum];
                    oldVal += 1;
                    completedCounts[ResourcesLoad.excelData.txDatas[i].MoneyNum] = oldVal;
                }
            }
            else
            {
                if (ResourcesLoad.excelData.txDatas[i].isComplete)
                {
                    completedCounts.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 1);

                }
                else
                {
                    completedCounts.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 0);
                }
            }
        }

        foreach (KeyValuePair<float, int> pair in completedCounts)
        {
            Debug.LogError(pair.Key);
            Debug.LogError(pair.Value);
        }

        // The loop runs dic.Count times, so MoveNext always succeeds and toggles appear in the
        // dictionary's enumeration order.
        var iter = dic.GetEnumerator();
        for (int i = 0; i < dic.Count; i++)
        {
            float Key = 0;
            List<TXData> sameMoneyDatas = new List<TXData>();
            int completedCount = 0;
            if (iter.MoveNext())
            {
                Key = iter.Current.Key;
                sameMoneyDatas = iter.Current.Value;
                completedCount = completedCounts[Key];
            }

            GameObject txToggle = GameObject.Instantiate(TxPrefabObj, NormalTxPrefabParent.transform);
            // The name must equal Key.ToString(), because the second pass here and UpdateNormalTx
            // find the toggle with that same string.
            txToggle.name = Key.ToString();
            txToggle.transform.Find("Label").GetComponent<Text>().text = Key.ToString() + "元";
            // Count not above completed means every row of this amount is used. The toggle is
            // disabled, removed from the group and given no listener.
            if (sameMoneyDatas.Count <= completedCount)
            {
                txToggle.GetComponent<Toggle>().interactable = false;
                txToggle.GetComponent<Toggle>().group = null;
                txToggle.transform.Find("NotSelete").gameObject.SetActive(true);
                txToggle.transform.Find("tip").gameObject.SetActive(false);
            }
            else
            {
                txToggle.GetComponent<Toggle>().interactable = true;
                // The ToggleGroup on this panel also holds the condition toggles, so turning on
                // any entry turns off all the others.
                txToggle.GetComponent<Toggle>().group = GetComponent<ToggleGroup>();
                txToggle.transform.Find("NotSelete").gameObject.SetActive(false);
                txToggle.transform.Find("tip").gameObject.SetActive(true);
                txToggle.transform.Find("tip/Text").GetComponent<Text>().text = String.Format("剩余{0}次", (sameMoneyDatas.Count - completedCount));

                // The closure keeps this amount's row list, so it sees isComplete flags that Tx
                // later sets to true and always picks the first row still incomplete. If it finds
                // such a row, it also hides the condition requirement area.
                txToggle.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn)
                {
                    if (isOn)
                    {
                        for (int f = 0; f < sameMoneyDatas.Count; f++)
                        {
                            if (sameMoneyDatas[f].isComplete == false)
                            {
                                ConditionTxRequiresParent.gameObject.SetActive(false);

                                SeletData = sameMoneyDatas[f];

                                break;
                            }
                        }
                    }
                });
            }
        }

        // Second walk in the same order: it turns on the first amount with rows left, then stops.
        // If every amount is used up, nothing is selected and SeletData stays null.
        var iter1 = dic.GetEnumerator();
        for (int i = 0; i < dic.Count; i++)
        {
            float Key = 0;
            List<TXData> sameMoneyDatas = new List<TXData>();
            int completedCount = 0;
            if (iter1.MoveNext())
            {
                Key = iter1.Current.Key;
                sameMoneyDatas = iter1.Current.Value;
                completedCount = completedCounts[Key];
            }

            GameObject txToggle = NormalTxPrefabParent.Find(Key.ToString()).gameObject;

            if (sameMoneyDatas.Count > completedCount)
            {
                txToggle.GetComponent<Toggle>().interactable = true;
                // Setting isOn also fires the listener added above; the loop below then assigns
                // the same first incomplete row.
                txToggle.GetComponent<Toggle>().isOn = true;

                for (int f = 0; f < sameMoneyDatas.Count; f++)
                {
                    if (sameMoneyDatas[f].isComplete == false)
                    {
                        SeletData = sameMoneyDatas[f];

                        break;
                    }
                }

                break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the same groups and counts from the current isComplete flags and updates the
    /// toggles created by InitNormalTx2, finding them by name. It adds no listeners. It keeps
    /// SeletData in step with the data: if its amount is used up, the selection is cleared; if not,
    /// it moves to the first incomplete row of that amount. Example: after Tx completes the first
    /// 0.3 row, SeletData moves to the second 0.3 row and the label shows one use left.
    /// </summary>
    void UpdateNormalTx()
    {
        //key海棠币数值  value 对应海棠币数量
        Dictionary<float, List<TXData>> dic = new Dictionary<float, List<TXData>>();
        for (int i = 0; i < ResourcesLoad.excelData.txDatas.Length; i++)
        {
            if (dic.ContainsKey(ResourcesLoad.excelData.txDatas[i].MoneyNum))
            {
                dic[ResourcesLoad.excelData.txDatas[i].MoneyNum].Add(ResourcesLoad.excelData.txDatas[i]);
            }
            else
            {
                List<TXData> TXDatalist = new List<TXData>();
                TXDatalist.Add(ResourcesLoad.excelData.txDatas[i]);
                dic.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, TXDatalist);
            }
        }

        //key海棠币数值  value 对应海棠币已经完成数量
        Dictionary<float, int> completedCounts = new Dictionary<float, int>();
        for (int i = 0; i < ResourcesLoad.excelData.txDatas.Length; i++)
        {
            if (completedCounts.ContainsKey(ResourcesLoad.excelData.txDatas[i].MoneyNum))
            {
                if (ResourcesLoad.excelData.txDatas[i].isComplete)
                {
                    int oldVal = completedCounts[ResourcesLoad.excelData.txDatas[i].MoneyNum];
                    oldVal += 1;
                    completedCounts[ResourcesLoad.excelData.txDatas[i].MoneyNum] = oldVal;
                }
            }
            else
            {
                if (ResourcesLoad.excelData.txDatas[i].isComplete)
                {
                    completedCounts.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 1);

                }
                else
                {
                    completedCounts.Add(ResourcesLoad.excelData.txDatas[i].MoneyNum, 0);
                }
            }
        }

        foreach (KeyValuePair<float, int> pair in completedCounts)
        {
            Debug.LogError(pair.Key);
            Debug.LogError(pair.Value);
        }

        var iter = dic.GetEnumerator();
        for (int i = 0; i < dic.Count; i++)
        {
            float Key = 0;
            List<TXData> sameMoneyDatas = new List<TXData>();
            int completedCount = 0;
            if (iter.MoveNext())
            {
                Key = iter.Current.Key;
                sameMoneyDatas = iter.Current.Value;
                completedCount = completedCounts[Key];
            }

            GameObject txToggle = NormalTxPrefabParent.Find(Key.ToString()).gameObject;
            txToggle.transform.Find("Label").GetComponent<Text>().text = Key.ToString() + "元";
            if (sameMoneyDatas.Count <= completedCount)
            {
                txToggle.GetComponent<Toggle>().interactable = false;
                txToggle.GetComponent<Toggle>().group = null;
                txToggle.transform.Find("NotSelete").gameObject.SetActive(true);
                txToggle.transform.Find("tip").gameObject.SetActive(false);

                // Clearing this makes the next Tx show the conditions tip instead of withdrawing
                // an amount with no rows left.
                if (SeletData != null && SeletData.MoneyNum == Key)
                {
                    SeletData = null;
                }
            }
            else
            {
                txToggle.GetComponent<Toggle>().interactable = true;
                txToggle.GetComponent<Toggle>().group = GetComponent<ToggleGroup>();
                txToggle.transform.Find("NotSelete").gameObject.SetActive(false);
                txToggle.transform.Find("tip").gameObject.SetActive(true);
                txToggle.transform.Find("tip/Text").GetComponent<Text>().text = String.Format("剩余{0}次", (sameMoneyDatas.Count - completedCount));

                // Only the selected amount is searched; SeletData may still point at a row whose
                // isComplete was just set, and the search replaces it with the next open one.
                if (SeletData != null)
                {
                    if (SeletData.MoneyNum == Key)
                    {
                        for (int f = 0; f < sameMoneyDatas.Count; f++)
                        {
                            if (sameMoneyDatas[f].isComplete == false)
                            {
                                SeletData = sameMoneyDatas[f];

                                break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates one toggle per TxTaskData under ConditionTxPrefabParent, in list order;
    /// UpdateConditionTxPanel later matches child j to task j.
    /// </summary>
    void InitConditionTxPanel()
    {
        for (int j = 0; j < ResourcesLoad.excelData.TxTaskDatas.Count; j++)
        {
            //实例化预制件
            GameObject tx = GameObject.Instantiate(TxPrefabObj, ConditionTxPrefabParent);

            //显示海堂币
            UpdateTxPrefab(tx.transform, ResourcesLoad.excelData.TxTaskDatas[j]);

            //tuggle 组,所有可以点击的都在组里
            tx.GetComponent<Toggle>().group = GetComponent<ToggleGroup>();

            //点击处理
            TxTaskData txData = ResourcesLoad.excelData.TxTaskDatas[j];
            // txData is declared inside the loop, so each listener keeps its own task. Clearing
            // SeletData means Tx refuses while a condition entry is selected.
            tx.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn)
            {
                    if (isOn)
                    {
                        SeletData = null;//处理条件提现

                        UpdateConditionTxRequires(txData);
                    }
            });
        }

      
    }

    /// <summary>
    /// Refreshes the labels by child index, so the parent needs at least TxTaskDatas.Count children
    /// in their original order. The layouts are then rebuilt at once, so sizes match the new text
    /// in the same frame.
    /// </summary>
    void UpdateConditionTxPanel()
    {
        for (int j = 0; j < ResourcesLoad.excelData.TxTaskDatas.Count; j++)
        {
            //显示海堂币
            UpdateTxPrefab(ConditionTxPrefabParent.GetChild(j), ResourcesLoad.excelData.TxTaskDatas[j]);
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(ConditionTxPrefabParent.GetComponent<RectTransform>());//重建layout
        LayoutRebuilder.ForceRebuildLayoutImmediate(ConditionTxRequiresParent.GetComponent<RectTransform>());//重建layout
        LayoutRebuilder.ForceRebuildLayoutImmediate(ConditionTxPrefabParent.parent.GetComponent<RectTransform>());//重建layout
    }

    /// <summary>
    /// Writes only the label text, TxHbNum followed by the currency unit; the toggle state is left
    /// untouched.
    /// </summary>
    void UpdateTxPrefab(Transform txprefab,TxTaskData taskData)
    {

            //显示海堂币
            txprefab.Find("Label").GetComponent<Text>().text = taskData.TxHbNum + "元";
          
    }

    /// <summary>
    /// Shows the requirement area and fills two rows, row 0 from Task1 and row 1 from Task2. A
    /// numeric TaskNum compares a user count with that number; for example, Task1Num "7" with
    /// signDays 3 gives the title "3/7" and a slider value of about 0.43. A non-numeric TaskNum is
    /// read as a Dan name and compared with UserData.CurDan. Text that is neither an integer nor a
    /// Dan name makes Enum.Parse throw.
    /// </summary>
    void UpdateConditionTxRequires(TxTaskData taskData)
    {
        //打开条件提现显示
        ConditionTxRequiresParent.gameObject.SetActive(true);

        // The two rows are created on the first selection only and reused on every later one, so
        // the panel never gets more than two.
        if (ConditionTxRequiresParentConect.childCount == 0)
        {
            for (int i = 0; i < 2; i++)
            {
                //显示条件提现
                GameObject.Instantiate(TxConditionObj, ConditionTxRequiresParentConect);
            }
        }

        for (int i = 0; i < 2; i++)
        {
            if (i == 0)
            {
                int needNum = 0;

                //如果是id则是对应天数
                if (int.TryParse(taskData.Task1Num, out needNum))
                {
                    //用户对应需求天数
                    int UserNum = 0;

                    // Only LxSign and PvpWin supply a user count; any other task name leaves it at
                    // 0, so the title shows 0 of the target.
                    if (taskData.Task1 == "LxSign")
                    {
                        UserNum = DataPrefabs.GetInt("signDays", 0);
                    }
                    else if (taskData.Task1 == "PvpWin")
                    {
                        UserNum = UserData.savePvpHistoty.WinTimes;
                    }

                    //条件描述和对应条件完成进度
                    ConditionTxRequiresParentConect.GetChild(i).Find("Title").GetComponent<Text>().text = taskData.Task1Des + " " + String.Format("{0}/{1}", UserNum, taskData.Task1Num);
                    // Slider clamps the value to its range, so a count above the target still
                    // shows a full bar.
                    ConditionTxRequiresParentConect.GetChild(i).Find("ConditionProgress").GetComponent<Slider>().value = ((float)UserNum / needNum);
                }
                else
                {
                    // BePromotedDatas is indexed by the Dan value, both for the current rank and
                    // for the target rank, so it needs an entry for each.
                    Dan dan = (Dan)Enum.Parse(typeof(Dan), taskData.Task1Num);
                
                    ConditionTxRequiresParentConect.GetChild(i).Find("Title").GetComponent<Text>().text = taskData.Task1Des + " " + ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan].Name + "/" + ResourcesLoad.excelData.BePromotedDatas[(int)dan].Name;
                    ConditionTxRequiresParentConect.GetChild(i).Find("ConditionProgress").GetComponent<Slider>().value = ((float)UserData.CurDan / (int)dan);
                }
            }
            else if (i == 1)
            {
                // A hidden row stays hidden until a task that has a Task2 is selected and turns it
                // back on.
                if (string.IsNullOrWhiteSpace(taskData.Task2))//如果任务2没有赋值
                {
                    ConditionTxRequiresParentConect.GetChild(i).gameObject.SetActive(false);
                }
                else
                {

                    ConditionTxRequiresParentConect.GetChild(i).gameObject.SetActive(true);


                    int needNum = 0;

                    //如果是id则是对应天数
                    if (int.TryParse(taskData.Task2Num, out needNum))
                    {
                        //用户对应需求天数
                        int UserNum = 0;

                        if (taskData.Task2 == "LxSign")
                        {
                            UserNum = DataPrefabs.GetInt("signDays", 0);
                        }
                        else if (taskData.Task2 == "PvpWin")
                        {
                            UserNum = UserData.savePvpHistoty.WinTimes;
                        }


                        ConditionTxRequiresParentConect.GetChild(i).Find("Title").GetComponent<Text>().text = taskData.Task2Des + " " + String.Format("{0}/{1}", UserNum, taskData.Task2Num);
                        ConditionTxRequiresParentConect.GetChild(i).Find("ConditionProgress").GetComponent<Slider>().value = ((float)UserNum / needNum);
                    }
                    else
                    {
                        Dan dan = (Dan)Enum.Parse(typeof(Dan), taskData.Task2Num);

                        ConditionTxRequiresParentConect.GetChild(i).Find("Title").GetComponent<Text>().text = taskData.Task2Des + " " + ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan].Name + "/" + ResourcesLoad.excelData.BePromotedDatas[(int)dan].Name;
                        ConditionTxRequiresParentConect.GetChild(i).Find("ConditionProgress").GetComponent<Slider>().value = ((float)UserData.CurDan / (int)dan);
                    }
                }
            }
        }
      
        // Rebuilt after the text changes so the rows and the outer list take their new sizes in
        // the same frame.
        LayoutRebuilder.ForceRebuildLayoutImmediate(ConditionTxPrefabParent.GetComponent<RectTransform>());//重建layout
        LayoutRebuilder.ForceRebuildLayoutImmediate(ConditionTxRequiresParent.GetComponent<RectTransform>());//重建layout
        LayoutRebuilder.ForceRebuildLayoutImmediate(ConditionTxPrefabParent.parent.GetComponent<RectTransform>());//重建layout
    }

    void ShowTxHistory()
    {
    }

    /// <summary>
    /// Hides the guide and records the step-7 click once per flag key. It then needs a selected row
    /// and enough Ingot before calling LocalHbTx with that row's amount and type. Example: MoneyNum
    /// 0.3 with Ingot 0.2 shows the balance tip and returns with no network call. The success
    /// callback takes the amount off Ingot, marks the row complete, moves the guide on and
    /// refreshes the plain toggles. The failure callback ends the guide at 99.
    /// </summary>
    void Tx()
    {
        guideStep7.SetActive(false);
        guideStep8.SetActive(false);

        if (!DataPrefabs.HasKey("Event_lead_play7_click"))
        {
            MD.AddMd("lead_play7_click");

            DataPrefabs.SetString("Event_lead_play7_click", "Event_lead_play7_click");
        }

        if (SeletData == null)
        {
            UnitySingleton<GameContral>.This.ShowTips("请完成提现条件");
            return;
        }

        if (UserData.Ingot < SeletData.MoneyNum)
        {
            UnitySingleton<GameContral>.This.ShowTips("元宝不足");
            return;
        }


        Singleton<NetServe>.This.LocalHbTx(SeletData.MoneyNum, SeletData.Type,()=>
        {
            // SeletData is read when the callback runs, not when the request was made.
            UserData.Ingot -= SeletData.MoneyNum;

            UiManager.This.updateTopUi();
            
            // Marks every txDatas entry with the same id as complete; UpdateNormalTx reads these
            // flags.
            for (int f = 0; f < ResourcesLoad.excelData.txDatas.Length; f++)
            {
                if (SeletData.id == ResourcesLoad.excelData.txDatas[f].id)
                {
                    ResourcesLoad.excelData.txDatas[f].isComplete = true;
                }
            }

            // After the guide moves on, UpdateNormalTx moves SeletData to the next open row of the
            // same amount, or clears it if that amount is used up.
            OnGuideStep7ClickNext();

            UpdateNormalTx();
        },
        ()=>
        {
            // On failure the guide objects are hidden and the guide is set to 99, so UpdateGuide
            // will not show step 7 again.
            guideStep7.SetActive(false);
            guideStep8.SetActive(false);
            PlayerPrefs.SetInt("Guide", 99);//结束引导
        });
    }
}
