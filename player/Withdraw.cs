// The withdraw panel's scene content. The panel makes its amount and condition tiers itself (from its
// prefab, in Awake); the scene held the condition rows inside the condition box, and the guide steps
// 7 and 8 hidden until the guide reaches them.
public static partial class Scenes
{
    static partial void Withdraw(UiManager ui)
    {
        var tx = ui.txPanelUi;
        tx.ConditionTxRequiresParentConect.SetParent(tx.ConditionTxRequiresParent);
        tx.guideStep7.SetActive(false);
        tx.guideStep8.SetActive(false);
    }
}
