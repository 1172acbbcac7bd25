/*
 * Runs the pre-match screen that pits the player against a randomly generated opponent. IniInfo
 * starts the music and hides the top bar. It fills the player's card through UpdateMyself and the
 * opponent's through UpdatePlayer while both cards slide in. Three seconds after the opponent card
 * arrives, EnterGame hides this screen and opens the PvP view. UpdatePlayer leaves the opponent in
 * UserData.gameInfo.PlayerInfos and UiManager's PlayerNinjutsuIds, so both are filled before
 * EnterGame runs.
 */
using DG.Tweening;
using LitJson;
using Ninja.Analytics;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Obdatec;

public class PrepareMatchUi : MonoBehaviour
{
    public bool isShowSpecialGuide3 = false;

    public Transform MySelf;

    public Transform Player;

    private void OnEnable()
    {
    }

    public void IniInfo()
    {
        UnitySingleton<MusicManager>.This.playBg2();
        gameObject.SetActive(true);
        MD.AddMd("self_pk_enter", "level_id", "0");
        UnitySingleton<UiManager>.This.TopUi.gameObject.SetActive(false);

        UpdateMyself();
        // The own card starts off-screen left; DOMoveX tweens its world x to 0, while the opponent
        // card below tweens its local x.
        MySelf.localPosition = new Vector3(-1200, 300);
        MySelf.DOMoveX(
           0
           , 0.5f).OnComplete(() =>
        {
        });

        Player.localPosition = new Vector3(1200, -300);
        UpdatePlayer();
        //中间
        Player.DOLocalMoveX(
           540
           , 0.5f).OnComplete(() =>
        {
            // Invoke finds EnterGame by its name, so renaming that method breaks the transition
            // into the match.
            Invoke("EnterGame", 3);
        });

        int n = UnityEngine.Random.Range(1, 4);
    }

    public void UpdateMyself()
    {
        MySelf.Find("Head/Name").GetComponent<Text>().text = UserData.userInfo.nickName;
        MySelf.Find("Head").GetComponent<Image>().sprite = UnitySingleton<UiManager>.This.head.sprite;
        MySelf.Find("Dan/Text").GetComponent<Text>().text = UserData.GetDanReward((Dan)UserData.CurDan);
        MySelf.Find("Weapon/0/WeaponImage").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Knifes/knife" + ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsImagePath);
        // The level is saved under the weapon name followed by "level", and 1 is shown when
        // nothing is saved.
        int lv = DataPrefabs.GetInt(
            ResourcesLoad.excelData.WeaponsDatas[UserData.WeaponId].WeaponsName
            + "level", 1);
        MySelf.Find("Weapon/0/LV/Text").GetComponent<Text>().text = lv.ToString();
        MySelf.Find("Weapon/1/PropImage").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Ninjutsus/Ninjutsu" + UnitySingleton<UiManager>.This.NinjutsuIds[0]);
        MySelf.Find("Weapon/2/PropImage").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Ninjutsus/Ninjutsu" + UnitySingleton<UiManager>.This.NinjutsuIds[1]);
    }

    public void UpdatePlayer()
    {
        // Cleared first so that the list ends with exactly one entry, the opponent added at the
        // end of this method.
        UserData.gameInfo.PlayerInfos.Clear();
        PlayerInfo playerInfo = new PlayerInfo();

        // Integer Range excludes its upper bound, so ids run from 0 to 89; the "head/" sprites and
        // the name table must cover that range.
        int playerId = UnityEngine.Random.Range(0, 90);
        Debug.LogError("n:"+ playerId);
        playerInfo.id = playerId;
        playerInfo.icon = Resources.Load<Sprite>("head/"+ playerId);
        playerInfo.name = ResourcesLoad.name[playerId];

        Player.Find("Head/Name").GetComponent<Text>().text = playerInfo.name;
        Player.Find("Head").GetComponent<Image>().sprite = playerInfo.icon;

        // The opponent's rank is drawn near the player's. Below CurDan 2 the range is 0 to
        // CurDan+1, so CurDan 1 gives 0, 1 or 2. Otherwise it is CurDan-2 to CurDan+1, so CurDan 5
        // gives 3 to 6.
        int index = 0;
        //段位
        if (UserData.CurDan - 2 < 0)
        {
            index = UnityEngine.Random.Range(0, UserData.CurDan + 2);
        }
        else
        {
            index = UnityEngine.Random.Range(UserData.CurDan - 2, UserData.CurDan + 2);
        }
        playerInfo.Dan = index;

        Player.Find("Dan/Text").GetComponent<Text>().text = UserData.GetDanReward((Dan)index);

        ////武器
        int playerWeaponId = 1;
        // The opponent's weapon index is drawn near the player's, with the upper bound excluded.
        // With 10 weapons, WeaponId 8 gives 6 to 9, WeaponId 9 gives 7 or 8, and WeaponId 2 gives
        // 2 or 3.
        if (UserData.WeaponId > 3 && UserData.WeaponId <= ResourcesLoad.excelData.WeaponsDatas.Count - 2)
        {
            playerWeaponId = UnityEngine.Random.Range(UserData.WeaponId - 2, UserData.WeaponId + 2);
        }
        else if(UserData.WeaponId > ResourcesLoad.excelData.WeaponsDatas.Count - 2)
        {
            playerWeaponId = UnityEngine.Random.Range(UserData.WeaponId-2, UserData.WeaponId);
        }
        else
        {
            playerWeaponId = UnityEngine.Random.Range(UserData.WeaponId, UserData.WeaponId + 2);
        }
        Player.Find("Weapon/0/WeaponImage").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Knifes/knife" + ResourcesLoad.excelData.WeaponsDatas[playerWeaponId].WeaponsImagePath);
        int lv = DataPrefabs.GetInt(
            ResourcesLoad.excelData.WeaponsDatas[playerWeaponId].WeaponsName
            + "level", 1);
        Player.Find("Weapon/0/LV/Text").GetComponent<Text>().text =  lv.ToString();

        UnitySingleton<UiManager>.This.PlayerNinjutsuIds.Clear();
        // Two different skills are drawn from 0, 1 and 2. The first pick is removed by value
        // before the second is drawn from the two that remain.
        List<int> list = new List<int>();
        list.Add(0);
        list.Add(1);
        list.Add(2);
        int ninjutsuId1 = list[UnityEngine.Random.Range(0, list.Count)];
        list.Remove(ninjutsuId1);
        int ninjutsuId2 = list[UnityEngine.Random.Range(0, list.Count)];

        UnitySingleton<UiManager>.This.PlayerNinjutsuIds.Add(ninjutsuId1);
        UnitySingleton<UiManager>.This.PlayerNinjutsuIds.Add(ninjutsuId2);
        Player.Find("Weapon/1/PropImage").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Ninjutsus/Ninjutsu" + ninjutsuId1);
        Player.Find("Weapon/2/PropImage").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Ninjutsus/Ninjutsu" + ninjutsuId2);

        UserData.gameInfo.PlayerInfos.Add(playerInfo);
    }

    public void GuidePrepareGame()
    {
    }

    void EnterGame()
    {
        UnitySingleton<MusicManager>.This.playBg3();
        UnitySingleton<UiManager>.This.TopUi.gameObject.SetActive(false);
        gameObject.SetActive(false);
        UnitySingleton<UiManager>.This.gameInfoUi.ShowPvpUi();

        MD.AddMd("self_pk_enter", "level_id", "1");
    }

    
}
