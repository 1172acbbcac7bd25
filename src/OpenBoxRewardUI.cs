/*
 * Runs the treasure box reward popup. Init either opens the box at once or first shows the
 * possible rewards with a reward-video button, plus a decline button after three seconds. Opening
 * plays the box animation. When it completes, the box is removed from saved data, and each reward
 * type is rolled on its own against its percentage in the box's table row and granted to UserData.
 * The rewards that hit fill the first slots under RewardParent.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class OpenBoxRewardUI : MonoBehaviour {
	public GameObject mayReward, GetReward, curBox;
	public Transform RewardParent;
	public Button adBtn, noBtn, GetBtn;
	GetTreasureBox curGetTreasureBox;
	public SkeletonGraphic sgp;
	/// <summary>
	/// Rewards rolled by the latest opening, in roll order; slot i under RewardParent shows entry
	/// i.
	/// </summary>
	List<LuckyBagAwardType> boxAwardTypes = new List<LuckyBagAwardType>();
	bool isCanOpen;
	float hbRandNum;
	float skinDebrisNum;
	void Start() {
		noBtn.onClick.AddListener(OnClickNoThank);
		adBtn.onClick.AddListener(OnClickAD);
		GetBtn.onClick.AddListener(OnClickGet);
	}

	void Update() { }

	/// <summary>
	/// isCanGet true skips the offer view and opens at once. False shows the offer and schedules
	/// the decline button on UiManager three seconds later.
	/// </summary>
	public void Init(GameObject obj, GetTreasureBox box, bool isCanGet) {
		MD.AddMd("self_lik_enter_click_home", "type_id", "底部_宝箱");
		GARSABEXManager.instance.CheckAdReady("box_mfzs", adBtn.gameObject);
		curBox = obj;
		isCanOpen = isCanGet;
		curGetTreasureBox = box;
		noBtn.gameObject.SetActive(false);
		if (isCanGet) {
			mayReward.SetActive(false);
			GetReward.SetActive(true);
			ShowGetReward();
			return;
		}
		Timer.Schedule(UiManager.This, 3f, () => {
			noBtn.gameObject.SetActive(true);
		}, true);
		mayReward.SetActive(true);
		GetReward.SetActive(false);
	}

	public void ShowGetReward() {
		MD.AddMd("self_box_play", "type_id", curGetTreasureBox.TreasureBoxType.ToString());
		GetReward.transform.Find("Reward").gameObject.SetActive(false);
		GetBtn.gameObject.SetActive(false);
		// If the skeleton has no animation state nothing happens, not even the reveal, so the
		// Reward group and Get button stay hidden.
		if (sgp.AnimationState != null) {
			// Reinitialising, clearing tracks and resetting to the setup pose make the animation
			// start from its first frame on each opening.
			sgp.Initialize(true);
			sgp.AnimationState.ClearTracks();
			sgp.Skeleton.SetToSetupPose();
			sgp.AnimationState.SetAnimation(0, "01", false).Complete += delegate {
				GetReward.transform.Find("Reward").gameObject.SetActive(true);
				GetBtn.gameObject.SetActive(true);
				MusicManager.This.playOpenBoxSound();
				boxAwardTypes.Clear();
				// Both the saved box data and the slot's UI are cleared before any reward is
				// rolled.
				UiManager.This.DelTreasureBox(curGetTreasureBox);
				curBox.GetComponent<TreasureBox>().LockBox();
				TreasureBoxData data = ResourcesLoad.excelData.TreasureBoxDatas[curGetTreasureBox.TreasureBoxType];

				// Random.Range(0, 100) on ints yields 0 to 99, so a table value of 30 grants the
				// reward 30% of the time, 0 never and 100 always. Each type is rolled separately,
				// so any combination, including none, can come out.
				if (Random.Range(0, 100) < data.Hb) {
					boxAwardTypes.Add(LuckyBagAwardType.Hb);
					hbRandNum = UserData.GetPvpHbReward(4);
					UiManager.This.AddHbNum(hbRandNum);
					UiManager.This.updateTopUi();
				}
				int num = UnityEngine.Random.Range(0, 100);
				if (num < data.shuriken) {
					boxAwardTypes.Add(LuckyBagAwardType.shuriken);
					UserData.ShurikenNums++;
				}

				int sp = UnityEngine.Random.Range(0, 100);
				if (sp < data.speedUp) {
					boxAwardTypes.Add(LuckyBagAwardType.speedUp);
					UserData.SpeedNums++;
				}
				int sk25 = UnityEngine.Random.Range(0, 100);
				if (sk25 < data.SkinDebris25) {
					boxAwardTypes.Add(LuckyBagAwardType.SkinDebris_25);
					UserData.DebrisNum += 25;
				}
				int sk50 = UnityEngine.Random.Range(0, 100);
				if (sk50 < data.SkinDebris50) {
					boxAwardTypes.Add(LuckyBagAwardType.SkinDebris_50);
					UserData.DebrisNum += 50;
				}
				int sk100 = UnityEngine.Random.Range(0, 100);
				if (sk100 < data.SkinDebris100) {
					boxAwardTypes.Add(LuckyBagAwardType.SkinDebris_100);
					UserData.DebrisNum += 100;
				}

				// Total debris granted, shown on the debris slot; hitting both 25 and 100 gives
				// +125.
				skinDebrisNum = 0;
				if (boxAwardTypes.Contains(LuckyBagAwardType.SkinDebris_25)) {
					skinDebrisNum += 25;
				}
				if (boxAwardTypes.Contains(LuckyBagAwardType.SkinDebris_50)) {
					skinDebrisNum += 50;
				}
				if (boxAwardTypes.Contains(LuckyBagAwardType.SkinDebris_100)) {
					skinDebrisNum += 100;
				}

				Debug.LogError("boxAwardTypes" + boxAwardTypes.Count);
				// Slots at or beyond the rolled count are hidden.
				for (int i = 0; i < RewardParent.childCount; i++) {
					if (i <boxAwardTypes.Count) {
						RewardParent.GetChild(i).gameObject.SetActive(true);
						switch (boxAwardTypes[i]) {
						case LuckyBagAwardType.none:
							break;
						case LuckyBagAwardType.Hb:
							RewardParent.GetChild(i).transform.Find("Image").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("RewardIcon/Hb");
							RewardParent.GetChild(i).transform.Find("Text").GetComponent<Text>().text = "+" + hbRandNum.ToString("F2") + "元";
							break;
						case LuckyBagAwardType.shuriken:
							RewardParent.GetChild(i).transform.Find("Image").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("RewardIcon/shuriken");
							RewardParent.GetChild(i).transform.Find("Text").GetComponent<Text>().text = "+1";
							break;
						case LuckyBagAwardType.speedUp:
							RewardParent.GetChild(i).transform.Find("Image").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("RewardIcon/speedUp");
							RewardParent.GetChild(i).transform.Find("Text").GetComponent<Text>().text = "+1";
							break;
						case LuckyBagAwardType.SkinDebris_25:
						case LuckyBagAwardType.SkinDebris_50:
						case LuckyBagAwardType.SkinDebris_100:
							RewardParent.GetChild(i).transform.Find("Image").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("RewardIcon/SkinDebris");
							RewardParent.GetChild(i).transform.Find("Text").GetComponent<Text>().text = "+" + skinDebrisNum;
							boxAwardTypes.Clear();
							break;
						default:
							break;
						}
					} else
						RewardParent.GetChild(i).gameObject.SetActive(false);
				}
			};
		}
	}

	public void OnClickNoThank() {
		// Declining shows the level_out interstitial, closes the popup and logs choice 1; the
		// video path logs 0.
		AD.OpenPlaque("level_out");
		gameObject.SetActive(false);
		MD.AddMd("self_box_video", "type_id", "1");
	}

	public void OnClickAD() {
		// Only a completed video switches to the reward view and opens the box; a failed video
		// leaves the offer showing.
		AD.OpenVideo("box_mfzs", () => {
			mayReward.SetActive(false);
			GetReward.SetActive(true);
			MD.AddMd("self_box_video", "type_id", "0");
			ShowGetReward();
		}, () => {
			GameContral.This.ShowTips("视频播放失败");
		}, () => {
			GameContral.This.ShowTips("视频播放失败");
		});
	}

	public void OnClickGet() {
		gameObject.SetActive(false);
	}
}
