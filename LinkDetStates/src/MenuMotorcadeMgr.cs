/*
 * Top-level guild menu that switches among four panels: log, applications, members and settings.
 * Each tab handler activates its panel, deactivates the other three, paints its tab sprite green
 * and the rest blue, and calls ShowUIFXBtn with its tab index from 0 to 3. RebuildWidget resets
 * the tab sprites and the effect to the log tab, hides the other panels and the member detail, and
 * refreshes the member counts and the application red point. UIFXMenu is fetched in RebuildWidget,
 * so it must run before any tab handler.
 */
using UnityEngine;

public class MenuMotorcadeMgr : MenuComponent<MenuMotorcadeMgr>
{
    public GameObject m_MenuLog;
    public MenuMotorcadeOffer m_MenuOffer;
    public MenuMotorcadeMember m_MenuMember;
	public MenuMotorcadeSetting m_MenuSetting;
    public GameObject m_MenuMemberInfo;
    public GameObject m_RedPoint;
    public GameObject m_ButtonSetting;
    
    public UILabel m_GuildMemberNum1;
    public UILabel m_GuildMemberNum2;
    public UILabel m_GuildMemberNum3;

    public UISprite m_TabBG1;
    public UISprite m_TabBG2;
    public UISprite m_TabBG3;
    public UISprite m_TabBG4;
	
	/// <summary>
	/// True while the member tab is shown, which makes OnMember skip its work. Every other tab
	/// handler and RebuildWidget reset it, so returning to the member tab rebuilds the list.
	/// </summary>
	private bool isUpdateMember = false;

