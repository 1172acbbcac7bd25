/// <summary>
/// Lazily creates one shared T on the first read of This; the double-checked lock ensures that
/// concurrent first reads construct only one instance.
/// </summary>
public abstract class Singleton<T> where T : new()
{
    private static object mutex = new object();
    private static T _instance;

    protected Singleton()
    {
    }

    public static T This
    {
        get
        {
            if (_instance == null)
            {
                lock (mutex)
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
            }

            return _instance;
        }
    }
}
