using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

public class GuideManager : MonoBehaviour
{
}
