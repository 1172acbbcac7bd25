/*
 * Shows one of the first three children at random, fades it to transparent over 2–4 s, unparents
 * itself and is destroyed when the fade ends.
 */
using UnityEngine;
using DG.Tweening;

public class Splash : MonoBehaviour {
    void OnEnable()
    {
        float time= Random.Range(2f,4f);
        Destroy(this.gameObject, time);
        int _num = Random.Range(0, 3);
        transform.GetChild(_num).gameObject.SetActive(true);
        transform.GetChild(_num).GetComponent<SpriteRenderer>().DOColor(new Color(1,1,1,0),time);
        this.transform.parent = null;
    }
}
