using UnityEngine;

public class BannerItem : MonoBehaviour
{
    [SerializeField]
    public GameObject bannerItem;
    [SerializeField]
    private int dpValue = 50;
    private bool isInited;
    void Start()
    {
        if (isInited)
            return;
        isInited = true;

        var scale = 2f;
#if !UNITY_EDITOR && UNITY_ANDROID
        var wm = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getDisplayMetrics");
        scale = wm.Get<float>("density");   //像素密度(比例因子)
#endif
        Debug.Log("获取设备像素高度 scale = " + scale);
        bannerItem.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, dpValue * scale + 0.5f);
        Debug.Log("获取设备像素高度 height = " + (dpValue * scale + 0.5f));
    }
}
