/*
 * On enable, child i appears after i×0.5 s and stays for AniTime+0.3 s. It then hides, moves to a
 * random local position, and reappears after 0.3–0.9 s, repeating while the object stays active.
 */
using UnityEngine;
using System.Collections;

public class RibbonAni : MonoBehaviour {
    //动画播放时间
    public float AniTime = 1.17f;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        float time = 0;
        for(int i = 0; i < transform.childCount; i++)
        {
            StartCoroutine(showAni(transform.GetChild(i), time));
            time += 0.5f;
        }
    }
    IEnumerator showAni(Transform ani, float time)
    {
        yield return new WaitForSeconds(time);
        ani.gameObject.SetActive(true);
        yield return new WaitForSeconds(AniTime + 0.3f);
        ani.gameObject.SetActive(false);
        // The random position ranges from −440 to 440 horizontally and from −460 to 760
        // vertically, in local space.
        ani.transform.localPosition = new Vector3(UnityEngine.Random.Range(-440, 440), UnityEngine.Random.Range(-460, 760));
        StartCoroutine(showAni(ani, UnityEngine.Random.Range(0.3f, 0.9f)));
    }
}
