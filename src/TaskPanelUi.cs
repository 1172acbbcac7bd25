/*
 * Holds inspector references for a task panel's buttons, timer text, item prefab and parent.
 */
using UnityEngine;
using UnityEngine.UI;
using Obdatec;
using Obdatec.Extend;

public class TaskPanelUi : MonoBehaviour
{
    public Button CloseBtn;
    public Text TimeText;
    public Button RefreshBtn;
    public GameObject Prefab;
    public Transform TaskParent;
}
