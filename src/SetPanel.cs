/*
 * A settings panel that shows an ad area and a delayed interstitial when opened, mirrors the music
 * and vibration mute flags in two toggles, and wires buttons for the user agreement, the privacy
 * policy and two ways of closing. OnEnable syncs the toggles every time the panel opens, while
 * Start registers the listeners once.
 */
using UnityEngine;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

public class SetPanel : MonoBehaviour
{
    public Button CloseBtn;
    public Button YHXY;
    public Button YSZC;
    public Toggle MusciBtn;
    public Toggle ShareBtn;

    public Text YHID;

    public Button CloseThis;

    private void OnEnable()
    {
        AD.OpenMSGRect(transform.Find("AdMsg").GetComponent<RectTransform>());
        Timer.Schedule(UnitySingleton<UiManager>.This, 0.5f, new Timer.Task(delegate
        {
            AD.OpenPlaque("game_in");
        }), true);

        Debug.LogError("MusicManager.This.musicMuted:" + UnitySingleton<MusicManager>.This.musicMuted);
        // A checked toggle means muted. Once Start has added the listeners, assigning a different
        // isOn calls them with the current flag.
        MusciBtn.isOn = UnitySingleton<MusicManager>.This.musicMuted;
        ShareBtn.isOn = UnitySingleton<MusicManager>.This.vibrateMuted;
    }
    void Start()
    {
        YHID.text = "用户id：" + UserData.openid;
        CloseBtn.onClick.AddListener(delegate
        {
            AD.CloseMSG();
            UnitySingleton<MusicManager>.This.playClickBtnSound();
            // Closing through this button also navigates: back to the main panel while the
            // pre-match screen is closed, and out of an active game view through ReturnMain.
            if (!UnitySingleton<UiManager>.This.mainUi.gameObject.activeSelf)
            {
                UnitySingleton<UiManager>.This.ShowMainPanel();
                if (UnitySingleton<UiManager>.This.prepareMatchUi.gameObject.activeSelf)
                {
                    UnitySingleton<UiManager>.This.prepareMatchUi.gameObject.SetActive(false);
                }
            }
            if (UnitySingleton<UiManager>.This.gameInfoUi.gameObject.activeSelf)
            {
                UnitySingleton<UiManager>.This.gameInfoUi.ReturnMain();
            }
            gameObject.SetActive(false);
        });
        YHXY.onClick.AddListener(delegate
        {
            UnitySingleton<MusicManager>.This.playClickBtnSound();
            MonoSingleton<CoreManager, CoreBase>.Instance.OpenUserAgreementByWeb();
        });
        YSZC.onClick.AddListener(delegate
        {
            UnitySingleton<MusicManager>.This.playClickBtnSound();
            MonoSingleton<CoreManager, CoreBase>.Instance.OpenPrivacyPolicy();
        });

        MusciBtn.onValueChanged.AddListener(delegate (bool ison)
        {
            // One toggle mutes both the music and the sound effects.
            UnitySingleton<MusicManager>.This.set_music_mute(ison);
            UnitySingleton<MusicManager>.This.set_sound_mute(ison);
        });

        ShareBtn.onValueChanged.AddListener(delegate (bool ison)
        {
            UnitySingleton<MusicManager>.This.SetVibrateState(ison);
        });

        // This button only hides the panel, without the navigation that CloseBtn performs.
        CloseThis.onClick.AddListener(delegate
        {
            AD.CloseMSG();
            UnitySingleton<MusicManager>.This.playClickBtnSound();
            gameObject.SetActive(false);
        });
    }

    void Update()
    {
        
    }
}
