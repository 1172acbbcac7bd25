/*
 * Provides a component singleton. This returns the first T found in the scene, or creates a hidden
 * GameObject that carries a new T. Awake keeps the first instance across scene loads and destroys
 * the GameObjects of later duplicates.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static T This
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    var obj = new GameObject();
                    _instance = (T)obj.AddComponent(typeof(T));
                    // HideAndDontSave keeps the created holder out of the hierarchy and out of
                    // saved scenes.
                    obj.hideFlags = HideFlags.HideAndDontSave;
                    obj.name = typeof(T).Name;
                }
            }

            return _instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (_instance == null)
            _instance = this as T;
        else if (_instance != this as T)
            Destroy(gameObject);
    }
}
