/*
 * Quits the app on confirm, or hides the panel on cancel.
 */
using UnityEngine;

public class ExitPanel : MonoBehaviour
{
    public void SureClick()
    {
        Application.Quit();
    }
    public void CancleClick()
    {
        this.gameObject.SetActive(false);
    }
}
