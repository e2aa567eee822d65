/*
 * Queues announcement popups and shows them one at a time. Create adds a request to a static
 * queue. _CheckQueue shows the next request only when no popup is up. Each _Show loads a popup
 * prefab under the UI camera, fills its single item and chooses which buttons appear. An OK or
 * Done click destroys the popup, clears the busy flag and checks the queue again. OK may then
 * start a payment or open the link. When nothing can be shown, control passes to
 * MenuAnnouncement.CheckQueueByRoll.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuAnnouncementRoll : MonoBehaviour
{
    /// <summary>
    /// One queued request; only the payment constructor sets mSaveValue, and _CheckQueue uses that
    /// to choose which _Show overload replays it.
    /// </summary>
    public class ShowPara
    {
        public string mtitle;
        public string mcontent;
        public string openUrl;
        public string mwarning;
        public string mSaveValue;
        public string mDiscountType;
        public string mDiscountUrl;
        public byte mPayChannel;

        public ShowPara(string title, string content, string openUrl, string warning)
        {
            this.mtitle = title;
            this.mcontent = content;
            this.mwarning = warning;
            this.openUrl = openUrl;
            this.mSaveValue = null;
        }

        public ShowPara(string title, string content, string saveValue, string discountType, string discountUrl, byte payChannel)
        {
            this.mtitle = title;
            this.mcontent = content;
            this.openUrl = this.mwarning = string.Empty;
            this.mSaveValue = saveValue;
            this.mDiscountType = discountType;
            this.mDiscountUrl = discountUrl;
            this.mPayChannel = payChannel;
        }
    }

    /// <summary>
    /// Shared by every instance, so requests from any caller are shown in the order they were
    /// enqueued.
    /// </summary>
    private static Queue<ShowPara> m_ShowParaQueue = new Queue<ShowPara>();
    /// <summary>
    /// Set by _Show and cleared by OK or Done; while true, _CheckQueue leaves the queue alone.
    /// </summary>
    private static bool msThisShow = false;
    /// <summary>
    /// Only the link-style Create sets this, so a payment Create keeps whatever value came before.
    /// </summary>
    private static bool m_isFirst = false;
    public GameObject ShowGridObj;
    public GameObject OKBtn;
    public GameObject CancelBtn;
    public GameObject DoneBtn;
    
    /// <summary>
    /// Per-popup values that _Show copies into the prefab's own component and that its click
    /// handlers read back.
    /// </summary>
    private string OpenUrl;

    private string SaveValue;

    private string DiscountType;

    private string DiscountUrl;

    private byte PayChannel;

    /// <summary>
    /// The one popup on screen; ReleaseObject destroys it and sets this back to null.
    /// </summary>
    private static MenuAnnouncementRoll currentAnnouncement;

    /// <summary>
    /// True from the end of _Show until ReleaseObject runs.
    /// </summary>
    public static bool IsShow
    {
        get { return currentAnnouncement != null; }
    }

    private static void _PushQueue(string title, string content, string openUrl, string warning)
    {
        m_ShowParaQueue.Enqueue(new ShowPara(title, content, openUrl, warning));
        _CheckQueue();
    }

    private static void _PushQueue(string title, string content, string saveValue, string discountType, string discountUrl, byte payChannel)
    {
        m_ShowParaQueue.Enqueue(new ShowPara(title, content, saveValue, discountType, discountUrl, payChannel));
        _CheckQueue();
    }

    /// <summary>
    /// Dequeues at most one request per call, so each click shows at most one new popup.
    /// </summary>
    private static void _CheckQueue()
    {
        if (!msThisShow && m_ShowParaQueue.Count > 0)
        {
            ShowPara para = m_ShowParaQueue.Dequeue();
            // A payment request whose saveValue is empty lands here with an empty openUrl, so it
            // shows only the Done button.
            if (string.IsNullOrEmpty(para.mSaveValue))
            {
                _Show(para.mtitle, para.mcontent, para.openUrl, para.mwarning);
            }
            else
            {
                _Show(para.mtitle, para.mcontent, para.mSaveValue, para.mDiscountType, para.mDiscountUrl, para.mPayChannel);
            }
        }
        else
        {
            // Reached both when a popup is already showing and when the queue is empty.
            MenuAnnouncement.CheckQueueByRoll();
        }
    }

    /// <summary>
    /// Loads the prefab at strPath and puts it under the UI camera, resetting its local transform
    /// so the prefab's own layout applies.
    /// </summary>
    public static GameObject CreateUIObj(string strPath)
    {
        GameObject g = Instantiate(Resources.Load(strPath)) as GameObject;

        GameObject parent = ssGame.UICamera.gameObject;
        if (parent != null)
        {
            g.transform.parent = parent.transform;

            g.transform.localPosition = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.transform.localScale = Vector3.one;

            UIAnchor uia = g.GetComponent<UIAnchor>();
            if (uia != null)
            {
                // Anchored widgets need the camera they sit under to position correctly.
                uia.uiCamera = parent.camera;
            }
        }

        return g;
    }

    /// <summary>
    /// Same as CreateUIObj but under a given parent; with a null parent the object stays at the
    /// root with its prefab transform.
    /// </summary>
    public static GameObject CreateContentObj(GameObject Obj, string strPath)
    {
        GameObject g = Instantiate(Resources.Load(strPath)) as GameObject;

        if (Obj != null)
        {
            g.transform.parent = Obj.transform;

            g.transform.localPosition = Vector3.zero;
            g.transform.localRotation = Quaternion.identity;
            g.transform.localScale = Vector3.one;
        }

        return g;
    }

    /// <summary>
    /// Link-style popup: with a non-empty openUrl it shows OK and Cancel, otherwise only Done.
    /// </summary>
    private static MenuAnnouncementRoll _Show(string title, string content, string openUrl, string warning)
    {
        msThisShow = true;
        //clear current content
        ReleaseObject();

        GameObject Obj;
        if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
        {
            Obj = CreateUIObj("UI/Normal/MenuAnnouncementRoll");
        }
        else
        {
            // Guild movement stays off while a drift-world popup is up; ReleaseObject turns it
            // back on.
            if (Guild.Instance != null)
                Guild.Instance.enableMove = false;
            Obj = CreateUIObj("UI/DriftWorld/dwMenuAnnouncementRoll");
        }

        // Per-popup values go on the prefab's own component, not on the static caller.
        MenuAnnouncementRoll roll = Obj.GetComponent<MenuAnnouncementRoll>();
        GameObject Item;
        if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
        {
            Item = CreateContentObj(roll.ShowGridObj, "UI/Normal/MenuAnnouncementRollItem");
        }
        else
        {
            Item = CreateContentObj(roll.ShowGridObj, "UI/DriftWorld/dwMenuAnnouncementRollItem");
        }
        // Each popup holds exactly one item.
        Item.name = "ItemObj1";

        MenuAnnouncementRollItem rollItem = Item.GetComponent<MenuAnnouncementRollItem>();

        rollItem.Title.text = title;
        rollItem.Content.text = content;

        roll.OpenUrl = openUrl;

        // Cleared so OnOkClick treats this popup as a link and not a payment.
        roll.SaveValue = null;

        // For example, openUrl "" gives Done only, while any non-empty link gives OK and Cancel.
        bool isOpenUrl = !string.IsNullOrEmpty(openUrl);

        roll.OKBtn.SetActiveRecursively(isOpenUrl);
        roll.CancelBtn.SetActiveRecursively(isOpenUrl);

        roll.DoneBtn.SetActiveRecursively(!isOpenUrl);

        currentAnnouncement = roll;

        return currentAnnouncement;
    }

    /// <summary>
    /// Payment popup: it always shows OK and Cancel, and clears OpenUrl so OK can only start the
    /// payment.
    /// </summary>
    private static MenuAnnouncementRoll _Show(string title, string content, string saveValue, string discountType, string discountUrl, byte payChannel)
    {
        msThisShow = true;
        //clear current content
        ReleaseObject();

        GameObject Obj;
        if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
        {
            Obj = CreateUIObj("UI/Normal/MenuAnnouncementRoll");
        }
        else
        {
            if (Guild.Instance != null)
                Guild.Instance.enableMove = false;
            Obj = CreateUIObj("UI/DriftWorld/dwMenuAnnouncementRoll");
        }

        MenuAnnouncementRoll roll = Obj.GetComponent<MenuAnnouncementRoll>();

        GameObject Item;

        if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
        {
            Item = CreateContentObj(roll.ShowGridObj, "UI/Normal/MenuAnnouncementRollItem");
        }
        else
        {
            Item = CreateContentObj(roll.ShowGridObj, "UI/DriftWorld/dwMenuAnnouncementRollItem");
        }
        Item.name = "ItemObj1";

        MenuAnnouncementRollItem rollItem = Item.GetComponent<MenuAnnouncementRollItem>();

        rollItem.Title.text = title;
        rollItem.Content.text = content;

        roll.OpenUrl = string.Empty;

        roll.SaveValue = saveValue;
        roll.DiscountType = discountType;
        roll.DiscountUrl = discountUrl;
        roll.PayChannel = payChannel;

        bool isOpenUrl = true;

        roll.OKBtn.SetActiveRecursively(isOpenUrl);
        roll.CancelBtn.SetActiveRecursively(isOpenUrl);

        roll.DoneBtn.SetActiveRecursively(!isOpenUrl);

        currentAnnouncement = roll;

        return currentAnnouncement;
    }

    /// <summary>
    /// The isFirst flag is stored statically and checked when the user closes the last queued
    /// popup.
    /// </summary>
    public static void Create(string title, string content, string openUrl, string warning, bool isFirst = false)
    {
        m_isFirst = isFirst;
        _PushQueue(title, content, openUrl, warning);
    }

    public static void Create(string title, string content, string saveValue, string discountType, string discountUrl, byte payChannel)
    {
        _PushQueue(title, content, saveValue, discountType, discountUrl, payChannel);
    }

    /// <summary>
    /// Safe to call when nothing is shown; it does nothing in that case.
    /// </summary>
    public static void ReleaseObject()
    {
        if (currentAnnouncement != null)
        {
            if (ssPlayerInfo.playWorld == PlayWorld.DriftWorld && Guild.Instance != null)
                Guild.Instance.enableMove = true;
            GameObject.Destroy(currentAnnouncement.gameObject);
            currentAnnouncement = null;
        }
    }

    //roll方式－只需要击右下角的按钮
    void OnOkClick()
    {
        //这里加任务
        if (m_ShowParaQueue.Count == 0 && m_isFirst)
        {
            // Runs only when the queue is empty and the last link-style Create passed isFirst;
            // HasChangeWorld decides which task is finished.
            if (ssPlayerInfo.HasChangeWorld)
            {
                ssPlayerInfo.Instance.FinishCurrentADTask();
            }
            else
            {
                ssPlayerInfo.Instance.FinishCurrentTask();
            }
        }

        // Clearing the flag before _CheckQueue lets the next queued request appear at once.
        msThisShow = false;

        ReleaseObject();

        _CheckQueue();

        // These are this instance's fields, so a popup just opened by _CheckQueue does not change
        // them; a save value takes priority over a link.
        if (!string.IsNullOrEmpty(SaveValue))
        {
            WGPlatform.Instance.LaunchAndroidMPPay(PayChannel, SaveValue, DiscountType, DiscountUrl);
        }
        else if (!string.IsNullOrEmpty(OpenUrl) && OpenUrl.Length > 10)
        {
            // Links of 10 characters or fewer are ignored.
            WGPlatform.Instance.OpenURL(OpenUrl);
        }
    }

    /// <summary>
    /// Same close sequence as OnOkClick, but it opens no link and starts no payment.
    /// </summary>
    void OnDoneClick()
    {
        //这里加任务
        if (m_ShowParaQueue.Count == 0 && m_isFirst)
        {
            if (ssPlayerInfo.HasChangeWorld)
            {
                ssPlayerInfo.Instance.FinishCurrentADTask();
            }
            else
            {
                ssPlayerInfo.Instance.FinishCurrentTask();
            }
        }

        msThisShow = false;

        ReleaseObject();

        _CheckQueue();
    }
    void OnClickDetail()
    {
        string url = Localization.instance.Get("FeedBack_UrlHome");

        // Opens this popup's stored link.
        WGPlatform.Instance.OpenURL(OpenUrl);
    }

}
