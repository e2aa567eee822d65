/*
 * Runs the guild creation panel and the share flow that follows it. OnChangeIcon opens
 * MenuMotorcadeIcon with ShowIcon as its callback, which stores the chosen icon id. OnCreateNow
 * checks the name length, the trophies and an empty name before it calls ReqCreateGuild.
 * ShowCreateDone fills the tips and share panels from the stored guild info and resets the share
 * state. A share button records which share to send, swaps to the share panel and calls
 * ShootScreen after 0.1s. ShootScreen captures the screen to a file once, then ScreenCaptureDone
 * restores the tips panel and hands the file to the timeline or friend share.
 */
using UnityEngine;
using Protocol;
using System;

public class MenuMotorcadeCreate : MenuComponent<MenuMotorcadeCreate>
{
    public const int GUILD_ICON_ID_MAX = 2;

    public UISprite m_GuildIcon;        //公会图标
    public UILabel m_Cost;              //创建公会花费
    public UILabel m_GuildNameInput;    //公会名称
    public GameObject m_MenuTips;       //创建完成后的提示
    public GameObject m_MenuShare;
    public GameObject m_ShareQQ;
    public GameObject m_ShareWX;
    /// <summary>
    /// Chosen icon id, 1 by default. It becomes the icon sprite name as a decimal string and is
    /// cast to byte for the create request.
    /// </summary>
    private uint m_CurrentGuildID = 1;

    /// <summary>
    /// Path of the latest screen capture, passed to both share calls. Being static, it is shared
    /// across instances.
    /// </summary>
    public static string mSavedFilePath = null;
    /// <summary>
    /// Set once a capture has started, so later share presses reuse the saved file instead of
    /// capturing again. Reset by ShowCreateDone.
    /// </summary>
    private bool mCaptureScreen = false;
    /// <summary>
    /// Blocks a second timeline share until ShowCreateDone resets it; the friend share does not
    /// check it.
    /// </summary>
    private bool ShareDone = false;
    /// <summary>
    /// Tells ScreenCaptureDone whether to share to the timeline (true) or to a friend (false).
    /// </summary>
    private bool IsShareTimeLine = true;

    public override void RebuildWidget()
    {
        // Both follow-up overlays start hidden. The cost label is set only when the guild config
        // has been loaded.
        m_MenuTips.SetActiveRecursively(false);
        m_MenuShare.SetActiveRecursively(false);

        if (ssMotorcadeData.m_GuildCfg != null)
        {
            m_Cost.text = ssMotorcadeData.m_GuildCfg.dwCreateTrophy.ToString();
        }
    }

    void Awake()
    {
    }

    void OnChangeIcon()
    {
		MenuMotorcadeIcon item = MenuMotorcadeIcon.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Motorcade/MenuMotorcadeIcon", true);
        if (item != null)
        {
            item.OnShowIconPanel(new MenuMotorcadeIcon.OnNotifyRefleshIcon(ShowIcon));
        }
    }

    void ShowIcon(uint IndexIcon, bool IsNeedUpdate)
    {
        // The picker calls back with false when it closes without a choice, so the current icon
        // stays.
        if (IsNeedUpdate)
        {
            m_CurrentGuildID = IndexIcon;
            m_GuildIcon.spriteName = m_CurrentGuildID.ToString();
        }
    }

