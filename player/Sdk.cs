// The SDK part's scene content: the loading scene's GameContral, and what the lucky bag's video rewards need.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The loading scene holds the GameContral that lives on into the main scene (its duplicate
    /// there is destroyed), so the cash switch set while loading and its tips carry over.</summary>
    static partial void Loading() => Root<GameContral>("GameContral").gameType = GameType.Pvp;

    static partial void Sdk(UiManager ui)
    {
        var bag = ui.mainUi.LuckyBagPanel.GetComponent<LuckyBag>();
        // Each bag pulses, and its first child is its opening animation.
        foreach (var b in new[] { bag.Bag1Btn, bag.Bag2Btn, bag.Bag3Btn })
        {
            Put<scaleAni>(b);
            b.transform.Find("Ani").SetAsFirstSibling();
        }
    }
}
