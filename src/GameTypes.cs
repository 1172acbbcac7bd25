// The game's own enums, whose file did not ship: values and order as the scripts and the tables use them.

public enum GameState { NotPlay, Playing, Stoping, Over }

public enum GameType { None, Pvp, NewFiled }

/// <summary>Dan ranks, cast from UserData.CurDan and used as the row of BePromotedDatas.</summary>
public enum Dan { Bronze3, Bronze2, Bronze1, Silver3, Silver2, Silver1, Gold3, Gold2, Gold1, Perkin3, Perkin2, Perkin1, Diamond3, Diamond2, Diamond1, King3, King2, King1 }

/// <summary>The lucky bag's prizes; LuckyBag looks up the children RewardBg/Reward/&lt;int&gt;.</summary>
public enum LuckyBagAwardType { none, Hb, shuriken, speedUp, SkinDebris_25, SkinDebris_50, SkinDebris_100 }

public enum TreasureBoxType { Copper, Silver, Gold }

/// <summary>The ninjutsu props, by their ids 0, 1, 2.</summary>
public enum PropType { speedUp, shuriken, smoke }

public enum WeaponEffectType { None, RecoverPower, RewarHb, Score, SkinDebris, shuriken, speedUp, speedUpshuriken, AddMoreFruit }

public enum WeaponUnlockTaskType { Video, Dan, UnlockWeaponType }

public enum DanAwardType { none, Hb, Ingot, shuriken, speedUp, SkinDebris }

public enum TaskType { LxSign, PvpWin }

public enum CoordinateSys { World, Local }

/// <summary>A pooled object's component that restores its own state when PoolManger hands the object out again.</summary>
public interface IResetable
{
    void ResetGameObject();
}

/// <summary>The phone's log console; on a player it has nowhere else to go than Unity's log.</summary>
public static class DebugManager
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }
}
