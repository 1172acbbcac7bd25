/*
 * Loops an Image's color from InitColor to EndColor and back forever. Each fade lasts a random 1
 * to 3 seconds, with a random 0.3 to 1 second pause between fades. OnEnable snaps the color back
 * to InitColor, Start launches the loop once, and each tween's OnComplete uses Invoke to call the
 * opposite method by name.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ColorAni : MonoBehaviour
{
    public Color InitColor;
    public Color EndColor;

    private void OnEnable()
    {
        GetComponent<Image>().color = InitColor;
        
    }

    void Start()
    {
        DoingEndColor();
    }

    void DoingEndColor()
    {
        var times = UnityEngine.Random.Range(1f, 3f);
        Color col = InitColor;
       // Tweens a local copy and pushes it to the Image on each update; the this != null checks
       // keep a destroyed component from being touched.
       DOTween.To(() => col ,x => col = x, EndColor, times)
       .OnUpdate(() => { if (this!=null )GetComponent<Image>().color = col; })
       .OnComplete(() => { if (this!=null )Invoke("DoingInitColor", UnityEngine.Random.Range(0.3f, 1f)); });
    }


    void DoingInitColor()
    {
        var times = UnityEngine.Random.Range(1f, 3f);
        Color col = EndColor;
        DOTween.To(() => col ,x => col = x, InitColor, times)
            .OnUpdate(() => { if (this!=null )GetComponent<Image>().color = col; })
            .OnComplete(() => { if (this!=null )Invoke("DoingEndColor",UnityEngine.Random.Range(0.3f, 1f)); });
    }
}
