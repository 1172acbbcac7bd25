/*
 * Holds the score, level progress and the active fruit group, and spawns new groups. FruitDesIns
 * swaps in a random group cloned from FruitStorage, or sometimes a bonus fruit. FruitBlastScript
 * counts cuts against TotalFruit to know when to call it again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    [HideInInspector]
    public int ScoreCount = 0;
    public Transform FruitStorage;

    float SliderValue;
    [HideInInspector]
    public GameObject activeFruitCont;
    public int AllProgress;  //完整关卡所需进度
    public int curProgress;  //当前关卡进度
    public int AddProgress;  //添加关卡进度
    public int PvpRank = 1;
    public GameObject NewFruit;
    public bool isFire;
    public float FruitPosY = 0.5f;
    public int ljTimes;
    public int OnceTimes;
    public int FruitCount;
    public int TotalFruit;
    void Awake() {
        // GetInt returns 0 for a missing key, so this runs only on the first launch.
        if (PlayerPrefs.GetInt("first") == 0) {
            UserData.LevelNum =1;
            PlayerPrefs.SetInt("first",1);
        }
    }
    // Update is called once per frame
    void Update()
    {
    
    }

    
    public void LevelProgress(Action NotFinishAction,Action FinishAction) {
        // Adds the fixed AddProgress step, while the overload below adds an amount the caller
        // gives.
        curProgress+=AddProgress;
    }
    public void LevelProgress(Action NotFinishAction,Action FinishAction, int progress) {
        curProgress += progress;
    }

    public void Reload() {
        
    }

    public void FruitDesIns()
    {
            if (GameContral.This.gameType != GameType.NewFiled && GameContral.This.gameState == GameState.Playing)
            {
                // r runs from 0 to 99, so the base rate gives a 10% bonus chance, and with
                // AddMoreFruit and effectNum 5 it becomes 15%.
                int r = UnityEngine.Random.Range(0, 100);
                var rate = 10;
                if (UiManager.This.effectType == WeaponEffectType.AddMoreFruit)
                {
                    rate = 10 + (int) UiManager.This.effectNum;
                }
                if (r < rate)
                {
                    GameObject.Destroy(activeFruitCont);
                    activeFruitCont = GameObject.Instantiate(NewFruit);
                    activeFruitCont.SetActive(true);

                    return;
                }
            }
        
        // On the normal path, unlocks the knife and replaces the group with a copy of a
        // FruitStorage child placed at (0, FruitPosY, 0).
        GameObject.FindObjectOfType<KnifeScript>().cantPlay = false;
        Destroy(activeFruitCont);
        activeFruitCont = GameObject.Instantiate(FruitStorage.GetChild(UnityEngine.Random.Range(0, FruitStorage.childCount)).gameObject, new Vector3(0, FruitPosY, 0), Quaternion.identity);
        activeFruitCont.SetActive(true);
        // Each child is one fruit to cut, so this is the count FruitBlastScript waits for.
        TotalFruit = activeFruitCont.transform.childCount;
    }
    /// <summary>
    /// Spawns a group the same way as FruitDesIns, but without the bonus roll or the knife unlock.
    /// </summary>
    public void InsFruitCon()
    {
        Destroy(activeFruitCont);
        activeFruitCont = GameObject.Instantiate(FruitStorage.GetChild(UnityEngine.Random.Range(0, FruitStorage.childCount)).gameObject, new Vector3(0, FruitPosY, 0), Quaternion.identity);
        activeFruitCont.SetActive(true);
        TotalFruit = activeFruitCont.transform.childCount;
    }

    public void DesFruitCon() {
        FruitCount = 0;
        Destroy(activeFruitCont);
        TotalFruit = 0;
    }
}
