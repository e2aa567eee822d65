using UnityEngine;

/// <summary>
/// The first-race help: until the player has finished it once ("HelpFinished" in PlayerPrefs),
/// the game world puts the help prefab over the in-game UI. Its HelpRoot shows the hints; each
/// child of the root is one hint to get through.
/// </summary>
public class ssHelpManager : MonoBehaviour
{
    public const string HelpFinishedKey = "HelpFinished";

    public GameObject HelpRootPrefab;

    private static ssHelpManager instance;
    private static HelpRoot helpRoot;

    public static ssHelpManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// The running help, or null when no help is shown.
    /// </summary>
    public static HelpRoot HelpRootCom
    {
        get { return helpRoot; }
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (HelpRootPrefab == null || PlayerPrefs.GetInt(HelpFinishedKey, 0) != 0)
        {
            return;
        }
        GameObject go = Instantiate(HelpRootPrefab) as GameObject;
        if (go == null)
        {
            return;
        }
        if (ssGameWorld.Instance != null && ssGameWorld.Instance.GameUI != null)
        {
            go.transform.parent = ssGameWorld.Instance.GameUI.transform;
            go.transform.localScale = Vector3.one;
        }
        helpRoot = go.GetComponent<HelpRoot>();
        if (helpRoot != null)
        {
            helpRoot.HelpCount = go.transform.childCount;
        }
    }

    private void OnDestroy()
    {
        if (instance != this)
        {
            return;
        }
        instance = null;
        if (helpRoot != null)
        {
            Destroy(helpRoot.gameObject);
        }
        helpRoot = null;
    }

    /// <summary>
    /// The transform holding the hints, or null without help.
    /// </summary>
    public Transform rootTrans()
    {
        return helpRoot != null ? helpRoot.transform : null;
    }
}
