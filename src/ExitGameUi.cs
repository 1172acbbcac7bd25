/*
 * Pauses play while this panel is open by moving GameContral from Playing to Stoping, and passes
 * its "AdMsg" child rect to AD.OpenMSGRect. Both buttons call AD.CloseMSG first; Exit then quits
 * the application, and Return hides the panel and resumes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
public class ExitGameUi : MonoBehaviour
{
    public Button ExitGameBTN;
    public Button ReturnGameBTN;
    private void OnEnable()
    {
        if (UnitySingleton<GameContral>.This.gameState==GameState.Playing)
        {
            UnitySingleton<GameContral>.This.gameState=GameState.Stoping;
        }
        AD.OpenMSGRect(transform.Find("AdMsg").GetComponent<RectTransform>());
    }
    void Start()
    {
        ExitGameBTN.onClick.AddListener(()=> {
            AD.CloseMSG();
            UnityEngine.Application.Quit();
        });
        ReturnGameBTN.onClick.AddListener(()=> {
            AD.CloseMSG();
            gameObject.SetActive(false);
            // Only Stoping is turned back to Playing, so any other state set meanwhile is kept.
            if (UnitySingleton<GameContral>.This.gameState==GameState.Stoping)
            {
                UnitySingleton<GameContral>.This.gameState=GameState.Playing;
            }
        });
    }
}
