/*
 * Holds one serializable treasure-box row: its id, type, time and the count of each reward it
 * contains.
 */
using UnityEngine;
[System.Serializable]
public class TreasureBoxData
{

    public int Id;
    public string TreasureBoxType;
    public int Time;
    public int Hb;
    public int shuriken;
    public int speedUp;
    public int SkinDebris25;
    public int SkinDebris50;
    public int SkinDebris100;
}
