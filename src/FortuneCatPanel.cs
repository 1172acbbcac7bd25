/*
 * Shows the amount held in the cat (InCatHbNum) and the extra it yields at CatYield, and lets the
 * player collect it. Each enable refreshes the panel and rebinds the receive button. With a
 * positive balance the button goes through Receive, which pays out only in the success callback of
 * AD.OpenVideo. With a zero balance it calls ReStart, which pays out directly. The payout adds
 * InCatHbNum × CatYield to HbNum, zeroes the balance, records the network time and calls
 * InitCatTime before hiding the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FortuneCatPanel : MonoBehaviour
{
    public Button CloseBtn;
    public Button ReceiveBtn;
    public Text InCatHbNumText;
    public Text InCatYieldHbNumText;
    public Sprite Can;
    public Sprite NoCan;
    // Start is called before the first frame update
    void Start()
    {
        CloseBtn.onClick.AddListener(()=> { this.gameObject.SetActive(false); });
    }

    private void OnEnable()
    {
        UpdateCatUi();
    }

    private void UpdateCatUi()
    {
        Timer.Schedule(UnitySingleton<UiManager>.This, 0.5f, () => { AD.OpenPlaque("game_in"); }, true);
        GARSABEXManager.instance.CheckAdReady("item_mfzs", ReceiveBtn.gameObject);
        InCatHbNumText.text = UserData.InCatHbNum.ToString() + "元";
        // The extra is the balance times (CatYield − 1); for example 10 × (1.5 − 1) = 5, formatted
        // by Utils.SaveFloat_Two.
        InCatYieldHbNumText.text = Utils.SaveFloat_Two(UserData.InCatHbNum * (UserData.CatYield - 1)) + "元";

        // This runs on every enable and after each payout, so without clearing, Receive or ReStart
        // would stack up and fire several times per click.
        ReceiveBtn.onClick.RemoveAllListeners();
        // Interactable follows CatIsCanReceive whatever the balance is, so the zero-balance
        // ReStart button can still be disabled.
        ReceiveBtn.interactable = UserData.CatIsCanReceive;
        if (UserData.InCatHbNum > 0)
        {
            ReceiveBtn.onClick.AddListener(Receive);
            ReceiveBtn.transform.Find("Image").gameObject.SetActive(true);
            ReceiveBtn.transform.Find("Name").GetComponent<Image>().sprite = Can;
            ReceiveBtn.transform.Find("Name").localPosition = new Vector2(60f, 0);
        }
        else
        {
            ReceiveBtn.onClick.AddListener(ReStart);
            ReceiveBtn.gameObject.SetActive(true);
            ReceiveBtn.transform.Find("Image").gameObject.SetActive(false);
            ReceiveBtn.transform.Find("Name").GetComponent<Image>().sprite = NoCan;
            ReceiveBtn.transform.Find("Name").localPosition = Vector2.zero;
        }

        // The sprite swaps above differ in size, so this resizes the image to the sprite chosen.
        ReceiveBtn.transform.Find("Name").GetComponent<Image>().SetNativeSize();
    }

    private void Receive()
    {
        AD.OpenVideo("item_mfzs", () =>
        {
            MD.AddMd("self_kitty_play", "paly", null);
            UserData.CatIsCanReceive = false;
            UserData.CatReceiveTime = UnitySingleton<NetTime>.This.GetTimeNow().ToString();
            UserData.HbNum += UserData.InCatHbNum * UserData.CatYield;
            UserData.InCatHbNum = 0;
            UnitySingleton<UiManager>.This.updateTopUi();
            // Refreshes against the now-zero balance before hiding; OnEnable refreshes again the
            // next time the panel opens.
            UpdateCatUi();
            UnitySingleton<MusicManager>.This.playCatSound();
            UnitySingleton<UiManager>.This.InitCatTime();
            this.gameObject.SetActive(false);
        }, () => { UnitySingleton<GameContral>.This.ShowTips("视频播放失败"); },
            () => { UnitySingleton<GameContral>.This.ShowTips("视频播放失败"); });
    }

    private void ReStart()
    {
        UserData.CatIsCanReceive = false;
        UserData.CatReceiveTime = UnitySingleton<NetTime>.This.GetTimeNow().ToString();
        // InCatHbNum is 0 whenever this listener is bound, so 0 × CatYield adds nothing. This path
        // mainly resets the receive flag and the time.
        UserData.HbNum += UserData.InCatHbNum * UserData.CatYield;
        UserData.InCatHbNum = 0;
        UnitySingleton<UiManager>.This.updateTopUi();
        UpdateCatUi();
        UnitySingleton<MusicManager>.This.playCatSound();
        UnitySingleton<UiManager>.This.InitCatTime();
        this.gameObject.SetActive(false);
    }
}
