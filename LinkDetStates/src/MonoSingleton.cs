/*
 * Keeps one shared component of type T. GetInstance reuses the cached component, else finds one in
 * the scene, else creates a GameObject named after T whose Awake stores it. Awake destroys later
 * duplicates, and OnDestroy clears the cache only when the cached component's own object is going
 * away.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    public static bool IsValidate()
    {
        return _instance != null;
    }
    public static T GetInstance()
    {
        if (_instance == null)
        {
            _instance = (T)FindObjectOfType(typeof(T));
            if (_instance == null)
            {
                // AddComponent runs Awake at once on an active object, so Awake fills _instance
                // before the return below.
                GameObject obj = new GameObject(typeof(T).Name);
                obj.AddComponent<T>();
            }
        }
        return _instance;
    }

    public static void DestroyInstance()
    {
        if (_instance != null)
        {
            Destroy(_instance.gameObject);
        }
        _instance = null;
    }
    protected void Awake()
    {
        MonoSingletonStat.DestroyInstanceDelegate.Add(DestroyInstance);
        if (_instance != null && _instance.gameObject != gameObject)
        {
            Destroy(gameObject);
        }
        else if (_instance == null)
        {
            _instance = GetComponent<T>();
        }
    }

    protected virtual void OnDestroy()
    {
        if (_instance != null && _instance.gameObject == gameObject)
        {
            _instance = null;
        }
    }
}
