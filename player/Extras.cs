// Scene content of the remaining parts: the debug panel (TestPanel with its dropdowns and buttons).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    static partial void Extras(UiManager ui)
    {
        var test = Put<TestPanel>(Child(ui, "TestPanel"));
        test.ad_dropdown.AddOptions(new List<string> { "开启广告", "关闭广告" });
        test.time_dropdown.AddOptions(new List<string> { "线上时间", "本地时间" });
        test.hbSwitch_dropdown.AddOptions(new List<string> { "开", "关" });
        test.Ecpm_dropdown.AddOptions(new List<string> { "显示", "隐藏" });
        test.testPanel.SetActive(false);
    }
}
