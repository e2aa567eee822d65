/*
 * Drives the guild home screen. OnEnable asks the server again for the player's guild info when
 * the cooldown allows and binds three buttons as guide points. RebuildWidget hides the overlays,
 * copies name, icon, ID, member count, vitality and notice from ssMotorcadeData.m_MyGuildInfo,
 * then updates the apply red point and the unread chat count. OnChat opens the separate ChatPanel.
 * The other handlers switch the garage UI state or toggle the info overlay.
 */
using UnityEngine;
using Protocol;

public class MenuMotorcadeHome : MenuComponent<MenuMotorcadeHome>
{
    public GameObject m_MenuMotorcadeInfo;      //公会信息界面


    /// <summary>
    /// Static time of the last guild info request, shared by all instances and kept when the screen
    /// is disabled.
    /// </summary>
    static public float m_ReGetMyGuildInfoTimer = 0;
    public UILabel m_GuildName;                 //公会名称
    public UILabel m_GuildInfoName;             //公会信息界面内的公会名称
    public UISprite m_GuildIcon;                //公会图标
    public UISprite m_GuildInfoIcon;            //公会信息界面内的公会图标
    public UILabel m_GuildID;                   //公会ID
    public UILabel m_GuildMemberNum;            //公会成员数
    public UILabel m_GuildVitality;             //公会活力
    public UILabel m_GuildNotice;               //公会公告
    public GameObject m_ChatFlagOn;             //聊天标识开
    public GameObject m_ChatFlagOff;            //聊天标识关
    public GameObject m_NoticeRoot;             //公告部
    public GameObject m_RedPoint;               //申请列表中有数据时的红点提示
    public GameObject m_ChatNumRoot;            //有消息时的提示数量根结点
    public UILabel m_ChatNum;                   //提示消息数量
    public MenuMotorcadeChat m_MenuChat;        //聊天

	//指引点
	public UnityEngine.Transform m_Button1;
	public UnityEngine.Transform m_Button2;
	public UnityEngine.Transform m_Button3;

    //显示后刷新下信息
    void OnEnable()
    {
        // A request is sent only when more than the cooldown has passed and the cooldown is
        // non-zero, so 0 turns the refresh off. Example: with a cooldown of 30 and a last request
        // at 10, enabling at 41 sends one and enabling at 35 does not.
        if ((Time.realtimeSinceStartup - m_ReGetMyGuildInfoTimer) > ssMotorcadeData.m_GuildCfg.dwGetGuildInfoCoolDonwTime
            && ssMotorcadeData.m_GuildCfg.dwGetGuildInfoCoolDonwTime != 0)
        {
            m_ReGetMyGuildInfoTimer = Time.realtimeSinceStartup;
            ssMotorcadeData.ReqGetMyGuildInfo();
        }

		// Sets the guide scene and registers the three buttons as Point1 to Point3.
		Guild.Instance.SetCurrentScene(Guild.SceneType.CarTeam);
		Guild.Instance.BindPoint("Point1", m_Button1);
		Guild.Instance.BindPoint("Point2", m_Button2);
		Guild.Instance.BindPoint("Point3", m_Button3);
    }

    public override void RebuildWidget()
    {
        m_ChatNumRoot.SetActiveRecursively(false);
        m_MenuChat.gameObject.SetActiveRecursively(false);
        m_MenuMotorcadeInfo.SetActiveRecursively(false);

		// Without guild info, the labels keep their earlier text.
		if (ssMotorcadeData.m_MyGuildInfo != null && ssMotorcadeData.m_MyGuildInfo.stBriefInfo != null)
		{
            m_GuildName.text = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.stBriefInfo.szGuildName);
            m_GuildInfoName.text = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.stBriefInfo.szGuildName);
			m_GuildIcon.spriteName = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID.ToString();
			m_GuildInfoIcon.spriteName = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID.ToString();
            m_GuildID.text = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwGuildID.ToString();
            m_GuildMemberNum.text = string.Format("{0}/{1}", ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberNum, ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberMax);
            m_GuildVitality.text = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwVitality.ToString();
            m_GuildNotice.text = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.szNotice);
        }
        // An empty notice hides its section; this method does not show it again when the notice
        // has text.
        if ( m_GuildNotice.text.Length == 0 )
        {
            m_NoticeRoot.SetActiveRecursively(false);  
        }

        RefreshRedPoint();
		RefreshChatNum();
    }   

	public void RefreshChatNum()
	{
        // The unread count shows only when the embedded chat is hidden, at least one message is
        // unread, and the garage is on the home state.
        if (!m_MenuChat.gameObject.active && ssMotorcadeData.m_MsgNumTips > 0 && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_HOME)
        {
            m_ChatNumRoot.SetActiveRecursively(true);
            m_ChatNum.text = ssMotorcadeData.m_MsgNumTips.ToString();
        }
        else
        {
            m_ChatNumRoot.SetActiveRecursively(false);
        }
	}

    public void RefreshRedPoint()
    {
        // Hides the red point when there are no applications or when bTitle is 1; otherwise its
        // current state is left as it is.
        if (ssMotorcadeData.m_GuildApplyArray.Count <= 0 || ssMotorcadeData.m_SelfMemberInfo.bTitle == 1)
        {
            m_RedPoint.SetActiveRecursively(false);
        }
    }

    void OnMgr()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_MGR);
    }

    //公会争霸
    void OnRaid()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_RAID);
    }

    
    void OnLeaderboard()
    {
        // The rank type must be set before the state switch so that the rank menu opens on the
        // member ranking.
        MenuComponent<MenuMotorcadeRank>.Instance.m_RankType = MenuMotorcadeRank.RankType.GuildMember;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_RANK);
    }

    void OnChat()
    {
        // Chat does not open while the info overlay is showing.
        if ( m_MenuMotorcadeInfo.active )
        {
            return;
        }

		RefreshChatNum();

		ChatPanel panel = MenuComponent<ChatPanel>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Chat/ChatPanel", true);
		// Records home as the panel's origin state.
		panel.SetOpenFrom(ViewGarage.UIState.MOTORCADE_HOME);
		panel.Visable(true);
    }

    void OnChatClose()
    {
        m_MenuChat.gameObject.SetActiveRecursively(false);
    }

    void OnInfo()
    {
        m_MenuMotorcadeInfo.SetActiveRecursively(true);
    }

    void OnCloseInfo()
    {
        m_MenuMotorcadeInfo.SetActiveRecursively(false);
    }
}
