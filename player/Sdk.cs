// The SDK part's scene content: the loading scene's GameContral.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The loading scene holds the GameContral that lives on into the main scene (its duplicate
    /// there is destroyed), so the cash switch set while loading and its tips carry over.</summary>
    static partial void Loading() => Root<GameContral>("GameContral").gameType = GameType.Pvp;
}
