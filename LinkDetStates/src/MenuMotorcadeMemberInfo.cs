/*
 * Detail panel for one guild member. Refresh stores the member in m_Info, fills in the name,
 * portrait, last login, vitality and raid count, and then shows action buttons based on the
 * member's duty and the viewer's own duty from ssMotorcadeData.m_SelfMemberInfo. Each button
 * handler sends ssMotorcadeData.ReqMemberAppoint for m_Info.dwUID with a different duty and hides
 * the panel. Button1 first asks for a yes/no confirmation. Refresh must run before any handler,
 * because all of them read m_Info.
 */
using UnityEngine;

public class MenuMotorcadeMemberInfo : MonoBehaviour 
{
    public UILabel m_MemberName;
    public UILabel m_Lastlogin;
    public UILabel m_Active;
    public UILabel m_RaidCount;
    public UITexture m_Head;
    public GameObject m_Button1;
    public GameObject m_Button2;
    public GameObject m_Button2_1;
    public GameObject m_Button3;

    /// <summary>
    /// Set by Refresh and read by every button handler.
    /// </summary>
    public Protocol.GuildMember m_Info;

    public void Refresh(Protocol.GuildMember info)
    {
        m_Info = info;
        Protocol.GuildMember myInfo = ssMotorcadeData.m_SelfMemberInfo;

        //设置头像
        if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(info.dwUID))
        {
            Protocol.UserNamePortrait user = ssMotorcadeData.m_UserNamePortrait[info.dwUID];
            m_MemberName.text = StringUtility.UTF8BytesToString(ref user.szName);
            ssNetTextureMgr.Instance.GetPortraitByUrl(StringUtility.UTF8BytesToString(ref user.szPortrait),info.dwUID, ref m_Head);
        }

        m_Lastlogin.text = ssUtil.GetExpireString((uint)(ssUtil.GetCurrentServerTime()-info.dwLastLogin)) + Localization.instance.Get("Before");
        m_Active.text = info.dwVitality.ToString();
        m_RaidCount.text = info.bRaidNum.ToString();

        // A master target gets no buttons, whoever is viewing.
        if (m_Info.bTitle == (int)Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_MASTER)
        {
            m_Button1.SetActiveRecursively(false);
            m_Button2.SetActiveRecursively(false);
            m_Button2_1.SetActiveRecursively(false);
            m_Button3.SetActiveRecursively(false);
        }
        else if (m_Info.bTitle == (int)Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_VP)
        {
            // When a master views a VP, it can make them master (Button1), demote them to normal
            // (Button2_1) or send them out (Button3); Button2, the VP appointment, is hidden.
            if (myInfo.bTitle == (int)Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_MASTER)
            {
                m_Button1.SetActiveRecursively(true);
                m_Button2.SetActiveRecursively(false);
                m_Button2_1.SetActiveRecursively(true);
                m_Button3.SetActiveRecursively(true);
            }
            else
            {
                m_Button1.SetActiveRecursively(false);
                m_Button2.SetActiveRecursively(false);
                m_Button2_1.SetActiveRecursively(false);
                m_Button3.SetActiveRecursively(false);
            }
        }
        else if (m_Info.bTitle == (int)Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_NORMAL)
        {
            // When a master views a normal member, Button1, Button2 and Button3 are shown, and the
            // demote button is hidden.
            if (myInfo.bTitle == (int)(Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_MASTER))
            {
                m_Button1.SetActiveRecursively(true);
                m_Button2.SetActiveRecursively(true);
                m_Button2_1.SetActiveRecursively(false);
                m_Button3.SetActiveRecursively(true);
            }
            else if (myInfo.bTitle == (int)Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_VP)
            {
                m_Button1.SetActiveRecursively(false);
                m_Button2.SetActiveRecursively(false);
                m_Button2_1.SetActiveRecursively(false);
                m_Button3.SetActiveRecursively(true);
            }
            else
            {
                m_Button1.SetActiveRecursively(false);
                m_Button2.SetActiveRecursively(false);
                m_Button2_1.SetActiveRecursively(false);
                m_Button3.SetActiveRecursively(false);
            }
        }
    }

    void OnButton1()
    {
        // SureSetCaptain runs only on "yes"; "no" has no callback.
        MenuPopUp.Create(MenuPopUp.eStyle.YesNo, SureSetCaptain, null,
                     string.Format(Localization.instance.Get("ConfirmSetCaptain")));
    }
    void SureSetCaptain()
    {
        ssMotorcadeData.ReqMemberAppoint(m_Info.dwUID, Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_MASTER);
        gameObject.SetActiveRecursively(false);
    }
    void OnButton2()
    {
        ssMotorcadeData.ReqMemberAppoint(m_Info.dwUID, Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_VP);
        gameObject.SetActiveRecursively(false);
    }
    void OnButton2_1()
    {
        ssMotorcadeData.ReqMemberAppoint(m_Info.dwUID, Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_NORMAL);
        gameObject.SetActiveRecursively(false);
    }
    void OnButton3()
    {
        gameObject.SetActiveRecursively(false);
        ssMotorcadeData.ReqMemberAppoint(m_Info.dwUID, Protocol.GUILD_DUTY_TYPE.GUILD_DUTY_TYPE_QUIT);
    }
    void OnClose()
    {
        gameObject.SetActiveRecursively(false);
    }
}
