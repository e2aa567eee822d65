/*
 * Shows one announcement popup at a time from a static queue. Create only enqueues. _CheckQueue
 * dequeues and shows the next entry when no announcement is marked shown and MenuAnnouncementRoll
 * is not showing. The done button and CheckQueueByRoll both clear the shown flag, destroy the
 * current popup and check the queue again, so queued announcements appear one after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MenuAnnouncement : MonoBehaviour {

    public UILabel Title;
    public UILabel Content;
    public UILabel Warning;

    public GameObject warningObj;

    private static MenuAnnouncement currentAnnouncement;

	//-----------------------------------
	public class ShowPara
	{
		public string mtitle;
		public string mcontent;
		public string mwarning;
		public ShowPara(string title, string content, string warning)
		{
			mtitle = title;
			mcontent = content;
			mwarning = warning;
		}
	}
	//-----------------------------------
	static Queue<ShowPara> m_ShowParaQueue = new Queue<ShowPara>();
	/// <summary>
	/// True from _Show until the popup is dismissed; while set, it holds back the queue.
	/// </summary>
	static bool msThisShow = false;
	
	/// <summary>
	/// Tracks the live popup object rather than msThisShow.
	/// </summary>
	public static bool IsShow
	{
		get{ return currentAnnouncement != null; }
	}
	
	private static void _PushQueue(string title, string content, string warning)
	{
		m_ShowParaQueue.Enqueue(new ShowPara(title, content, warning));
		_CheckQueue();
	}
	
	private static void _CheckQueue()
	{
		if(!msThisShow && m_ShowParaQueue.Count > 0 && !MenuAnnouncementRoll.IsShow){
			ShowPara showPara =	m_ShowParaQueue.Dequeue();
			_Show(showPara.mtitle, showPara.mcontent, showPara.mwarning);
		}
	}
	
	//--------------------------------
    public static GameObject CreateUIObj(string strPath)
    {
        // Instantiates the prefab at strPath and, when the UI camera object exists, parents it
        // there with a neutral transform and points any UIAnchor at that camera.
        GameObject GO = MonoBehaviour.Instantiate(Resources.Load(strPath)) as GameObject;
       
        GameObject Parent = ssGame.UICamera.gameObject;
        if (Parent != null)
        {
            GO.transform.parent = Parent.transform;
            GO.transform.localPosition = Vector3.zero;
            GO.transform.localRotation = Quaternion.identity;
            GO.transform.localScale = Vector3.one;
            UIAnchor anchor = GO.GetComponent<UIAnchor>();
            if (anchor != null)
            {
                anchor.uiCamera = Parent.camera;
            }
        }

        return GO;
    }
    
    private static MenuAnnouncement _Show(string title, string content, string warning) {
        msThisShow = true;
        // Any popup still present is destroyed before the new one is made, so only one exists.
        ReleaseObject();
        GameObject go = CreateUIObj("UI/Normal/MenuAnnouncement"); 
        MenuAnnouncement item = go.GetComponent<MenuAnnouncement>();
        item.Title.text = title;
        item.Content.text = content;
        // Without a warning, the warning object is hidden and the content is placed at y 25. With
        // a warning, the content sits higher at y 51.
        if (string.IsNullOrEmpty(warning))
        {
            item.warningObj.gameObject.SetActiveRecursively(false);
            item.Content.gameObject.transform.localPosition = new Vector3(item.Content.gameObject.transform.localPosition.x, 25, -2);
        }
        else
        {
            item.Warning.text = warning;
            item.Content.gameObject.transform.localPosition = new Vector3(item.Content.gameObject.transform.localPosition.x, 51, -2);
        }
        currentAnnouncement = item;
        return item;
    }

    public static void Create(string title, string content, string warning) {
		_PushQueue(title, content, warning);
    }
    
    public static void ReleaseObject() {
        if (currentAnnouncement != null) {
            GameObject.Destroy(currentAnnouncement.gameObject);
            currentAnnouncement = null;
		}
    }

    void OnDoneClick() {
		msThisShow = false;
        ReleaseObject();
		_CheckQueue();
    }
	
	public static void CheckQueueByRoll()
	{
		// Same steps as the done button, for callers outside the popup.
		msThisShow = false;
        ReleaseObject();
		_CheckQueue();
	}

    void OnClickDetail() {
        // Opens the localized link through the platform wrapper.
        string url = Localization.instance.Get("FeedBack_UrlHome");
        WGPlatform.Instance.OpenURL(url);
    }
}
