/*
 * Shows one withdrawal entry from an AwardTxConfig: the number of withdrawals left, and an amount
 * split across "0", "." and "1" children under both lidz and msg. Each UpdateInfo overload stores
 * the config, sets the count text and calls SetLIDZ_Msgtext. That method maps awardid to an amount
 * and to MdTypeId, or destroys the entry when the id is not 3, 4 or 5.
 */
using UnityEngine;
using UnityEngine.UI;


public class TxPrefab : MonoBehaviour
{
    public Text TXTimes;//提现次数

    public Transform lidz;//历史观看广告获得的励志资

    public Transform msg;//客服消息提示

    public Button txBtn;

    public AwardTxConfig txConfig;

    /// <summary>
    /// Set to 1, 2 or 3 for award ids "3", "4" and "5"; left at 0 when the id is unknown.
    /// </summary>
    private int MdTypeId = 0;

    void Start()
    {
        txBtn.onClick.AddListener(TX);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateInfo(AwardTxConfig Config)
    {
        txConfig = Config;
        Debug_ger.LogError("txConfig.id" + txConfig.awardid + "{txConfig.awardNum" + txConfig.awardNum);

        TXTimes.text = "可提现" + txConfig.awardNum + "次";

        //只显示励志说好句部分的的文字和数据
        SetLIDZ_Msgtext(txConfig.awardid);
    }

    /// <summary>
    /// Reads the config from UserData.TxConfigs; an index outside that collection throws before any
    /// text changes.
    /// </summary>
    public void UpdateInfo(int i)
    {
        txConfig = UserData.TxConfigs[i];
        Debug_ger.LogError("txConfig.id" + txConfig.awardid + "{txConfig.awardNum" + txConfig.awardNum);

        TXTimes.text = "可提现" + txConfig.awardNum + "次";

        //只显示励志说好句部分的的文字和数据
        SetLIDZ_Msgtext(txConfig.awardid);
    }


    /// <summary>
    /// 设置励志资及其文本消息
    /// </summary>
    /// <param name="awardid"></param>
    void SetLIDZ_Msgtext(string awardid)
    {
        Debug_ger.LogError("awardid" + awardid);

        // awardid is compared as text: "3" gives 0.3, "4" gives 0.5 and "5" gives 1. Any other id
        // destroys this entry, and the return keeps the child objects from being changed, since
        // Destroy only takes effect after the current frame.
        float LIDZ = 0.3f;
        //选择对应的奖励并设置对应奖励文本
        if (awardid == 3.ToString())
        {
            LIDZ = 0.3f;

            MdTypeId = 1;
        }
        else if (awardid == 4.ToString())
        {
            LIDZ = 0.5f;

            MdTypeId = 2;
        }
        else if (awardid == 5.ToString())
        {
            LIDZ = 1f;

            MdTypeId = 3;
        }
        else
        {
            Debug_ger.LogError("提现奖励出错");
            //显示空白

            LIDZ = 0;

            Destroy(this.gameObject);

            return;
        }


        // At 1 or more only the "1" child is shown, holding the truncated whole number, so 1 shows
        // as "1" with no point.
        if (LIDZ >= 1)
        {
            lidz.Find("0").gameObject.SetActive(false);
            lidz.Find(".").gameObject.SetActive(false);
            lidz.Find("1").gameObject.SetActive(true);
            lidz.Find("1").GetComponent<Text>().text = ((int)LIDZ).ToString(); //励志资小数物体


            msg.Find("0").gameObject.SetActive(false);
            msg.Find(".").gameObject.SetActive(false);
            msg.Find("1").gameObject.SetActive(true);
            msg.Find("1").GetComponent<Text>().text = ((int)LIDZ).ToString();//客户端外显提示小数物体
        }
        else
        {
            //0.3 to "0"  "3"
            string[] strArray = LIDZ.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');

            // The invariant culture keeps "." as the separator whatever the device locale, so 0.5
            // always splits into "0" and "5" for the whole-number and fraction children.
            lidz.Find("0").gameObject.SetActive(true);
            lidz.Find("0").GetComponent<Text>().text = strArray[0];//励志资整数物体
            lidz.Find(".").gameObject.SetActive(true);
            lidz.Find("1").gameObject.SetActive(true);
            lidz.Find("1").GetComponent<Text>().text = strArray[1];//励志资小数物体


            msg.Find("0").gameObject.SetActive(true);
            msg.Find("0").GetComponent<Text>().text = strArray[0];//客户端外显提示整数物体
            msg.Find(".").gameObject.SetActive(true);
            msg.Find("1").gameObject.SetActive(true);
            msg.Find("1").GetComponent<Text>().text = strArray[1];//客户端外显提示小数物体
        }

        LayoutRebuilder.ForceRebuildLayoutImmediate(msg.GetComponent<RectTransform>());//重建layout 从子物体向父级 然后重建
    }

    void TX()
    {

    }

}
