/*
 * Rebuilds the battle history list each time it is enabled. Old rows are destroyed, then one row
 * is instantiated per saved record and filled with the player's own details beside the opponent's,
 * and the win count is shown.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PVPHistoryUi : MonoBehaviour {
	public Button CloseBtn;
	public Transform HistoryParent;
	public Text WinTimes;
	public GameObject HistoryPrefab;

	void Start() {
		CloseBtn.onClick.AddListener(() => {
			gameObject.SetActive(false);
		});
	}

	void OnEnable() {
		StartCoroutine(UpdateHistorys());
	}

	IEnumerator UpdateHistorys() {
		WinTimes.text = "胜场:" + UserData.savePvpHistoty.WinTimes;
		for (int i = 0; i < HistoryParent.childCount; i++)
			Destroy(HistoryParent.GetChild(i).gameObject);
		// Destroy takes effect at the end of the frame, so waiting here keeps the old rows out of
		// the child indices used below.
		yield return new WaitForEndOfFrame();
		for (int i = 0; i < UserData.savePvpHistoty.PvpHistotys.Count; i++) {
			Instantiate(HistoryPrefab, HistoryParent);
		}
		for (int i = 0; i < UserData.savePvpHistoty.PvpHistotys.Count; i++) {
			var item = HistoryParent.GetChild(i);
			item.Find("Myself/Head").GetComponent<Image>().sprite = UiManager.This.head.sprite;
			item.Find("Myself/name").GetComponent<Text>().text = UserData.userInfo.nickName;
			item.Find("Myself/Dan").GetComponent<Text>().text = UserData.GetDanReward((Dan)UserData.CurDan);
			// PlayerRank 1 puts the first-place marker on the opponent; any other rank puts it on
			// the player.
			if (UserData.savePvpHistoty.PvpHistotys[i].PlayerRank == 1) {
				item.Find("Player/FirstName").gameObject.SetActive(true);
				item.Find("Myself/FirstName").gameObject.SetActive(false);
			} else {
				item.Find("Player/FirstName").gameObject.SetActive(false);
				item.Find("Myself/FirstName").gameObject.SetActive(true);
			}
			item.Find("Player/Head").GetComponent<Image>().sprite = Resources.Load<Sprite>("head/" + UserData.savePvpHistoty.PvpHistotys[i].PlayerheadId.ToString());
			item.Find("Player/name").GetComponent<Text>().text = UserData.savePvpHistoty.PvpHistotys[i].Playername;
			item.Find("Player/Dan").GetComponent<Text>().text = UserData.GetDanReward((Dan)UserData.savePvpHistoty.PvpHistotys[i].PlayerDan);
			item.Find("Player/Rank").GetComponent<Text>().text = UserData.savePvpHistoty.PvpHistotys[i].PlayerRank.ToString();
			// Moving each filled row to the top puts the last record in the list first. Moving row
			// i to index 0 leaves later rows at their indices, so the loop still visits each new
			// row once.
			item.SetAsFirstSibling();
		}
	}
}
