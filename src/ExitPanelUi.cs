/*
 * Pauses play while the panel is open, shows the exit layout that fits the current game type, and
 * offers Return (resume) or Exit (gameInfoUi.ReturnMain).
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
public class ExitPanelUi : MonoBehaviour
{
    public GameObject PvpExit;
    public GameObject LevelExit;
    public Button Exit;
    public Button Return;
    void Start()
    {
        Return.onClick.AddListener(()=> {
            if (UnitySingleton<GameContral>.This.gameState==GameState.Stoping)
            {
                UnitySingleton<GameContral>.This.gameState=GameState.Playing;
            }
            this.gameObject.SetActive(false);
        });
        Exit.onClick.AddListener(()=> {
            // Unlike Return, this leaves gameState as Stoping.
            UnitySingleton<UiManager>.This.gameInfoUi.ReturnMain();
            this.gameObject.SetActive(false);
        });
    }
    private void OnEnable()
    {
        if (UnitySingleton<GameContral>.This.gameState==GameState.Playing)
        {
            UnitySingleton<GameContral>.This.gameState=GameState.Stoping;
        }
        // NewFiled shows LevelExit and any other non-default type shows PvpExit; the default
        // GameType leaves both objects as they were last set.
        if (UnitySingleton<GameContral>.This.gameType==GameType.NewFiled)
        {
            PvpExit.SetActive(false);
            LevelExit.SetActive(true);
        }
        else if (UnitySingleton<GameContral>.This.gameType!=default(GameType))
        {
            PvpExit.SetActive(true);
            LevelExit.SetActive(false);
        }
    }
}
