/*
 * Fills a popup list with the world server manager's addresses plus two fixed entries and
 * preselects the manager's current server. Each new selection is passed back to the manager. Start
 * builds the list, and UpdateSvrList can be called again through the static instance, which Awake
 * sets and OnDestroy clears.
 */
using UnityEngine;

public class ChooseServerPopMenu : MonoBehaviour {
    private UIPopupList	mUIPopupList;
    private WorldSvrManager svrMgr;
    private static ChooseServerPopMenu _instance;
    private bool mHidePopup = true;

    void Start()
    {
        UpdateSvrList();
    }

    public static ChooseServerPopMenu instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    void OnDestroy()
    {
        _instance = null;
    }

	public void UpdateSvrList()
	{
		mUIPopupList = this.gameObject.GetComponent<UIPopupList>();
		// Clearing first keeps repeated calls from duplicating entries.
		mUIPopupList.items.Clear();
        svrMgr = WorldSvrManager.Instance;
        foreach (string ip in svrMgr.IPList)
        {
            mUIPopupList.items.Add(ip);
        }
		mUIPopupList.items.Add("203.0.113.42:8080");
		mUIPopupList.items.Add("203.0.113.141:10006");

        mUIPopupList.selection = svrMgr.CurWordSvr;
        // While mHidePopup stays true, the object hides itself after every rebuild, so something
        // else must activate it to show the list.
        if (mHidePopup)
        {
            this.gameObject.SetActiveRecursively(false);
        }
	}

	void OnSelectionChange(string val)
	{
        svrMgr.SelectSvr(val);
    }

    string formatConfigName(ServerConfig config)
    {
        string format = "{0},{1}";
        return string.Format(format, config.ConfigName);
    }
}