    void OnCreateNow()
    {
        string guildName = m_GuildNameInput.text;
        // The limit is on UTF-8 bytes, not characters. For example, 24 ASCII letters (24 bytes)
        // pass, 8 CJK characters at 3 bytes each (24) pass, and 9 (27) are rejected.
        byte[] byteStr = System.Text.Encoding.UTF8.GetBytes(guildName);
        if (byteStr.Length > 24)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("GuildNameMaxLen"));
            return;
        }

        // When trophies fall short, the OK button of the popup runs ssPlayerInfo.ChargeTrophy.
        if (ssPlayerInfo.Trophy < ssMotorcadeData.m_GuildCfg.dwCreateTrophy)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"));
            return;
        }
        else if (m_GuildNameInput.text.Length == 0 || m_GuildNameInput.text == Localization.instance.Get("NormalGuildName"))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("GuildNameNotNull"));
            return;
        }
       
        // The icon id is truncated to byte and the trophy cost to ushort for the request.
        ssMotorcadeData.ReqCreateGuild((byte)m_CurrentGuildID, (ushort)ssMotorcadeData.m_GuildCfg.dwCreateTrophy, m_GuildNameInput.text);
    }

    public void ShowCreateDone()
    {
		// Reads ssMotorcadeData.m_MyGuildInfo, so it must run only after the created guild's info
		// has been stored. The labels are found by child path in both the tips and share panels.
		m_MenuTips.SetActiveRecursively(true);

        UILabel GuildName = m_MenuTips.transform.Find("FG/MenuMotorcadeCreate_FG_Title1").GetComponent<UILabel>();
        UILabel GuildName2 = m_MenuShare.transform.Find("FG/MenuMotorcadeCreate_FG_Title2").GetComponent<UILabel>();
        UILabel LeaderName = m_MenuShare.transform.Find("FG/MenuMotorcadeCreate_FG_Name").GetComponent<UILabel>();
        UITexture Avatar = m_MenuShare.transform.Find("FG/Head").GetComponent<UITexture>();
        UISprite GuildIcon = m_MenuTips.transform.Find("FG/GuildIcon").GetComponent<UISprite>();
        UISprite GuildIcon2 = m_MenuShare.transform.Find("FG/GuildIcon").GetComponent<UISprite>();

        // When the share feature is closed by the client tag, the two share buttons on the tips
        // panel are hidden.
        if (ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_SHARE))
        {
            GameObject ButtonQQ = m_MenuTips.transform.Find("FG/Button1").gameObject;
            GameObject ButtonWX = m_MenuTips.transform.Find("FG/Button2").gameObject;
            ButtonQQ.SetActiveRecursively(false);
            ButtonWX.SetActiveRecursively(false);
        }               

		GuildIcon.spriteName = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID.ToString();
		GuildIcon2.spriteName = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.bGuildIconID.ToString();
        GuildName.text = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.stBriefInfo.szGuildName);
        GuildName2.text = GuildName.text;
        LeaderName.text = ssPlayerInfo.NickName;

        ssNetTextureMgr.Instance.GetPortraitByID(ssPlayerInfo.ID, ref Avatar, false);

        // Allows one new capture and one timeline share for this newly created guild.
        mCaptureScreen = false;
        ShareDone = false;

        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.MotorCade_Created, ssUtil.ZeroVect, false);
        }
    }

    void OnShareTimeline()
    {
        // Sharing runs only when the last selected platform is WX or FACEBOOK and the share tag is
        // not closed.
        bool status = (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
                   || (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK);


        status = status && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_SHARE);

        if (status)
        {
            if (ShareDone)
            {
                return;
            }

            IsShareTimeLine = true;
            ShareDone = true;
            m_MenuTips.SetActiveRecursively(false);
            m_MenuShare.SetActiveRecursively(true);
            // The share panel must be visible when the capture is taken, so ShootScreen is called
            // by name after a 0.1s delay.
            CoroutineManager.Invoke(this, "ShootScreen", 0.1f);
        }
    }

    void OnShareFriend()
    {
        bool status = (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
                   || (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX);

        status = status && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_SHARE);
        if (status)
        {
            IsShareTimeLine = false;
            m_MenuTips.SetActiveRecursively(false);
            m_MenuShare.SetActiveRecursively(true);

            // 需要延时截屏，因为在手机端，由于分辨率提高，可能出现分辨率硬件无法在下一帧就绪
            CoroutineManager.Invoke(this, "ShootScreen", 0.1f);
        }
    }

    void ShareTimeline()
    {
        // Share id 12 picks the title and content text from the player profile; ShareFriend uses
        // the same id.
        uint dwShareID = 12;
        string ShareTitle = ssPlayerProfile.Instance.GetShareDataTitle(dwShareID);
        string ShareContent = string.Format(ssPlayerProfile.Instance.GetShareDataContent(dwShareID));
        Share.ShareToTimeline(ENMOPENPLATTIPSTYPE.ENMOPENPLATTIPSTYPE_MOTORCADE_TITLE, ShareTitle, ShareContent, mSavedFilePath);
    }

    void ShareFriend()
    {
        uint dwShareID = 12;
        string ShareTitle = ssPlayerProfile.Instance.GetShareDataTitle(dwShareID);
        string ShareContent = string.Format(ssPlayerProfile.Instance.GetShareDataContent(dwShareID));
        Share.ShareToFriend(ENMOPENPLATTIPSTYPE.ENMOPENPLATTIPSTYPE_MOTORCADE_TITLE, ShareTitle, ShareContent, mSavedFilePath);
    }

    void ShootScreen()
    {
        if (!mCaptureScreen)
        {
            mSavedFilePath = Utility.streamingAssetsPath + "/tmp.bin";
            // Removes every earlier .bin capture in streamingAssetsPath, then names the new file
            // by DateTime tick count so that each capture gets its own path.
            ssUtil.DeleteFiles(Utility.streamingAssetsPath, "*.bin");

            mSavedFilePath = Utility.streamingAssetsPath + "/" + DateTime.Now.Ticks.ToString() + ".bin";
            // The capture calls back to ScreenCaptureDone when it finishes.
            ScreenCapture.Instance.StartScreenShoot(ScreenCaptureDone, mSavedFilePath);

            mCaptureScreen = true;
        }
        else
        {
            // A capture already exists, so the share goes straight out with the stored
            // mSavedFilePath.
            ScreenCaptureDone();
        }
    }

    void ScreenCaptureDone()
    {
        m_MenuTips.SetActiveRecursively(true);
        m_MenuShare.SetActiveRecursively(false);

        // On Facebook the WX button is hidden; on any other platform the QQ button is hidden.
        if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
        {
            m_ShareWX.SetActiveRecursively(false);
        }
        else
        {
            m_ShareQQ.SetActiveRecursively(false);
        }

        if (IsShareTimeLine)
        {
            ShareTimeline();
        }
        else
        {
            ShareFriend();
        }
    }

    /// <summary>
    /// Each of these navigation handlers switches the garage UI state to another guild screen.
    /// </summary>
    void OnGuildHome()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
    }

    void OnJoinGuild()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_JOIN);
    }

    void OnFind()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_FIND);
    }
}
