/*
 * Keeps a keyed pool of reusable GameObjects, with one queue of idle objects per string key.
 * CreateObject dequeues an idle object, or instantiates one named after its key, then places it in
 * world or local space. CollectObject finds the queue by the explicit name or by the object's
 * name, then after t real seconds a coroutine deactivates the object, parents it under the pool
 * and enqueues it. An object is destroyed instead when its key is unknown or its queue has reached
 * MaxCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolManger : UnitySingleton<PoolManger>
{
    /// <summary>
    /// Maps each key to its idle objects; a key exists once CreateObject or PreLoad has used it.
    /// </summary>
    private Dictionary<string, Queue<GameObject>> pool;

    /// <summary>
    /// Uncapped by default.
    /// </summary>
    private int maxCount = int.MaxValue;

    private void Awake()
    {
        // base.Awake keeps the object across scene loads and destroys the GameObject of a
        // duplicate.
        base.Awake();
        pool = new Dictionary<string, Queue<GameObject>>();
    }

    public int MaxCount
    {
        get => maxCount;
        // A negative value becomes 0, and then every returned object is destroyed instead of
        // pooled.
        set => maxCount = Mathf.Clamp(value, 0, int.MaxValue);
    }

    public GameObject CreateObject(string key, GameObject go)
    {
        return CreateObject(key, go, Vector3.zero, Quaternion.identity, null, CoordinateSys.World);
    }

    public GameObject CreateObject(string key, GameObject go, Transform parent, CoordinateSys coordinateSys)
    {
        return CreateObject(key, go, Vector3.zero, Quaternion.identity, parent, coordinateSys);
    }

    public GameObject CreateObject(string key, GameObject go, Vector3 position, Quaternion quaternion,
        Transform parent, CoordinateSys coordinateSys)
    {
        if (!pool.ContainsKey(key)) pool.Add(key, new Queue<GameObject>());

        // When the queue is empty, a new instance is made and named after the key, so that a later
        // CollectObject can find its queue through go.name.
        if (pool[key].Count == 0)
        {
            GameObject temp;
            if (parent == null) temp = Instantiate(go);
            else temp = Instantiate(go, parent);
            TransformObject(position, quaternion, temp, coordinateSys);
            temp.name = key;
            return temp;
        }

        var result = pool[key].Dequeue();

        // The parent changes only when one is given; otherwise a reused object stays under the
        // pool's transform, where ExecutePut put it.
        if (parent != null) result.transform.SetParent(parent);
        result.SetActive(true);
        // Every IResetable component restores its own state before the object is placed.
        ResetGameObject(result);
        TransformObject(position, quaternion, result, coordinateSys);

        return result;
    }

    /// <summary>
    /// An empty name means the queue is looked up by go.name. The MaxCount check is made here, at
    /// the time of the call, not when the delayed enqueue happens.
    /// </summary>
    public void CollectObject(GameObject go, float t = 0f, string name = "")
    {
        if (name == "")
        {
            if (!pool.ContainsKey(go.name))
            {
                Destroy(go, t);
                Debug.LogError($"对象池中没有：{go.name}");
                return;
            }

            if (pool[go.name].Count >= MaxCount)
            {
                Destroy(go, t);
                return;
            }

            StartCoroutine(ExecutePut(go, t));
        }
        else
        {
            if (!pool.ContainsKey(name))
            {
                Destroy(go, t);
                Debug.LogError($"对象池中没有：{name}");
                return;
            }

            if (pool[name].Count >= MaxCount)
            {
                Destroy(go, t);
                return;
            }

            StartCoroutine(ExecutePut(go, t, name));
        }
    }

    IEnumerator ExecutePut(GameObject go, float t, string name = "")
    {
        // Uses real time, so a return still completes when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(t);
        if (!pool.ContainsKey(name == "" ? go.name : name))
        {
            // Clear or ClearAll dropped the key meanwhile: the object goes as an unknown key's would.
            Destroy(go);
            yield break;
        }
        if (name == "")
        {
            go.transform.SetParent(null);
            go.transform.SetParent(transform);
            go.SetActive(false);
            pool[go.name].Enqueue(go);
        }
        else
        {
            Debug.Log("Name:"+name);
            go.transform.SetParent(transform);
            go.SetActive(false);
            pool[name].Enqueue(go);
        }
    }

    /// <summary>
    /// 通过key获取物体,不能出队
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public GameObject GetObj(string key)
    {
        // An unknown key or an empty queue gives null; Peek leaves the object queued, so
        // CreateObject can still hand it out.
        if (!pool.ContainsKey(key)) return null;
        var tempQuene = pool[key];
        if (tempQuene.Count > 0)
        {
            Debug_ger.LogError("game.Count>0");
            return tempQuene.Peek();
        }

        Debug_ger.LogError("game.Count<=0");
        return null;
    }


    /// <summary>
    /// 预加载
    /// </summary>
    /// <param name="go"></param>
    /// <param name="number"></param>
    public void PreLoad(GameObject go, int number)
    {
        // Keys by the prefab's name and gives each clone that same name with no parent, so
        // CollectObject without a name finds the right queue.
        if (!pool.ContainsKey(go.name)) pool.Add(go.name, new Queue<GameObject>());
        for (var i = 0; i < number; i++)
        {
            var temp = Instantiate(go);
            temp.name = go.name;
            temp.SetActive(false);
            pool[go.name].Enqueue(temp);
        }
    }

    private void TransformObject(Vector3 pos, Quaternion dir, GameObject gameObject, CoordinateSys coordinateSys)
    {
        switch (coordinateSys)
        {
            case CoordinateSys.World:
                gameObject.transform.position = pos;
                gameObject.transform.rotation = dir;
                break;
            // Local places the object relative to its parent rather than in world space.
            case CoordinateSys.Local:
                gameObject.transform.localPosition = pos;
                gameObject.transform.localRotation = dir;
                break;
        }
    }

    private void ResetGameObject(GameObject gameObject)
    {
        var list = gameObject.GetComponents<IResetable>();

        foreach (var p in list)
            if (p != null)
                p.ResetGameObject();
    }


    /// <summary>
    /// 销毁某个物体池
    /// </summary>
    /// <param name="key"></param>
    public void Clear(string key)
    {
        // The key must exist, because the Dictionary indexer throws KeyNotFoundException
        // otherwise. Only idle queued objects are destroyed; objects handed out stay alive.
        foreach (var go in pool[key]) Destroy(go);
        pool.Remove(key);
    }

    /// <summary>
    /// 销毁所有缓存池
    /// </summary>
    public void ClearAll()
    {
        // Copies the keys first, because Clear removes entries and changing the dictionary would
        // invalidate a live enumerator.
        foreach (var pPoolKey in new List<string>(pool.Keys)) Clear(pPoolKey);
    }
}
