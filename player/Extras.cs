// Scene content of the debug panel (TestPanel; its panel holds the dropdowns, the buttons and Test's handlers).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    static partial void Extras(UiManager ui)
    {
        var test = Put<TestPanel>(Child(ui, "TestPanel"));
        test.ad_dropdown.AddOptions(new List<string> { "开启广告", "关闭广告" });
        test.time_dropdown.AddOptions(new List<string> { "线上时间", "本地时间" });
        test.hbSwitch_dropdown.AddOptions(new List<string> { "开", "关" });
        test.Ecpm_dropdown.AddOptions(new List<string> { "显示", "隐藏" });
        // The dropdowns and buttons sit inside the panel that TestBtn shows and hides, and so do Test's handlers, a button each.
        foreach (var c in new Component[] { test.ad_dropdown, test.time_dropdown, test.hbSwitch_dropdown, test.Ecpm_dropdown, test.InputFieldEcpm, test.ReportEcpm, test.addSpeed, test.addShuriken, test.addMaxDebris, test.addMinDebirs })
            c.transform.SetParent(test.testPanel.transform, false);
        var handlers = Put<Test>(test.testPanel);
        foreach (var (name, handler) in new (string, UnityAction)[] { ("AddEXP", handlers.AddEXP), ("REXP", handlers.REXP), ("SetPVP", handlers.SetPVP), ("SetVideo", handlers.SetVideo), ("AddHb", handlers.AddHb) })
            Child(test.testPanel.transform, name).AddComponent<Button>().onClick.AddListener(handler);
        test.testPanel.SetActive(false);
    }
}
