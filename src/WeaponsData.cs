/*
 * Plain record of one weapon's type, name, image path, unlock terms and effect, serializable by
 * Unity's serializer.
 */
using Newtonsoft.Json;
using UnityEngine;

[System.Serializable]
public class WeaponsData
{
    public int Id;
    public string WeaponsType;
    public string WeaponsName;
    public string WeaponsImagePath;
    public string UnLockType;
    public string UnLockNum;
    public string UnLockDes;
    public string Effect;
}
