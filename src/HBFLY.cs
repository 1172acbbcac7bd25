/*
 * Spawns reward icons from a prefab and flies them to a target with DOTween. HbFly reuses the
 * icons already parented under this object and clones more when there are too few, scatters them
 * and then moves them to the end point. Parabola_HbFly starts a coroutine that tops LeftParent and
 * RightParent up to num icons each, then launches one pair per step along quadratic Bezier curves
 * that bow to opposite sides, DealyTime real seconds apart. The static Parabola and GetBezierPoint
 * helpers compute the curve points. Any callback runs once per icon that arrives, not once per
 * burst.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class HBFLY : UnitySingleton<HBFLY>
{
    /// <summary>
    /// Cloned when too few icons exist; the clones are parented under this object in HbFly, or
    /// under LeftParent and RightParent in ParabolaHbFly.
    /// </summary>
    public GameObject hbprefab;
    /// <summary>
    /// Target used whenever HbFly or ParabolaHbFly receives a null End.
    /// </summary>
    public Transform EndPos;
    /// <summary>
    /// Overwritten on every pair in ParabolaHbFly with an integer from 1 to 49, and used as the
    /// sideways offset of the Bezier control point.
    /// </summary>
    public float height = 300f;
    public float flyTime = 3f;
    /// <summary>
    /// Real-time gap between launching one left/right pair and the next.
    /// </summary>
    public float DealyTime = 0.1f;
    /// <summary>
    /// Number of icons each side parent is topped up to and launched in ParabolaHbFly; HbFly
    /// declares a local of the same name that hides this field.
    /// </summary>
    public int num = 20;
    public Transform LeftParent;
    public Transform RightParent;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// HbNum 0 picks a random count from 10 to 14, because the integer Random.Range excludes its
    /// maximum. The action is invoked once per icon on arrival, so a burst of 12 icons gives 12
    /// calls.
    /// </summary>
    public void HbFly(Transform End = null, UnityAction action = null, int HbNum = 0, Transform start = null)
    {
        if (End == null)
        {
            End = EndPos;
        }
        if (start == null)
        {
            start = transform;
        }
        int num = HbNum;
        if (HbNum == 0)
        {
            num = Random.Range(10, 15);
        }
        // Scatter radius in local units, scatter time and flight time; each DOMove is delayed by
        // randomTime, so the flight starts just as the scatter ends.
        float RandomRange = 130f;
        float randomTime = 0.3f;
        float FlyTime = 0.8f;
        // Enough children already exist, so no clones are needed and the first num children are moved.
        if (transform.childCount >= num)
        {
            for (int i = 0; i < num; i++)
            {
                Transform hb = transform.GetChild(i).transform;
                hb.transform.position = start.position;
                hb.gameObject.SetActive(true);
                // The scatter target is a random point within ±130 local units of this object's
                // origin on each axis.
                hb.DOLocalMove(new Vector2(Random.Range(-RandomRange, RandomRange), Random.Range(-RandomRange, RandomRange)), randomTime);
                hb.DOMove(End.position, FlyTime).SetDelay(randomTime).OnComplete(() =>
                {
                    hb.gameObject.SetActive(false);
                    action?.Invoke();
                });
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform hb = transform.GetChild(i).transform;
                hb.transform.position = start.position;
                hb.gameObject.SetActive(true);
                hb.DOLocalMove(new Vector2(Random.Range(-RandomRange, RandomRange), Random.Range(-RandomRange, RandomRange)), randomTime);
                hb.DOMove(End.position, FlyTime).SetDelay(randomTime).OnComplete(() =>
                {
                    hb.gameObject.SetActive(false);
                    action?.Invoke();
                });
            }
            // The number of clones still needed; for example, num 12 with 8 children gives 4 new
            // icons.
            int yuNum = num - transform.childCount;
            for (int i = 0; i < yuNum; i++)
            {
                GameObject hb = Instantiate(hbprefab, transform);
                // New clones start at this object's origin.
                hb.transform.localPosition = Vector3.zero;
                hb.transform.DOLocalMove(new Vector2(Random.Range(-RandomRange, RandomRange), Random.Range(-RandomRange, RandomRange)), randomTime);
                hb.transform.DOMove(End.position, FlyTime).SetDelay(randomTime).OnComplete(() =>
                {
                    hb.gameObject.SetActive(false);
                    action?.Invoke();
                });
            }

        }

    }


    /// <summary>
    /// Wraps the coroutine so that callers need not start it themselves.
    /// </summary>
    public void Parabola_HbFly(Transform End = null, UnityAction action = null)
    {
        StartCoroutine(ParabolaHbFly(End, action));
    }

    public IEnumerator ParabolaHbFly(Transform End = null, UnityAction action = null)
    {
        if (End == null)
        {
            End = EndPos;
        }
        // Gives zero or a negative number when LeftParent already has num or more children, and
        // the loop then adds nothing.
        int yuNum = num - LeftParent.childCount;

        for (int y = 0; y < yuNum; y++)
        {
            GameObject hb1 = Instantiate(hbprefab, LeftParent);
            hb1.gameObject.SetActive(false);
        }
        int yuNumRight = num - RightParent.childCount;

        for (int R = 0; R < yuNumRight; R++)
        {
            GameObject hb1 = Instantiate(hbprefab, RightParent);
            hb1.gameObject.SetActive(false);
        }


        // GetChild(i) is in range here because both parents now hold at least num children.
        for (int i = 0; i < num; i++)
        {
            Transform Lefthb = LeftParent.GetChild(i).transform;
            Lefthb.transform.localPosition = Vector3.zero;
            Lefthb.gameObject.SetActive(true);

            Vector3 startPoint = transform.position;
            Vector3 endPoint = End.position;
            height = Random.Range(1, 50);
            // The control point is the point a fraction t from start to end, pushed left by height.
            // With start (0,0,0), end (100,0,0), t 0.5 and height 20, it lands at (30,0,0); with t
            // 0.3 and height 0, it lands at (30,0,0).
            float t = Random.Range(0.3f, 0.7f);
            Vector3 bezierControlPoint = Vector3.Lerp(startPoint, endPoint, t) + Vector3.left * height;
            DOTween.To(value =>
            {
                Lefthb.transform.position = GetBezierPoint(value, startPoint, bezierControlPoint, endPoint);
            }, 0, 1, flyTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                Lefthb.gameObject.SetActive(false);
                action?.Invoke();
            });


            Transform Righthb = RightParent.GetChild(i).transform;
            Righthb.transform.localPosition = Vector3.zero;
            Righthb.gameObject.SetActive(true);
            // The right curve always uses the factor 0.5, so its control point is the midpoint of
            // start and end pushed right by the same height as its left twin.
            Vector3 bezierControlPointRight = Vector3.Lerp(startPoint, endPoint, 0.5f) + Vector3.right * height;
            DOTween.To(value =>
            {
                Righthb.transform.position = GetBezierPoint(value, startPoint, bezierControlPointRight, endPoint);
            }, 0, 1, flyTime).SetEase(Ease.Linear).OnComplete(() =>
            {
                Righthb.gameObject.SetActive(false);
                action?.Invoke();
            });
            // Uses real time, so the spacing between pairs ignores Time.timeScale.
            yield return new WaitForSecondsRealtime(DealyTime);
        }
    }

    /// <summary>
    /// 抛物线运动，根据时间
    /// </summary>
    /// <param name="start">起始点</param>
    /// <param name="end">终点</param>
    /// <param name="height">抛物线最高点高度</param>
    /// <param name="t">时间</param>
    /// <returns></returns>
    public static Vector3 Parabola(Vector3 start, Vector3 end, float height, float t)
    {
        // Zero at x=0 and at x=1, and peaks at x=0.5 with 4*(-h/4 + h/2) = h. With height 2 and t
        // 0.5, the point rises 2 above the straight line from start to end.
        float Func(float x) => 4 * (-height * x * x + height * x);

        var mid = Vector3.Lerp(start, end, t);

        return new Vector3(mid.x, Func(t) + Mathf.Lerp(start.y, end.y, t), mid.z);
    }

    /// <summary>
    /// 2D抛物线运动 根据时间
    /// </summary>
    /// <param name="start">起始点</param>
    /// <param name="end">终点</param>
    /// <param name="height">抛物线最高点</param>
    /// <param name="t">时间</param>
    /// <returns></returns>
    public static Vector2 Parabola(Vector2 start, Vector2 end, float height, float t)
    {
        float Func(float x) => 4 * (-height * x * x + height * x);

        var center = Vector2.Lerp(start, end, t);

        return new Vector2(center.x, Func(t) + Mathf.Lerp(start.y, end.y, t));
    }

    /// <summary>
    /// 获取贝塞尔曲线中间点
    /// </summary>
    /// <param name="t"></param>
    /// <param name="start"></param>
    /// <param name="center"></param>
    /// <param name="end"></param>
    /// <returns></returns>
    public static Vector3 GetBezierPoint(float t, Vector3 start, Vector3 center, Vector3 end)
    {
        // Quadratic Bezier: t 0 returns start, t 1 returns end, and t 0.5 returns 0.25*start +
        // 0.5*center + 0.25*end.
        return (1 - t) * (1 - t) * start + 2 * t * (1 - t) * center + t * t * end;
    }
}