	//设置container的特效动画
	private UIFXMenu m_UIFX;
    public override void RebuildWidget()
    {
		isUpdateMember = false;
        m_TabBG1.spriteName = "GarageTeam_BtnGreen";
        m_TabBG2.spriteName = "GarageTeam_BtnBlue";
        m_TabBG3.spriteName = "GarageTeam_BtnBlue";
        m_TabBG4.spriteName = "GarageTeam_BtnBlue";

        m_MenuMemberInfo.SetActiveRecursively(false);

        m_MenuOffer.gameObject.SetActiveRecursively(false);
        m_MenuMember.gameObject.SetActiveRecursively(false);
        m_MenuSetting.gameObject.SetActiveRecursively(false);
		
		m_UIFX = GetComponent<UIFXMenu>();
		m_UIFX.ShowUIFXBtn(0);
		
        RefreshMemberNum();
        RefreshRedPoint();
        if (ssMotorcadeData.m_SelfMemberInfo != null)
        {
            // A player whose own bTitle is 1 loses the settings button; the same title check hides
            // the red point and the agree/reject buttons in MenuMotorcadeOffer.
            if (ssMotorcadeData.m_SelfMemberInfo.bTitle == 1)
            {//隐去设置按钮
                m_ButtonSetting.SetActiveRecursively(false);
            }
        }
    }
    public void RefreshMemberNum()
    {
        // Each label shows the same "count/max" text, for example 12 members of 30 gives "12/30".
        m_GuildMemberNum1.text = string.Format("{0}/{1}", 
                                                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberNum, 
                                                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberMax);
        m_GuildMemberNum2.text = string.Format("{0}/{1}", 
                                                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberNum,
                                                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberMax);
        m_GuildMemberNum3.text = string.Format("{0}/{1}",
                                                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberNum,
                                                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bMemberMax);

    }
    public void RefreshRedPoint()
    {
		// This only hides the red point, and only when there are no applications or the player's
		// own bTitle is 1; nothing here turns it back on.
		if(ssMotorcadeData.m_GuildApplyArray.Count <= 0 || ssMotorcadeData.m_SelfMemberInfo.bTitle == 1)
        {
            m_RedPoint.SetActiveRecursively(false);
        }
    }
    void OnLog()
    {
        // Re-clicking the open log tab is ignored.
        if (m_MenuLog.gameObject.active == false)
        {
			isUpdateMember = false;
            m_MenuLog.SetActiveRecursively(true);
            m_MenuOffer.gameObject.SetActiveRecursively(false);
            m_MenuMember.gameObject.SetActiveRecursively(false);
            m_MenuSetting.gameObject.SetActiveRecursively(false);
            m_TabBG1.spriteName = "GarageTeam_BtnGreen";
            m_TabBG2.spriteName = "GarageTeam_BtnBlue";
            m_TabBG3.spriteName = "GarageTeam_BtnBlue";
            m_TabBG4.spriteName = "GarageTeam_BtnBlue";
			
			m_UIFX.ShowUIFXBtn(0);
        }
    }
    void OnOffer()
    {
        if (m_MenuOffer.gameObject.active == false)
        {
			isUpdateMember = false;
            m_MenuLog.SetActiveRecursively(false);
            m_MenuOffer.gameObject.SetActiveRecursively(true);
            m_MenuMember.gameObject.SetActiveRecursively(false);
            m_MenuSetting.gameObject.SetActiveRecursively(false);
            m_TabBG1.spriteName = "GarageTeam_BtnBlue";
            m_TabBG2.spriteName = "GarageTeam_BtnGreen";
            m_TabBG3.spriteName = "GarageTeam_BtnBlue";
            m_TabBG4.spriteName = "GarageTeam_BtnBlue";
			
			m_UIFX.ShowUIFXBtn(1);
        }
    }
    void OnMember()
    {
		// Unlike the other tabs, this is gated by isUpdateMember rather than the panel's active
		// state. The member panel is activated before Refresh because MenuMotorcadeMember.Refresh
		// does nothing while it is inactive.
		if(!isUpdateMember)
		{
	        m_MenuLog.SetActiveRecursively(false);
	        m_MenuOffer.gameObject.SetActiveRecursively(false);
	        m_MenuMember.gameObject.SetActiveRecursively(true);
	        m_MenuSetting.gameObject.SetActiveRecursively(false);
			
			isUpdateMember = true;
	        m_MenuMember.Refresh();
	        m_TabBG1.spriteName = "GarageTeam_BtnBlue";
	        m_TabBG2.spriteName = "GarageTeam_BtnBlue";
	        m_TabBG3.spriteName = "GarageTeam_BtnGreen";
	        m_TabBG4.spriteName = "GarageTeam_BtnBlue";
			
			m_UIFX.ShowUIFXBtn(2);
		}
    }
    void OnSetting()
    {
        if (m_MenuSetting.gameObject.active == false)
        {
			isUpdateMember = false;
            m_MenuLog.SetActiveRecursively(false);
            m_MenuOffer.gameObject.SetActiveRecursively(false);
            m_MenuMember.gameObject.SetActiveRecursively(false);
            m_MenuSetting.gameObject.SetActiveRecursively(true);
            m_TabBG1.spriteName = "GarageTeam_BtnBlue";
            m_TabBG2.spriteName = "GarageTeam_BtnBlue";
            m_TabBG3.spriteName = "GarageTeam_BtnBlue";
            m_TabBG4.spriteName = "GarageTeam_BtnGreen";
			m_UIFX.ShowUIFXBtn(3);
        }
    }
    void OnCloseMemberInfo()
    {
        m_MenuMemberInfo.SetActiveRecursively(false);
    }
    void OnButton1()
    {

    }
    void OnButton2()
    {
        
    }
    void OnButton3()
    {
        
    }

    void OnClose()
    {
		// Closing returns the garage view to the MOTORCADE_HOME state instead of just hiding this
		// menu.
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
    }
    void OnQuit()
    {
        // ConfirmQuit runs only if the player answers yes.
        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ConfirmQuit, null,
                     string.Format(Localization.instance.Get("ConfirmQuitGuild")));
    }
    void ConfirmQuit()
    {
        ssMotorcadeData.ReqQuitGuild();
    }
}
