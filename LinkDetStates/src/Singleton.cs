/// <summary>
/// Lazily creates one T through its parameterless constructor and registers DestroyInstance in
/// SingletonStat's shared set, so it can be called from there to drop the instance.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T _instance;

    protected Singleton()
    {
    }

    public static bool IsValidate()
    {
        return _instance != null;
    }

    public static T GetInstance()
    {
        if(_instance == null)
        {
            _instance = new T();
            SingletonStat.DestroyInstanceDelegate.Add(DestroyInstance);
        }
        return _instance;
    }

    public static void DestroyInstance()
    {
        _instance = null;
    }
}
