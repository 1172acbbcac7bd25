// Scene content of the main screen's panels: the Dan rewards' reward slots, and the power video
// button, hidden until the power runs out.
using UnityEngine;

public static partial class Scenes
{
    static partial void PanelContents(UiManager ui)
    {
        var dan = ui.mainUi.DanRewrdPanel.GetComponent<DanRewrdPanelUi>();
        for (int i = 0; i < 3; i++) Child(dan.RewardParent, "Reward" + i);
        ui.mainUi.AddPowerBtn.gameObject.SetActive(false);
    }
}
