// The main screen's panels as the scene held them: the weapon and ninjutsu panel, the lucky bag, the box reward.
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void Panels(UiManager ui)
    {
        // Weapons and ninjutsus: two tabs in a group, each list in its scroll view, the conditions in their panels;
        // the list item is a prefab.
        var equip = ui.mainUi.SkinPanel.GetComponent<EquipPanelUi>();
        Object.DestroyImmediate(equip.TogglePrefab);
        equip.TogglePrefab = Resources.Load<GameObject>("Prefab/TogglePrefab");
        equip.TogglePrefab.AddComponent<Toggle>();
        var tabs = equip.gameObject.AddComponent<ToggleGroup>();
        equip.WeaponBtn.group = tabs;
        equip.NinjutsuBtn.group = tabs;
        equip.WeaponBtn.isOn = true;
        equip.WeaponsParent.SetParent(equip.WeaponScrollView.transform, false);
        equip.UnLockCondition.SetParent(equip.WeaponCondition.transform, false);
        equip.UpLevelCondition.SetParent(equip.WeaponCondition.transform, false);
        equip.NinjutsusParent.SetParent(equip.NinjutsuScrollView.transform, false);
        Object.DestroyImmediate(equip.ParcticeBtn.gameObject);
        equip.ParcticeBtn = Child(equip.NinjutsuCondition.transform, "ParcticeBtn").AddComponent<Button>();
        equip.NinjutsuScrollView.SetActive(false);
        equip.NinjutsuCondition.SetActive(false);

        // The lucky bag: each bag a button whose first child is its animation, pulsing.
        var bag = ui.mainUi.LuckyBagPanel.GetComponent<LuckyBag>();
        foreach (var b in new[] { bag.Bag1Btn, bag.Bag2Btn, bag.Bag3Btn })
        {
            Child(b, "Ani").AddComponent<SkeletonGraphic>();
            Put<scaleAni>(b);
        }

        // The box reward: the offer (video, no thanks) and the opened box (animation, reward list of four, get).
        var open = ui.openBoxRewardUI;
        open.adBtn.transform.SetParent(open.mayReward.transform, false);
        open.noBtn.transform.SetParent(open.mayReward.transform, false);
        open.sgp.transform.SetParent(open.GetReward.transform, false);
        open.GetBtn.transform.SetParent(open.GetReward.transform, false);
        open.RewardParent.SetParent(open.GetReward.transform.Find("Reward"), false);
        for (int i = 0; i < 4; i++) Child(open.RewardParent, "Item" + i);
    }
}
