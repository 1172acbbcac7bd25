/*
 * Drives the home screen. Awake wires every button to a handler, and each time the screen is
 * enabled UpdateMainInfo refreshes the lucky bag, fortune cat, treasure boxes, rank, weapon and
 * tutorial widgets from the static UserData and the spreadsheet tables. The Show handlers hide the
 * step-six hint, log a self_lik_enter_click_home event with a location tag, and activate their
 * panel. Energy display is split in two: UpdatePowerUi takes an elapsed time from its caller, and
 * PowerVideoUi switches the start button to its out-of-energy look. PvpStart spends one energy,
 * starts the regeneration clock on UiManager if it is not running, and hands off to the match
 * preparation UI.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class MainUi : MonoBehaviour {

	public Button SetBtn, TxBtn, HbNumBtn;

	[Header("幸运福袋")] public Transform LuckyBagUi, LuckyBagPanel;

	[Header("招财猫")] public Transform FortuneCatUi, FortuneCatPanel;

	[Header("对战能量")] public Button PVPFieldBtn, PvpStartBtn;
	public Transform PowerUi;
	public Button AddPowerBtn;

	[Header("现金提现")] public Button MoneyTxBtn;
	public GameObject TxPanel;

	[Header("对战记录")] public Button PVPHistoryTxBtn;
	public GameObject PVPHistoryPanel;

	[Header("排位奖励")] public Button RankRewardBtn;
	public GameObject DanRewrdPanel;

	[Header("玩法说明")] public Button PlayRuleBtn;
	public GameObject RulePanel;

	[Header("当前任务")] public Transform CurTaskPanel;

	[Header("皮肤")] public Button SkinBtn;
	public GameObject SkinPanel;

	[Header("宝箱")] public Transform BoxPanel;

	public Sprite[] rewardSprites;
	/// <summary>
	/// Tutorial hint overlays. Step 1 is shown on first launch and hidden by PvpStart. Step 6 is
	/// shown when the stored Guide value is 5, and every panel opener except ShowSkinPanel hides
	/// it.
	/// </summary>
	public GameObject guideStep1, guideStep6;
	bool init;

	void Awake() {
		LuckyBagUi.GetComponent<Button>().onClick.AddListener(ShowLuckyBagPanel);
		FortuneCatUi.GetComponent<Button>().onClick.AddListener(ShowFortuneCatPanel);
		// Toggles rather than opens, so a second click on the rule button closes the panel again.
		PlayRuleBtn.onClick.AddListener(() => {
			RulePanel.SetActive(!RulePanel.activeSelf);
			guideStep6.SetActive(false);
			MD.AddMd("self_lik_enter_click_home", "type_id", "中部_玩法说明");
		});
		// The close button is found by path under the panel, so renaming Bg or closeBtn in the
		// prefab makes this throw a null reference in Awake.
		RulePanel.transform.Find("Bg/closeBtn").GetComponent<Button>().onClick.AddListener(() => {
			RulePanel.SetActive(false);
		});
		PvpStartBtn.onClick.AddListener(() => {
			PvpStart();
		});
		MoneyTxBtn.onClick.AddListener(ShowTxPanel);
		RankRewardBtn.onClick.AddListener(ShowRankReward);
		PVPHistoryTxBtn.onClick.AddListener(ShowPVPHistoryPanel);
		SkinBtn.onClick.AddListener(ShowSkinPanel);
		AddPowerBtn.onClick.AddListener(AddPower);

		NetServe.This.LocalHbConfig();
	}

	public void ShowSkinPanel() {
		MD.AddMd("self_lik_enter_click_home", "type_id", "底部_换武器");
		SkinPanel.gameObject.SetActive(true);
	}

	public void ShowPVPHistoryPanel() {
		guideStep6.SetActive(false);
		MD.AddMd("self_lik_enter_click_home", "type_id", "中部_对战记录");
		PVPHistoryPanel.gameObject.SetActive(true);
	}

	public void ShowRankReward() {
		guideStep6.SetActive(false);
		MD.AddMd("self_lik_enter_click_home", "type_id", "中部_排位奖励");
		DanRewrdPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// Runs each time the screen reappears, for example after PvpStart deactivated it, so the
	/// widgets show current UserData; it also re-shows UiManager's shared settings button.
	/// </summary>
	void OnEnable() {
		UpdateMainInfo();
		UiManager.This.SetBtn.gameObject.SetActive(true);
	}

	void Start() { }

	void Update() { }

	public void UpdateMainInfo() {
		MusicManager.This.playBg1();
		UpdateLuckyBagUi();
		UpdateFortuneCatUi();
		UpdateBoxState();
		UpdateDan_Exp();
		UpdateWeapon();
		UpdateGuide();
	}

	/// <summary>
	/// The PlayerPrefs key Guide tracks the tutorial step. With no key, step 1 shows and the key
	/// becomes 1. When the key is 5, step 6 shows and the key becomes 6, so each of these hints
	/// appears once. Any other value shows nothing.
	/// </summary>
	public void UpdateGuide() {
		if (!PlayerPrefs.HasKey("Guide")) {
			guideStep1.SetActive(true);
			MD.AddMd("lead_play1_show", null, null);
			PlayerPrefs.SetInt("Guide", 1);
		}

		if (PlayerPrefs.HasKey("Guide") && PlayerPrefs.GetInt("Guide") == 5) {
			guideStep6.SetActive(true);
			MD.AddMd("lead_play6_show", null, null);
			PlayerPrefs.SetInt("Guide", 6);
		}
	}

	public void UpdateLuckyBagUi() {
		// The float cast avoids integer division. With 3 of 5 battles the bar reads 0.6, the tip
		// asks for 2 more and the button stays disabled; at 5 or more the tip switches and the
		// button becomes clickable.
		LuckyBagUi.transform.Find("LuckyBagProgress").GetComponent<Slider>().value = (float)UserData.LSPvpNum / UserData.LSMaxPvpNum;
		int remainingPvpNum = UserData.LSMaxPvpNum - UserData.LSPvpNum;
		if (remainingPvpNum <= 0) {
			remainingPvpNum = 0;
			LuckyBagUi.transform.Find("Tips").GetComponent<Text>().text = "可打开";
		} else
			LuckyBagUi.transform.Find("Tips").GetComponent<Text>().text = string.Format("打开还需{0}场对战", remainingPvpNum);
		LuckyBagUi.transform.Find("LuckyBagProgress/Text").GetComponent<Text>().text = string.Format("{0}/ {1}", UserData.LSPvpNum, UserData.LSMaxPvpNum);
		if (UserData.LSPvpNum >= UserData.LSMaxPvpNum)
			LuckyBagUi.GetComponent<Button>().interactable = true;
		else
			LuckyBagUi.GetComponent<Button>().interactable = false;
	}

	void ShowLuckyBagPanel() {
		guideStep6.SetActive(false);
		MD.AddMd("self_lik_enter_click_home", "type_id", "顶部_幸运福袋");
		LuckyBagPanel.gameObject.SetActive(true);
	}

	public void UpdateFortuneCatUi() {
		if (UserData.CatIsCanReceive == true) {
			FortuneCatUi.transform.Find("Tips").GetComponent<Text>().text = "可领取";
			FortuneCatUi.GetComponent<Button>().interactable = true;
			FortuneCatUi.transform.Find("FortuneCatProgress").GetComponent<Slider>().value = 1;
		} else {
			// CatUpdateTime is divided by 60 and one is added, so 130 gives 3 minutes and a bar of
			// (5-3)/5 = 0.4. An exact 120 also gives 3. Anything from 240 up is capped at 5, which
			// leaves the bar empty.
			int minutesLeft = UiManager.This.CatUpdateTime / 60 + 1;

			if (minutesLeft >= 5) minutesLeft = 5;
			FortuneCatUi.transform.Find("FortuneCatProgress").GetComponent<Slider>().value = (5 - (float)minutesLeft) / 5;

			FortuneCatUi.transform.Find("Tips").GetComponent<Text>().text = string.Format("下次领取还需{0}分钟", minutesLeft);

			FortuneCatUi.GetComponent<Button>().interactable = false;
		}

		// The stored amount is shown whether or not the cat can be claimed.
		FortuneCatUi.transform.Find("FortuneCatProgress/HbMoneyText").GetComponent<Text>().text = UserData.InCatHbNum.ToString() + "元";
	}

	void ShowFortuneCatPanel() {
		guideStep6.SetActive(false);
		MD.AddMd("self_lik_enter_click_home", "type_id", "顶部_招财猫");
		FortuneCatPanel.gameObject.SetActive(true);
	}

	public void ShowTxPanel() {
		guideStep6.SetActive(false);
		// The DataPrefabs key makes sure the lead_play6_click event is logged only on the first
		// withdrawal click.
		if (!DataPrefabs.HasKey("Event_lead_play6_click")) {
			MD.AddMd("lead_play6_click", null, null);
			DataPrefabs.SetString("Event_lead_play6_click", "Event_lead_play6_click");
		}
		MD.AddMd("self_lik_enter_click_home", "type_id", "中部_现金提现");
		TxPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// time is subtracted from UserData.PowerTime to get the countdown. PowerTime 60 and time 45
	/// shows 15s, and a negative result shows 0s. The countdown is hidden unless UiManager has
	/// started power regeneration.
	/// </summary>
	public void UpdatePowerUi(int time) {
		PowerUi.transform.Find("Progress").GetComponent<Image>().fillAmount = UserData.Power / (float)UserData.MaxPower;

		if (UiManager.This.startUpdatePower) {
			int secondsLeft = UserData.PowerTime - time;

			if (secondsLeft <= 0)
				secondsLeft = 0;

			PowerUi.transform.Find("PowerTime").gameObject.SetActive(true);
			PowerUi.transform.Find("PowerTime").GetComponent<Text>().text = secondsLeft.ToString() + "s";
		} else
			PowerUi.transform.Find("PowerTime").gameObject.SetActive(false);

		PowerVideoUi();
	}

	/// <summary>
	/// With no energy, the ad manager's readiness check for add_energy_mfzs decides whether the
	/// add-energy button is visible, and the start button shows its NoPower child. Otherwise the
	/// add button is hidden.
	/// </summary>
	void PowerVideoUi() {
		if (UserData.Power <= 0) {
			GARSABEXManager.instance.CheckAdReady("add_energy_mfzs",AddPowerBtn.gameObject);
			PvpStartBtn.transform.Find("NoPower").gameObject.SetActive(true);
			PvpStartBtn.transform.Find("Power").gameObject.SetActive(false);
		} else {
			AddPowerBtn.gameObject.SetActive(false);
			PvpStartBtn.transform.Find("NoPower").gameObject.SetActive(false);
			PvpStartBtn.transform.Find("Power").gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Only the success callback grants energy, one point per watched video, then refreshes the
	/// button state and bar. Both failure callbacks just show a tip.
	/// </summary>
	void AddPower() {
		AD.OpenVideo("add_energy_mfzs", () => {
			UserData.Power++;
			PowerVideoUi();
			PowerUi.transform.Find("Progress").GetComponent<Image>().fillAmount = UserData.Power / (float)UserData.MaxPower;
		}, () => {
			GameContral.This.ShowTips("视频播放失败");
		}, () => {
			GameContral.This.ShowTips("视频播放失败");
		});
	}

	/// <summary>
	/// A rank reward counts as unclaimed while DataPrefabs holds 0, or nothing, under DanReward
	/// plus the rank number. The button then shows its red dot and animates. At rank 0 both are
	/// left as they were.
	/// </summary>
	public void UpdateDan_Exp() {
		if (UserData.CurDan > 0) {
			if (DataPrefabs.GetInt("DanReward" + UserData.CurDan.ToString(), 0) == 0) {
				RankRewardBtn.transform.Find("red").gameObject.SetActive(true);
				RankRewardBtn.GetComponent<Animator>().enabled = true;
			} else {
				RankRewardBtn.transform.Find("red").gameObject.SetActive(false);
				RankRewardBtn.GetComponent<Animator>().enabled = false;
			}
		}

		// The rank-up sound plays on every refresh that finds zero experience at a rank above 0.
		if (UserData.CurDan > 0 && UserData.CurDanExp == 0) {
			MusicManager.This.playDanUpSound();
		}

		SpriteAtlas sprit = Resources.Load<SpriteAtlas>("RewardIcon/LevelIcon");
		PVPFieldBtn.GetComponent<Image>().sprite = sprit.GetSprite(UserData.GetDanRewardIcon((Dan)UserData.CurDan));
		PVPFieldBtn.transform.Find("Dan/Text").GetComponent<Text>().text = UserData.GetDanReward((Dan)UserData.CurDan);
		// CurDan indexes BePromotedDatas directly but is displayed plus one, so rank 0 is labelled
		// 1. The bar is CurDanExp over that rank's NeedExp, so 30 of 120 gives 0.25.
		PVPFieldBtn.transform.Find("DanExp/DanImage/Text").GetComponent<Text>().text = (UserData.CurDan + 1).ToString();
		PVPFieldBtn.transform.Find("DanExp/Text").GetComponent<Text>().text = string.Format("{0}/{1}", UserData.CurDanExp, ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan].NeedExp);
		PVPFieldBtn.transform.Find("DanExp").GetComponent<Slider>().value = UserData.CurDanExp / (float)ResourcesLoad.excelData.BePromotedDatas[UserData.CurDan].NeedExp;
	}

	void UpdateBoxState() {
		// Every box slot is locked first. Slot i is then filled from the i-th saved box, so slots
		// past the saved count stay locked.
		for (int i = 0; i < BoxPanel.childCount; i++)
			BoxPanel.GetChild(i).GetComponent<TreasureBox>().LockBox();

		for (int i = 0; i < UserData.saveGetTreasureBox.getTreasureBox.Count; i++) {
			BoxPanel.GetChild(i).gameObject.SetActive(true);
			BoxPanel.GetChild(i).GetComponent<TreasureBox>().InitBoxInfo(UserData.saveGetTreasureBox.getTreasureBox[i]);
		}
	}

	public void UpdateWeapon() {
		SkinBtn.transform.Find("Skin").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Knifes/knife" + ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsImagePath);
		// Weapon level is stored in DataPrefabs under the weapon name plus level and defaults to
		// 1. With EffectMaxLevel 10, a level-3 weapon fills the bar to 0.3.
		int level = DataPrefabs.GetInt(ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsName + "level", 1);
		SkinBtn.transform.Find("Level/Text").GetComponent<Text>().text = level.ToString();

		int maxLevel = ResourcesLoad.excelData.WeaponsEffectsDatas[UserData.WeaponId].EffectMaxLevel;

		SkinBtn.transform.Find("LevelProgress").GetComponent<Slider>().value = level / (float)maxLevel;

		// Asks every KnifeScript in the scene to refresh its sprite.
		for (int i = 0; i < GameObject.FindObjectsOfType<KnifeScript>().Length; i++)
			GameObject.FindObjectsOfType<KnifeScript>()[i].KnifeSpriteChange();
	}

	public void PvpStart() {
		// Out of energy, the start button offers the same reward video as AddPower and returns
		// without starting a match.
		if (UserData.Power <= 0) {
			AD.OpenVideo("add_energy_mfzs", () => {
				UserData.Power++;
				PowerVideoUi();
				PowerUi.transform.Find("Progress").GetComponent<Image>().fillAmount = UserData.Power / (float)UserData.MaxPower;
			}, () => {
				GameContral.This.ShowTips("视频播放失败");
			}, () => {
				GameContral.This.ShowTips("视频播放失败");
			});
			return;
		}
		MD.AddMd("self_lik_enter_click_home", "type_id", "中部_开始对战");
		UserData.Power--;

		// The regeneration clock is started only if it is not already running, so an earlier start
		// time is kept.
		if (!UiManager.This.startUpdatePower) {
			UiManager.This.statrUpdatePowerTime = Time.realtimeSinceStartup;
			UiManager.This.startUpdatePower = true;
		}


		if (!DataPrefabs.HasKey("Event_lead_play1_click")) {
			MD.AddMd("lead_play1_click", null, null);
			DataPrefabs.SetString("Event_lead_play1_click", "Event_lead_play1_click");
		}
		guideStep1.SetActive(false);
		// The home screen is deactivated before the match UI initialises; its OnEnable refreshes
		// everything when it is shown again.
		gameObject.SetActive(false);
		UiManager.This.prepareMatchUi.IniInfo();
	}
}
