using UnityEngine;

/// <summary>
/// The start logo scene's object; it runs the first-start preparation coroutines (sound
/// conversion) and remembers whether that preparation failed.
/// </summary>
public class Zalvolio_Logo : MonoBehaviour
{
    static Zalvolio_Logo sInstance;

    /// <summary>
    /// The first-start preparation failed; it is not tried again.
    /// </summary>
    public static bool InitFailed;

    public static Zalvolio_Logo Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("Zalvolio_Logo");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<Zalvolio_Logo>();
            }
            return sInstance;
        }
    }

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
        }
    }

    void OnDestroy()
    {
        if (sInstance == this)
        {
            sInstance = null;
        }
    }
}
