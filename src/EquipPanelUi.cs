/*
 * Drives an equipment panel with two tabs, a weapon list and a ninjutsu list, each built once in
 * Awake from TogglePrefab copies and refreshed in OnEnable and whenever its tab toggle turns on.
 * Weapon toggles share a ToggleGroup. Choosing an unlocked weapon stores it in UserData.WeaponId,
 * spends UserData.DebrisNum to raise its saved level when enough is held, and fills the shared
 * condition panel; choosing a locked one shows its unlock progress instead. Ninjutsu toggles have
 * no group, and UiManager.This.NinjutsuIds holds up to two equipped ids, oldest first, mirrored
 * into UserData.NinjutsuId. Weapon levels and unlock flags persist through DataPrefabs keys built
 * from each weapon's name.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class EquipPanelUi : MonoBehaviour
{
    public Button CloseBtn;

    //武器切换
    public GameObject TogglePrefab;
    public Toggle WeaponBtn;
    public GameObject WeaponScrollView;
    /// <summary>
    /// Parent of the weapon toggles, which needs a ToggleGroup component. Child i must match
    /// WeaponsDatas[i] and WeaponsEffectsDatas[i], because later code pairs them by position.
    /// </summary>
    public Transform WeaponsParent;
    public GameObject WeaponCondition;
    /// <summary>
    /// Both the unlock path and the upgrade path show or hide UnLockCondition.parent, so it acts as
    /// the common panel holding these two views.
    /// </summary>
    public Transform UnLockCondition;
    public Transform UpLevelCondition;

    //忍术选择
    public Toggle NinjutsuBtn;
    public GameObject NinjutsuScrollView;
    public GameObject NinjutsuCondition;
    /// <summary>
    /// Parent of the three ninjutsu toggles. Child index equals the PropType value, and both
    /// UseNinjutsu and InitNinjutsus call GetChild with an id on that basis.
    /// </summary>
    public Transform NinjutsusParent;

    public Button ParcticeBtn;
    /// <summary>
    /// Both the on and off branches of a weapon listener write this, so it holds whichever fired
    /// last; UpdateWeapons sets it to the equipped weapon.
    /// </summary>
    public int CurWeaponSelectId;
    /// <summary>
    /// PropType index read by UpdateNinjutsuCondition, so it must be set before that call.
    /// </summary>
    public int CurNinjutsuSelectId;
    /// <summary>
    /// UpdateNinjutsuCondition shows this sprite once a count reaches 9, and NinjutsuTip_Next below
    /// that.
    /// </summary>
    public Sprite NinjutsuTip_Max;
    public Sprite NinjutsuTip_Next;
    /// <summary>
    /// Unlocked weapon whose toggle last turned off, so that selecting a locked weapon can put the
    /// current-weapon label back on it. It is cleared when a locked weapon turns off.
    /// </summary>
    public GameObject LastWeapon;
    /// <summary>
    /// Builds both lists before wiring the tab and button listeners. Unity calls Awake before the
    /// first OnEnable, so the children already exist when OnEnable refreshes them.
    /// </summary>
    private void Awake()
    {
        InitWeapons();
        InitNinjutsus();
        WeaponBtn.onValueChanged.AddListener(ShowWeaponBtn);
        NinjutsuBtn.onValueChanged.AddListener(ShowNinjutsu);
        ParcticeBtn.onClick.AddListener(Parctice);
        // Closing only deactivates the panel, so the built toggles remain and the next activation
        // runs OnEnable again.
        CloseBtn.onClick.AddListener(delegate { gameObject.SetActive(false); });

    }
    /// <summary>
    /// Only the on edge is handled. Turning this tab off needs no work because the other tab's on
    /// handler hides these views.
    /// </summary>
    void ShowWeaponBtn(bool isOn)
    {
        if (isOn)
        {
            WeaponScrollView.SetActive(true);
            WeaponCondition.SetActive(true);
            NinjutsuScrollView.SetActive(false);
            NinjutsuCondition.SetActive(false);
            UpdateWeapons();
        }
    }
    void ShowNinjutsu(bool isOn)
    {
        if (isOn)
        {
            // Passes the practice button's object along with the same key that Parctice later
            // passes to AD.OpenVideo.
            GARSABEXManager.instance.CheckAdReady("dj_mfzs",ParcticeBtn.gameObject);

            WeaponScrollView.SetActive(false);
            WeaponCondition.SetActive(false);
            NinjutsuScrollView.SetActive(true);
            NinjutsuCondition.SetActive(true);
            UpdateNinjutsus();
        }
    }
    void Start()
    {

    }
    /// <summary>
    /// Refreshes ninjutsu before weapons on every activation, so both lists match the current
    /// UiManager.This.NinjutsuIds and UserData.WeaponId.
    /// </summary>
    private void OnEnable()
    {
        UpdateNinjutsus();
        UpdateWeapons();
    }

    void Update()
    {

    }
    #region 武器
    /// <summary>
    /// Creates one toggle per WeaponsDatas row in table order, keeping child index equal to table
    /// index. x copies the loop index because a lambda that captured the for variable i would see
    /// its final value.
    /// </summary>
    void InitWeapons()
    {
        for (int i = 0; i < ResourcesLoad.excelData.WeaponsDatas.Count; i++)
        {
            int x = i;
            var weaponData = ResourcesLoad.excelData.WeaponsDatas[i];
            GameObject Weapon = Instantiate(TogglePrefab, WeaponsParent);

            Weapon.transform.Find("Skin").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Knifes/knife" + weaponData.WeaponsImagePath);
            Weapon.name = weaponData.WeaponsType;
            Weapon.transform.Find("Name").GetComponent<Text>().text = weaponData.WeaponsName;
            // The first weapon is marked unlocked on every build, so at least one weapon can
            // always be equipped.
            if (i == 0)
            {
                if (!DataPrefabs.GetBool(weaponData.WeaponsName + "UnLock", false))
                {
                    DataPrefabs.SetBool(weaponData.WeaponsName + "UnLock", true);
                }
            }
            // Group membership makes selecting one weapon switch the others off, which fires their
            // listeners with false.
            Weapon.GetComponent<Toggle>().group = WeaponsParent.GetComponent<ToggleGroup>();//设置togge的组名
            // Runs on both edges. On equips an unlocked weapon or shows unlock progress for a
            // locked one; off records an unlocked weapon in LastWeapon.
            Weapon.GetComponent<Toggle>().onValueChanged.AddListener((bool ison) =>
            {
                CurWeaponSelectId = weaponData.Id;
                Debug_ger.LogError("CurSelectId:" + CurWeaponSelectId);
                if (ison)
                {
                    if (WeaponIsUnlock(weaponData))
                    {
                        MD.AddMd("self_weapon_play", "level_id", CurWeaponSelectId + "");
                        Weapon.transform.Find("NotUnlock").gameObject.SetActive(false);
                        Weapon.transform.Find("Tips").GetComponent<Text>().text = "当前武器";
                        Weapon.transform.Find("LevelBg/Level").gameObject.SetActive(true);
                        // The saved level defaults to 1 when no key exists.
                        // WeaponsUpLevel_UndateCondition may raise it by one using debris.
                        int curLevel = DataPrefabs.GetInt(weaponData.WeaponsName + "level", 1);
                        Weapon.transform.Find("LevelBg/Level").GetComponent<Text>().text = "Lv" + curLevel;
                        // Passes x, the table position, because the effects table is indexed by
                        // position rather than by Id.
                        WeaponsUpLevel_UndateCondition(x, curLevel, weaponData, Weapon.transform);
                        // Only an unlocked choice changes UserData.WeaponId; a locked choice
                        // leaves the equipped weapon as it was.
                        UserData.WeaponId = weaponData.Id;
                        UiManager.This.UpdateWeapon_Effect();
                        UiManager.This.mainUi.UpdateWeapon();
                    }
                    else
                    {
                        // The group switched the equipped weapon's toggle off, which set its label
                        // to the change text. While a locked weapon is only being viewed, that
                        // label is set back to the current-weapon text.
                        if (LastWeapon != null)
                        {
                            LastWeapon.transform.Find("Tips").GetComponent<Text>().text = "当前武器";
                        }
                        Weapon.transform.Find("LevelBg/Level").gameObject.SetActive(false);
                        Weapon.transform.Find("NotUnlock").gameObject.SetActive(true);
                        Weapon.transform.Find("Tips").GetComponent<Text>().text = "未解锁";
                        UndateUnLockCondition(weaponData);
                    }
                }
                else
                {
                    // WeaponIsUnlock checks the conditions and saves the flag when they are met,
                    // so an unlock can be persisted even on this off edge.
                    if (WeaponIsUnlock(weaponData))
                    {
                        LastWeapon = Weapon;
                        Weapon.transform.Find("Tips").GetComponent<Text>().text = "更换武器";
                    }
                    else
                    {
                        LastWeapon = null;
                    }

                }
            });
        }
    }
    /// <summary>
    /// Rewrites every weapon toggle's labels from saved state without creating objects. Because it
    /// pairs child i with WeaponsDatas[i], it depends on InitWeapons having created the children in
    /// table order.
    /// </summary>
    void UpdateWeapons()
    {
        // Each call schedules a delayed action on UiManager.This 0.5 seconds later. This happens
        // on every activation and on every switch to the weapon tab.
        Timer.Schedule(UiManager.This, 0.5f, () => { AD.OpenPlaque("game_in"); }, true);
        for (int i = 0; i < WeaponsParent.childCount; i++)
        {
            var weaponData = ResourcesLoad.excelData.WeaponsDatas[i];
            Transform Weapon = WeaponsParent.GetChild(i);

            if (UserData.WeaponId == weaponData.Id)
            {
                CurWeaponSelectId = weaponData.Id;
                // SetIsOnWithoutNotify keeps the listener from firing, so the equip branch and its
                // MD.AddMd call do not repeat during a refresh.
                Weapon.GetComponent<Toggle>().SetIsOnWithoutNotify(true);
                Weapon.Find("Tips").GetComponent<Text>().text = "当前武器";
                Weapon.Find("NotUnlock").gameObject.SetActive(false);
                Weapon.Find("LevelBg/Level").gameObject.SetActive(true);

                int curLevel = DataPrefabs.GetInt(weaponData.WeaponsName + "level", 1);
                Weapon.Find("LevelBg/Level").GetComponent<Text>().text = "Lv" + curLevel;
                // Refreshing the equipped weapon also runs the upgrade step, so held debris can be
                // spent here without a click.
                WeaponsUpLevel_UndateCondition(i, curLevel, weaponData, Weapon);
                UiManager.This.UpdateWeapon_Effect();
                UiManager.This.mainUi.UpdateWeapon();
            }
            else
            {
                // Assigning isOn notifies listeners when the value changes, unlike the call above.
                // That runs the off branch, which can set LastWeapon.
                Weapon.GetComponent<Toggle>().isOn = false;

                if (WeaponIsUnlock(weaponData))
                {
                    Weapon.Find("NotUnlock").gameObject.SetActive(false);
                    Weapon.Find("Tips").GetComponent<Text>().text = "更换武器";
                    Weapon.Find("LevelBg/Level").gameObject.SetActive(true);
                    int curLevel = DataPrefabs.GetInt(weaponData.WeaponsName + "level", 1);
                    Weapon.Find("LevelBg/Level").GetComponent<Text>().text = "Lv" + curLevel;
                }
                else
                {
                    Weapon.Find("LevelBg/Level").gameObject.SetActive(false);
                    Weapon.Find("NotUnlock").gameObject.SetActive(true);
                    Weapon.Find("Tips").GetComponent<Text>().text = "未解锁";
                }
            }
        }
    }

    #endregion

    #region 忍术
    /// <summary>
    /// Creates exactly three toggles, imaged and named by index, with the index cast to PropType to
    /// pick the label. No ToggleGroup is set, so more than one can be on at once, which two
    /// equipped ninjutsu require.
    /// </summary>
    void InitNinjutsus()
    {
        //忍术按钮
        for (int i = 0; i < 3; i++)
        {
            int x = i;
            GameObject Ninjutsu = Instantiate(TogglePrefab, NinjutsusParent);

            Ninjutsu.transform.Find("Skin").GetComponent<Image>().sprite = ResourcesLoad.Load<Sprite>("Ninjutsus/Ninjutsu" + i);
            Ninjutsu.name = i.ToString();
            switch ((PropType)i)
            {
                case PropType.speedUp:
                    Ninjutsu.transform.Find("Name").GetComponent<Text>().text = "加速";
                    break;
                case PropType.shuriken:
                    Ninjutsu.transform.Find("Name").GetComponent<Text>().text = "手里剑";
                    break;
                case PropType.smoke:
                    Ninjutsu.transform.Find("Name").GetComponent<Text>().text = "烟雾弹";
                    break;
                default:
                    break;
            }
            // If this ninjutsu is already equipped, the toggle is forced back on, so clicking an
            // equipped one does not unequip it.
            Ninjutsu.GetComponent<Toggle>().onValueChanged.AddListener((bool ison) =>
            {
                if (UiManager.This.NinjutsuIds.Contains(x))
                {
                    Ninjutsu.GetComponent<Toggle>().isOn = true;
                }
                Debug_ger.LogError("ison:" + ison);
                if (ison)
                {
                    CurNinjutsuSelectId = x;
                    // Maps index 0 to "2", 1 to "1" and anything else to "0", the same mapping
                    // Parctice uses.
                    switch (CurNinjutsuSelectId)
                    {
                        case 0:
                            MD.AddMd("self_props_get", "level_id", "2");
                            break;
                        case 1:
                            MD.AddMd("self_props_get", "level_id", "1");
                            break;
                        default:
                            MD.AddMd("self_props_get", "level_id", "0");
                            break;
                    }
                    UpdateNinjutsuCondition();
                    // UseNinjutsu runs after the condition refresh, so a newly picked id joins
                    // NinjutsuIds here and may push out the oldest one.
                    UseNinjutsu(x);
                    Ninjutsu.transform.Find("Tips").GetComponent<Text>().text = "当前忍术";
                }
            });
        }

        // Marks the already equipped ids after the listeners are attached. Where a value changes
        // to true, the listener runs and UseNinjutsu rebuilds UserData.NinjutsuId without changing
        // the list, because the id is already present.
        for (int i = 0; i < UiManager.This.NinjutsuIds.Count; i++)
        {
            int x = UiManager.This.NinjutsuIds[i];
            // The stored id is used as a child index, so each id in NinjutsuIds must be 0, 1 or 2.
            Transform item = NinjutsusParent.GetChild(x);
            item.GetComponent<Toggle>().isOn = true;
            item.transform.Find("Tips").GetComponent<Text>().text = "当前忍术";
        }
    }
    /// <summary>
    /// Resets every ninjutsu toggle from NinjutsuIds and shows each type's count as its level. With
    /// two equipped ids the last match wins, so ids [2, 0] leave CurNinjutsuSelectId at 2, because
    /// children are visited in index order.
    /// </summary>
    void UpdateNinjutsus()
    {
        for (int i = 0; i < NinjutsusParent.childCount; i++)
        {
            Transform item = NinjutsusParent.GetChild(i);
            if (UiManager.This.NinjutsuIds.Contains(i))
            {
                CurNinjutsuSelectId = i;
                item.GetComponent<Toggle>().isOn = true;
                item.Find("Tips").GetComponent<Text>().text = "当前忍术";
                item.Find("NotUnlock").gameObject.SetActive(false);
                UpdateNinjutsuCondition();
            }
            else
            {
                // Turning off an unequipped toggle runs its listener without effect: the id is not
                // in the list and the listener acts only on true.
                item.GetComponent<Toggle>().isOn = false;
                item.Find("NotUnlock").gameObject.SetActive(false);
                item.Find("Tips").GetComponent<Text>().text = "更换忍术";
                item.Find("LevelBg/Level").gameObject.SetActive(true);
            }
            item.Find("LevelBg/Level").gameObject.SetActive(true);
            // Levels are the per-type counts that Parctice raises, not a saved level. An index
            // outside the three PropType cases would show Lv0.
            int level = 0;
            switch ((PropType)i)
            {
                case PropType.speedUp:
                    level = UserData.SpeedNums;
                    break;
                case PropType.shuriken:
                    level = UserData.ShurikenNums;
                    break;
                case PropType.smoke:
                    level = UserData.SmokeNums;
                    break;
                default:
                    break;
            }
            item.Find("LevelBg/Level").GetComponent<Text>().text = "Lv" + level;
        }
    }

    /// <summary>
    /// Adds N to NinjutsuIds if it is absent, keeping at most two by removing the oldest first,
    /// then rewrites UserData.NinjutsuId as the ids joined by an underscore. Example: with ids [0,
    /// 2] and N = 1, id 0 is dropped and child 0 unchecked, giving [2, 1] and "2_1".
    /// </summary>
    void UseNinjutsu(int N)
    {
        if (!UiManager.This.NinjutsuIds.Contains(N))
        {

            // A list already holding two entries loses its first before N is added, so this method
            // never grows the list past two.
            if (UiManager.This.NinjutsuIds.Count >= 2)
            {
                int droppedId = UiManager.This.NinjutsuIds[0];
                UiManager.This.NinjutsuIds.RemoveAt(0);
                Transform item = NinjutsusParent.GetChild(droppedId);
                item.GetComponent<Toggle>().isOn = false;
                item.transform.Find("Tips").GetComponent<Text>().text = "更换忍术";
                UiManager.This.NinjutsuIds.Add(N);
            }
            else
            {
                UiManager.This.NinjutsuIds.Add(N);
            }
        }

        // Cleared first so that an empty list leaves an empty string. Only the first two entries
        // are joined; any further entries are ignored.
        UserData.NinjutsuId = "";
        if (UiManager.This.NinjutsuIds.Count == 1)
        {
            UserData.NinjutsuId = UiManager.This.NinjutsuIds[0] + "";
        }
        else if (UiManager.This.NinjutsuIds.Count > 1)
        {
            for (int i = 0; i < UiManager.This.NinjutsuIds.Count; i++)
            {
                if (i == 0)
                {
                    UserData.NinjutsuId = UiManager.This.NinjutsuIds[i] + "";
                }
                else if (i == 1)
                {
                    UserData.NinjutsuId = UserData.NinjutsuId + "_" + UiManager.This.NinjutsuIds[i];
                }
            }
        }
    }

    #endregion
    #region 解锁
    /// <summary>
    /// 武器是否解锁
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    bool WeaponIsUnlock(WeaponsData data)
    {
        // A saved flag returns at once. Otherwise the condition is checked, and when it is met the
        // flag is saved and a one-time record is written under "self_weapon_get" plus the Id, so
        // later calls return early here.
        if (DataPrefabs.GetBool(data.WeaponsName + "UnLock", false))
        {
            return true;
        }
        if (string.IsNullOrEmpty(data.UnLockType))
        {
            // An empty unlock type counts as unlocked. As a side effect it hides the shared
            // condition panel, even when this is called only to test a weapon.
            UnLockCondition.parent.gameObject.SetActive(false);
            return true;
        }
        // A type containing an underscore skips every check and falls through to false, so such a
        // weapon unlocks only through its saved flag.
        if (!data.UnLockType.Contains("_"))
        {
            // Enum.Parse throws for a name that is not in WeaponUnlockTaskType, so the table must
            // hold exact member names.
            WeaponUnlockTaskType taskType = (WeaponUnlockTaskType)Enum.Parse(typeof(WeaponUnlockTaskType), data.UnLockType);
            switch (taskType)
            {
                case WeaponUnlockTaskType.Video:
                    // UnLockNum is read as a count here. For example, "3" unlocks the weapon once
                    // LookVideoTimes reaches 3.
                    if (UserData.saveTasks.LookVideoTimes >= int.Parse(data.UnLockNum))
                    {
                        DataPrefabs.SetBool(data.WeaponsName + "UnLock", true);
                        if (!DataPrefabs.HasKey("self_weapon_get" + data.Id))
                        {
                            MD.AddMd("self_weapon_get", "level_id", data.Id + "");
                            DataPrefabs.SetString("self_weapon_get" + data.Id, "1");
                        }
                        return true;
                    }
                    break;
                case WeaponUnlockTaskType.Dan:
                    // Here UnLockNum is a Dan member name, compared by its integer value with
                    // UserData.CurDan.
                    Dan dan = (Dan)Enum.Parse(typeof(Dan), data.UnLockNum);
                    if (UserData.CurDan >= (int)dan)
                    {
                        DataPrefabs.SetBool(data.WeaponsName + "UnLock", true);
                        if (!DataPrefabs.HasKey("self_weapon_get" + data.Id))
                        {
                            MD.AddMd("self_weapon_get", "level_id", data.Id + "");
                            DataPrefabs.SetString("self_weapon_get" + data.Id, "1");
                        }
                        return true;
                    }
                    break;
                case WeaponUnlockTaskType.UnlockWeaponType:

                    // Here UnLockNum is a position in WeaponsDatas, not an Id. The weapon unlocks
                    // once the flag of the entry at that position has been saved.
                    int WeaponId = int.Parse(data.UnLockNum);
                    WeaponsData dataPre = ResourcesLoad.excelData.WeaponsDatas[WeaponId];
                    if (DataPrefabs.GetBool(dataPre.WeaponsName + "UnLock", false))
                    {
                        DataPrefabs.SetBool(data.WeaponsName + "UnLock", true);
                        if (!DataPrefabs.HasKey("self_weapon_get" + data.Id))
                        {
                            MD.AddMd("self_weapon_get", "level_id", data.Id + "");
                            DataPrefabs.SetString("self_weapon_get" + data.Id, "1");
                        }
                        return true;
                    }
                    break;
                default:
                    break;
            }
        }
        return false;
    }
    /// <summary>
    /// Switches the shared panel to its unlock view and writes the progress text as UnLockDes
    /// followed by current/required. Video conditions show the real count; Dan and weapon
    /// conditions show 0/1 or 1/1.
    /// </summary>
    void UndateUnLockCondition(WeaponsData data)
    {
        Debug_ger.LogError("????:");
        UnLockCondition.gameObject.SetActive(true);
        UpLevelCondition.gameObject.SetActive(false);
        if (string.IsNullOrEmpty(data.UnLockType))
        {
            UnLockCondition.parent.gameObject.SetActive(false);
            return;
        }
        // Underscore types show the panel without writing its texts, so it keeps whatever was last
        // written there.
        if (data.UnLockType.Contains("_"))
        {
            UnLockCondition.parent.gameObject.SetActive(true);
            return;
        }
        UnLockCondition.parent.gameObject.SetActive(true);
        WeaponUnlockTaskType taskType = (WeaponUnlockTaskType)Enum.Parse(typeof(WeaponUnlockTaskType), data.UnLockType);
        int curNum = 0;
        switch (taskType)
        {
            case WeaponUnlockTaskType.Video:
                curNum = UserData.saveTasks.LookVideoTimes;
                // For example, 2 views against UnLockNum "5" appends "  2/5" to the description.
                UnLockCondition.Find("Condition1/Text").GetComponent<Text>().text = data.UnLockDes + string.Format("  {0}/{1}", curNum, data.UnLockNum);
                break;
            case WeaponUnlockTaskType.Dan:
                Dan dan = (Dan)Enum.Parse(typeof(Dan), data.UnLockNum);
                if (UserData.CurDan >= (int)dan)
                {
                    curNum = 1;
                }
                else
                {
                    curNum = 0;
                }
                UnLockCondition.Find("Condition1/Text").GetComponent<Text>().text = data.UnLockDes + string.Format("  {0}/{1}", curNum, 1);
                break;
            case WeaponUnlockTaskType.UnlockWeaponType:

                int WeaponId = int.Parse(data.UnLockNum);
                WeaponsData dataPre = ResourcesLoad.excelData.WeaponsDatas[WeaponId];
                if (DataPrefabs.GetBool(data.WeaponsName + "UnLock", false))
                {
                    curNum = 1;
                }
                else
                {
                    curNum = 0;
                }
                UnLockCondition.Find("Condition1/Text").GetComponent<Text>().text = data.UnLockDes + string.Format("  {0}/{1}", curNum, 1);
                break;
            default:
                break;
        }
        // Written for every parsed type; only the two early returns skip it.
        UnLockCondition.Find("EffectTips/Text").GetComponent<Text>().text = data.Effect;

    }
    /// <summary>
    /// Spends debris to raise the level by at most one per call, then redraws the upgrade view with
    /// the possibly raised level. Costs come from EffectUpDebris split on '_', read at index
    /// curLevel - 1. With "10_20_30", level 1 costs 10 and level 3 costs 30, and level 4 is past
    /// the list. Example: level 1 with 15 debris saves level 2 and leaves 5.
    /// </summary>
    void WeaponsUpLevel_UndateCondition(int i, int curLevel, WeaponsData weaponsData, Transform Weapon)
    {
        // i is the weapon's table position, so WeaponsEffectsDatas must be in the same order as
        // WeaponsDatas.
        WeaponsEffectsData EffectsData = ResourcesLoad.excelData.WeaponsEffectsDatas[i];
        if (!string.IsNullOrEmpty(EffectsData.EffectUpDebris))
        {
            string[] effectUpDebriss = EffectsData.EffectUpDebris.Split('_');
            // The same as curLevel being at most the number of costs, which keeps the index below
            // in range. curLevel must be at least 1, as the GetInt default of 1 supplies.
            if (curLevel < effectUpDebriss.Length + 1)
            {
                int NeedDebriNum = int.Parse(effectUpDebriss[curLevel - 1]);

                if (UserData.DebrisNum >= NeedDebriNum)
                {
                    curLevel++;
                    MD.AddMd("self_weapon_level", "level_id", curLevel + "");
                    DataPrefabs.SetInt(weaponsData.WeaponsName + "level", curLevel);

                    // The saved level and the debris total are both updated before the view is
                    // redrawn, so the redraw shows the new numbers.
                    UserData.DebrisNum -= NeedDebriNum;
                    Weapon.Find("LevelBg/Level").GetComponent<Text>().text = "Lv" + curLevel;
                }
            }
        }
        UndateUpLevelCondition(i, curLevel);
    }
    /// <summary>
    /// Shows the upgrade view for the weapon at table position i. It shows full-level text when
    /// curLevel reaches EffectMaxLevel, and otherwise debris progress plus the current and next
    /// effect values. EffectNum holds one value per level split on '_', read at curLevel - 1 for
    /// now and curLevel for next, so below max it needs at least curLevel + 1 entries.
    /// </summary>
    void UndateUpLevelCondition(int i, int curLevel)
    {
        UnLockCondition.gameObject.SetActive(false);
        UpLevelCondition.gameObject.SetActive(true);
        WeaponsEffectsData EffectsData = ResourcesLoad.excelData.WeaponsEffectsDatas[i];
        Debug_ger.LogError("i:" + i);
        Debug_ger.LogError("EffectsData.EffectType:" + EffectsData.EffectType);
        // An empty effect type hides the whole shared panel.
        if (string.IsNullOrEmpty(EffectsData.EffectType))
        {
            UnLockCondition.parent.gameObject.SetActive(false);
            return;
        }
        // With an underscore, EffectDes is also split per level, and the current level's entry
        // formats both the current and next values. Without one, a single EffectDes format serves
        // every level.
        if (EffectsData.EffectType.Contains("_"))
        {
            UnLockCondition.parent.gameObject.SetActive(true);
            if (curLevel >= EffectsData.EffectMaxLevel)
            {
                UpLevelCondition.transform.Find("Title").GetComponent<Text>().text = "已满级";
                UpLevelCondition.transform.Find("Progress").gameObject.SetActive(false);
                UpLevelCondition.transform.Find("EffectNextTips").gameObject.SetActive(false);
                UpLevelCondition.transform.Find("EffectNextTipsTitle").gameObject.SetActive(false);
                // CultureInfo.InvariantCulture makes a value such as "1.5" parse with a dot,
                // whatever the device locale.
                float effectNum = float.Parse(EffectsData.EffectNum.Split('_')[curLevel - 1], CultureInfo.InvariantCulture);
                string effectDes = EffectsData.EffectDes.Split('_')[curLevel - 1];
                UpLevelCondition.transform.Find("EffectTips/Text").GetComponent<Text>().text = string.Format(effectDes, effectNum);
            }
            else
            {
                int NeedDebriNum = int.Parse(EffectsData.EffectUpDebris.Split('_')[curLevel - 1]);
                if (NeedDebriNum > UserData.DebrisNum)
                {
                    // Example: needing 20 with 5 held shows 15 in the title.
                    UpLevelCondition.transform.Find("Title").GetComponent<Text>().text = string.Format("再收{0}碎片升级", NeedDebriNum - UserData.DebrisNum);
                }
                else
                {
                    UpLevelCondition.transform.Find("Title").GetComponent<Text>().text = string.Format("再收{0}碎片升级", NeedDebriNum);
                }
                // Progress is held divided by needed as a float; 5 of 20 gives 0.25 and the text
                // "5/20". When more than needed is held the ratio exceeds 1, and a Slider clamps
                // values above its maximum.
                float need = (float)UserData.DebrisNum / NeedDebriNum;
                UpLevelCondition.transform.Find("Progress").GetComponent<Slider>().value = need;
                UpLevelCondition.transform.Find("Progress/Text").GetComponent<Text>().text = string.Format("{0}/{1}", UserData.DebrisNum, NeedDebriNum);
                float curEffectNum = float.Parse(EffectsData.EffectNum.Split('_')[curLevel - 1], CultureInfo.InvariantCulture);
                UpLevelCondition.transform.Find("Progress").gameObject.SetActive(true);
                UpLevelCondition.transform.Find("EffectNextTips").gameObject.SetActive(true);
                UpLevelCondition.transform.Find("EffectNextTipsTitle").gameObject.SetActive(true);
                string effectDes = EffectsData.EffectDes.Split('_')[curLevel - 1];
                UpLevelCondition.transform.Find("EffectTips/Text").GetComponent<Text>().text = string.Format(effectDes, curEffectNum);
                float NextEffectNum = float.Parse(EffectsData.EffectNum.Split('_')[curLevel], CultureInfo.InvariantCulture);
                UpLevelCondition.transform.Find("EffectNextTips/Text").GetComponent<Text>().text = string.Format(effectDes, NextEffectNum);
            }
        }
        else
        {
            UnLockCondition.parent.gameObject.SetActive(true);
            if (curLevel >= EffectsData.EffectMaxLevel)
            {
                UpLevelCondition.transform.Find("Title").GetComponent<Text>().text = "已满级";
                UpLevelCondition.transform.Find("EffectNextTipsTitle").gameObject.SetActive(false);
                UpLevelCondition.transform.Find("Progress").gameObject.SetActive(false);
                UpLevelCondition.transform.Find("EffectNextTips").gameObject.SetActive(false);
                float effectNum = float.Parse(EffectsData.EffectNum.Split('_')[curLevel - 1], CultureInfo.InvariantCulture);
                UpLevelCondition.transform.Find("EffectTips/Text").GetComponent<Text>().text = string.Format(EffectsData.EffectDes, effectNum);

            }
            else
            {
                UpLevelCondition.transform.Find("EffectNextTipsTitle").gameObject.SetActive(true);
                UpLevelCondition.transform.Find("Progress").gameObject.SetActive(true);
                UpLevelCondition.transform.Find("EffectNextTips").gameObject.SetActive(true);
                // Same cost lookup as above: entry curLevel - 1 of EffectUpDebris. EffectMaxLevel
                // must not exceed the number of cost entries, or this index runs past the list.
                int NeedDebriNum = int.Parse(EffectsData.EffectUpDebris.Split('_')[curLevel - 1]);
                if (NeedDebriNum > UserData.DebrisNum)
                {
                    UpLevelCondition.transform.Find("Title").GetComponent<Text>().text = string.Format("再收{0}碎片升级", NeedDebriNum - UserData.DebrisNum);
                }
                else
                {
                    UpLevelCondition.transform.Find("Title").GetComponent<Text>().text = string.Format("再收{0}碎片升级", NeedDebriNum);
                }
                float need = (float)UserData.DebrisNum / NeedDebriNum;
                UpLevelCondition.transform.Find("Progress").GetComponent<Slider>().value = need;
                UpLevelCondition.transform.Find("Progress/Text").GetComponent<Text>().text = string.Format("{0}/{1}", UserData.DebrisNum, NeedDebriNum);
                float curEffectNum = float.Parse(EffectsData.EffectNum.Split('_')[curLevel - 1], CultureInfo.InvariantCulture);
                UpLevelCondition.transform.Find("EffectTips/Text").GetComponent<Text>().text = string.Format(EffectsData.EffectDes, curEffectNum);

                float NextEffectNum = float.Parse(EffectsData.EffectNum.Split('_')[curLevel], CultureInfo.InvariantCulture);
                UpLevelCondition.transform.Find("EffectNextTips/Text").GetComponent<Text>().text = string.Format(EffectsData.EffectDes, NextEffectNum);
            }
        }
    }
    /// <summary>
    /// Fills the ninjutsu detail view for CurNinjutsuSelectId. A count of 9 or more shows
    /// NinjutsuTip_Max and disables the practice button found under NinjutsuCondition; a lower
    /// count shows NinjutsuTip_Next and enables it. A fixed description is set for each type.
    /// </summary>
    void UpdateNinjutsuCondition()
    {
        switch ((PropType)CurNinjutsuSelectId)
        {
            case PropType.speedUp:
                if (UserData.SpeedNums >= 9)
                {
                    NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().sprite = NinjutsuTip_Max;
                    NinjutsuCondition.transform.Find("ParcticeBtn").GetComponent<Button>().interactable = false;
                }
                else
                {
                    NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().sprite = NinjutsuTip_Next;
                    NinjutsuCondition.transform.Find("ParcticeBtn").GetComponent<Button>().interactable = true;
                }
                NinjutsuCondition.transform.Find("NinjutsuTips/Text").GetComponent<Text>().text = "让对方水果加速";
                break;
            case PropType.shuriken:

                if (UserData.ShurikenNums >= 9)
                {
                    NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().sprite = NinjutsuTip_Max;
                    NinjutsuCondition.transform.Find("ParcticeBtn").GetComponent<Button>().interactable = false;
                }
                else
                {
                    NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().sprite = NinjutsuTip_Next;
                    NinjutsuCondition.transform.Find("ParcticeBtn").GetComponent<Button>().interactable = true;
                }
                NinjutsuCondition.transform.Find("NinjutsuTips/Text").GetComponent<Text>().text = "下次发射将武器一分为三";
                break;
            case PropType.smoke:
                if (UserData.SmokeNums >= 9)
                {
                    NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().sprite = NinjutsuTip_Max;
                    NinjutsuCondition.transform.Find("ParcticeBtn").GetComponent<Button>().interactable = false;
                }
                else
                {
                    NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().sprite = NinjutsuTip_Next;
                    NinjutsuCondition.transform.Find("ParcticeBtn").GetComponent<Button>().interactable = true;
                }
                NinjutsuCondition.transform.Find("NinjutsuTips/Text").GetComponent<Text>().text = "给对方扔一个烟雾弹";
                break;
            default:
                // An index outside the three types returns before SetNativeSize and leaves the
                // view as it was.
                return;
        }
        // Resizes the image to match whichever tip sprite was just assigned.
        NinjutsuCondition.transform.Find("ParcticeTips").GetComponent<Image>().SetNativeSize();
    }
    /// <summary>
    /// Passes three callbacks to AD.OpenVideo. The first raises the count of every equipped
    /// ninjutsu by one (both, when two are equipped) and refreshes the list; the other two show the
    /// same failure tip through GameContral.This.ShowTips.
    /// </summary>
    void Parctice()
    {
        Debug_ger.LogError("UserData.SpeedNums:" + UserData.SpeedNums);
        AD.OpenVideo("dj_mfzs", ()=> {
            for (int i = 0; i < UiManager.This.NinjutsuIds.Count; i++)
            {
                switch ((PropType)UiManager.This.NinjutsuIds[i])
                {
                    case PropType.speedUp:
                        // This callback does not check the 9 limit itself; UpdateNinjutsuCondition
                        // disables the button once a count reaches it.
                        UserData.SpeedNums++;
                        MD.AddMd("self_props_video", "level_id", "2");
                        break;
                    case PropType.shuriken:
                        UserData.ShurikenNums++;
                        MD.AddMd("self_props_video", "level_id", "1");
                        break;
                    case PropType.smoke:
                        UserData.SmokeNums++;
                        MD.AddMd("self_props_video", "level_id", "0");
                        break;
                    default:
                        break;
                }
            }
            Debug_ger.LogError("UserData.SpeedNums:" + UserData.SpeedNums);
            // Redraws the levels and, through UpdateNinjutsuCondition, may disable the practice
            // button once a count reaches 9.
            UpdateNinjutsus();
        },()=> {
            GameContral.This.ShowTips("视频播放失败");
        },()=> {
            GameContral.This.ShowTips("视频播放失败");
        });
    }
    #endregion
}
