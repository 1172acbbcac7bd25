/*
 * Pulses the object's scale with DOTween. StartScale resets to full size, waits one second, then
 * loops linearly between 1 and 0.8 every half second, and StopScale kills that tween.
 */
using UnityEngine;
using DG.Tweening;
public class scaleAni : MonoBehaviour
{
    private Tweener tweener;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {

    }
    public void StartScale()
    {
        tweener.Kill();
        this.gameObject.transform.localScale = Vector3.one;
        tweener = this.gameObject.transform.DOScale(0.8f, 0.5f).SetDelay(1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
    }
    public void StopScale()
    {
        tweener.Kill();
    }
}
