using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// Racing-world mailbox with two pages: the player's mails (everything except the drift world's
/// ENMMAIL9 mails, which dwMenuMail shows) and the notices, each notice read once it is expanded
/// or opened.
/// </summary>
public class MenuMail : MenuComponent<MenuMail>
{
    /// <summary>
    /// Selects which page RebuildWidget shows. Type is static, so the last page chosen is kept
    /// across rebuilds and new instances.
    /// </summary>
    public enum MailType
    {
        Mail,
        Notice,
    }

    /// <summary>Page shown on the next rebuild.</summary>
    public static MailType Type = MailType.Mail;

    /// <summary>Notices shown on the notice page.</summary>
    public static List<ssADManager.AdInfo> Notices = new List<ssADManager.AdInfo>();

    /// <summary>True while some notice has not been read.</summary>
    public static bool HasNotice
    {
        get
        {
            for (int i = 0; i < Notices.Count; ++i)
            {
                if (!Notices[i].hasRead)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public UIGrid m_MailGrid;
    public UIGrid m_NoticeGrid;
    public GameObject m_MailPage;
    public GameObject m_NoticePage;
    public GameObject m_MailTab;
    public GameObject m_NoticeTab;
    public GameObject m_EmptyTip;
    public UILabel m_NoticeUnread;

    private List<GameObject> m_ItemList = new List<GameObject>();

    public override void RebuildWidget()
    {
        // Removes the rows of the previous build. The bool test skips rows already destroyed
        // elsewhere. Detaching first keeps Reposition from laying out rows still waiting for their
        // end-of-frame destroy.
        for (int i = 0; i < m_ItemList.Count; ++i)
        {
            if (m_ItemList[i])
            {
                m_ItemList[i].transform.parent = null;
                Destroy(m_ItemList[i]);
            }
        }
        m_ItemList.Clear();

        NGUITools.SetActive(m_MailPage, Type == MailType.Mail);
        NGUITools.SetActive(m_NoticePage, Type == MailType.Notice);
        NGUITools.SetActive(m_MailTab, Type == MailType.Mail);
        NGUITools.SetActive(m_NoticeTab, Type == MailType.Notice);

        if (Type == MailType.Mail)
        {
            BuildMails();
        }
        else
        {
            BuildNotices();
        }
        // Set after the build because m_ItemList now holds only the current page's rows.
        NGUITools.SetActive(m_EmptyTip, m_ItemList.Count == 0);
        UpdateUnreads();
        MenuLoading.ReleaseObject();
    }

    void BuildMails()
    {
        List<MailInfo> mails = new List<MailInfo>();
        // m_MailList is keyed, so the kept mails are copied into a list before sorting with
        // SortMailInfo.
        foreach (MailInfo mail in ssMailData.m_MailList.Values)
        {
            if (mail.stContent.bType != (byte)MAIL_TYPE.ENMMAIL9)
            {
                mails.Add(mail);
            }
        }
        mails.Sort(ssMailData.SortMailInfo);

        Object prefab = Resources.Load("UI/Normal/ItemMail");
        for (int i = 0; i < mails.Count; ++i)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = m_MailGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<ItemMail>().Init(mails[i]);
            // Mail rows send their button messages to this menu, which is how OnSelect gets
            // clicks. Notice rows are not rerouted.
            RouteButtons(go);
            m_ItemList.Add(go);
        }
        m_MailGrid.Reposition();
    }

    void BuildNotices()
    {
        Object prefab = Resources.Load("UI/Normal/ItemNotice");
        for (int i = 0; i < Notices.Count; ++i)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            go.transform.parent = m_NoticeGrid.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<ItemNotice>().Init(Notices[i]);
            m_ItemList.Add(go);
        }
        m_NoticeGrid.Reposition();
    }

    void RouteButtons(GameObject go)
    {
        UIButtonMessage[] buttons = go.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < buttons.Length; ++i)
        {
            buttons[i].target = gameObject;
        }
    }

    /// <summary>Redraws the unread-notice count and the top bar's dots.</summary>
    public void UpdateUnreads()
    {
        // Recounts like HasNotice. The label is hidden at zero instead of showing "0".
        int unread = 0;
        for (int i = 0; i < Notices.Count; ++i)
        {
            if (!Notices[i].hasRead)
            {
                ++unread;
            }
        }
        if (m_NoticeUnread != null)
        {
            m_NoticeUnread.text = unread.ToString();
            NGUITools.SetActive(m_NoticeUnread.gameObject, unread > 0);
        }
        // The dots are refreshed only on the menus that currently exist.
        if (MenuComponent<MenuTopNav>.HasInstance)
        {
            MenuComponent<MenuTopNav>.Instance.RefreshRedPoint();
        }
        if (MenuComponent<MenuLobby>.HasInstance)
        {
            MenuComponent<MenuLobby>.Instance.RefreshSocialButtonRedPoint();
        }
    }

    /// <summary>
    /// Both page handlers store the page in the static Type before rebuilding, so reopening shows
    /// the same page.
    /// </summary>
    void OnMailPage()
    {
        Type = MailType.Mail;
        RebuildWidget();
    }

    void OnNoticePage()
    {
        Type = MailType.Notice;
        RebuildWidget();
    }

    /// <summary>Claims one mail: its attachment is credited and the mail deleted by the server.</summary>
    void OnSelect(GameObject sender)
    {
        // sender is a button inside the row, so the ItemMail is found by walking up the parents. A
        // row without mail info sends nothing.
        ItemMail mail = NGUITools.FindInParents<ItemMail>(sender);
        if (mail == null || mail.m_MailInfo == null)
        {
            return;
        }
        // Nothing is removed locally here, so the row stays until the next rebuild.
        ssMailData.RequestDelMail(mail.mailVersion.dwMajor, mail.mailVersion.dwMinor, mail.mailType);
    }
}
