/*
 * Renders one chat record as a row: a header of channel, motorcade, player name, extra labels and
 * time, and a SuperText body. Some system and red-packet messages also get a button after the body
 * text. Refresh is the entry point: it keeps the record, hides every header child, fills the
 * header for the message type and finally moves the end line below the body. Header items are laid
 * out left to right by adding each shown item's width plus a 5-unit margin to a running x offset.
 */
using UnityEngine;
using Protocol;

public class UIChatRecordTextItem : MonoBehaviour
{
    /// <summary>
    /// Line width handed to SuperText for every body, which allows 2 lines for system tips and 5
    /// for normal chat.
    /// </summary>
    public const int DISP_CHAT_CONTENT_LEN = 860;

    private ChatRecord recordData;

    // 头部信息，显示[频道][车队][玩家名][车队等级]等信息
    public GameObject m_HeadInfoGo;
    public UILabel m_ChannelLabel;
    public UILabel m_MotorcadeLabel;
    public UIActiveLabel m_PlayerNameLabel;
    public UILabel m_ReserveLabel1;
    public UILabel m_ReserveLabel2;
    public UILabel m_TimeLabel;
    public UISprite m_uiGuildLeagueIcon;
    public GameObject m_EndLineGo;
    // 聊天内容
    public SuperText m_ContentSuperText;

    /// <summary>
    /// Gap added before each header item while the x offset accumulates.
    /// </summary>
    float m_InfoItemMarginLeft = 5;

    /// <summary>
    /// Resources paths of the button prefabs instantiated after the body text.
    /// </summary>
    private string m_RedPacketPrefabPath = "UI/Chat/RedPacketChatBtn";
    private string m_JoinMotorcadePrefabPath = "UI/Chat/JoinMotorcadeBtn";

    void Awake()
    {
    }

    public ChatRecord GetRecordData()
    {
        return recordData;
    }

    public string GetMotorcadeRankSpriteName(uint level)
    {
        // No motorcade rank spirte is ok at present, so empty string retured
        return string.Empty;
    }

    /// <summary>
    /// Deactivates every child of the header, so labels from an earlier Refresh stay hidden unless
    /// the show methods turn them on again.
    /// </summary>
    public void ResetHeadAll()
    {
        if (m_HeadInfoGo != null)
        {
            for (int i = 0; i < m_HeadInfoGo.transform.childCount; ++i)
            {
                Transform child = m_HeadInfoGo.transform.GetChild(i);
                if (child != null)
                {
                    child.gameObject.SetActive(false);
                }
            }
        }
    }

    public void Refresh(ChatRecord record)
    {
        // A null record leaves the row showing whatever it showed before.
        if (record == null)
        {
            return;
        }
        recordData = record;
        ResetHeadAll();

        // Message types other than the three below get only the hidden header and the end-line
        // update.
        if (record.msgType == CHAT_MSG_TYPE.CHAT_MSG_TYPE_NORMAL)
        {
            // 普通头部信息格式
            ShowAsNormalChat(record);
        }
        else if (record.msgType == CHAT_MSG_TYPE.CHAT_MSG_TYPE_SYSTEM)
        {
            // 系统提示头部格式
            ShowAsSysTip(record);

            // 是否需要车队员显示一个可点击的按钮（设为：需要加入车队的系统提示）
            if (record.localMadeType == ChatRecordLocalType.NoJoinMotocade)
            {
                // 在聊天内容后加入按钮
                AddJoinMotorcadeBtnAtContentEnd();
            }
        }
        else if (record.msgType == CHAT_MSG_TYPE.CHAT_MSG_TYPE_REDPACKET)
        {
            ShowAsNormalChat(record);
            // 在聊天内容后加入按钮
            AddRedPackIconAtContentEnd();
        }
        // Runs last because the body height is known only after ParseText.
        RefreshEndLinePos();
    }

    public void RefreshEndLinePos()
    {
        if (m_ContentSuperText != null && m_EndLineGo != null)
        {
            // The line sits 7 units below the body, so a body 40 high puts it at y = -47.
            m_EndLineGo.transform.localPosition = new Vector3(
                    m_EndLineGo.transform.localPosition.x,
                    -(m_ContentSuperText.GetHeight() + 7.0f),
                    m_EndLineGo.transform.localPosition.z);
        }
    }

    /// <summary>
    /// System tips show a white system tag and a two-line body in the configured system color.
    /// </summary>
    public void ShowAsSysTip(ChatRecord record)
    {
        string sChannelText = "[" + Localization.instance.Get("Chat_Type_Sys") + "]";
        if (m_ChannelLabel != null)
        {
            // With encoding off, bracketed text in the tag is shown literally instead of being
            // read as color markup.
            m_ChannelLabel.supportEncoding = false;
            m_ChannelLabel.text = sChannelText;
            Color rgb = Color.white;
            m_ChannelLabel.color = rgb;
            m_ChannelLabel.gameObject.SetActive(true);
        }

        if (m_ContentSuperText != null)
        {
            SuperText.FormatConfig config = new SuperText.FormatConfig();
            config.lineWidth = DISP_CHAT_CONTENT_LEN;
            config.lineCount = 2;
            config.defaultColor = ssChatData.GetSysWrapColor();
            m_ContentSuperText.ParseText(record.textContent, config);
        }
    }

    public void ShowAsNormalChat(ChatRecord record)
    {
        string sChannelText = ssChatData.GetChannelShowName(record.channel);
        sChannelText = "[" + sChannelText + "]";

        // 显示车队名称为车队等级和名称的组合
        int iMaxMotorcadeShow = 8;
        string sMotorcade = string.Empty;
        // Longer names are cut: a 12-character name shows its first 8 characters followed by "..."
        // inside the brackets.
        if (record.motorcadeName.Length <= iMaxMotorcadeShow)
        {
            sMotorcade = "[" + record.motorcadeName + "]";
        }
        else
        {
            sMotorcade = "[" + record.motorcadeName.Substring(0, iMaxMotorcadeShow) + "...]";
        }

        // 玩家名称显示格式： [名称]
        string sPlayerName = "[" + record.senderName + "]";

        // Channel name
        if (m_ChannelLabel != null)
        {
            // Encoding is on here so that color markup in the channel text is interpreted.
            m_ChannelLabel.supportEncoding = true;
            m_ChannelLabel.text = ssChatData.WrapChannelColor(sChannelText, record.channel);
        }

        if (m_MotorcadeLabel != null)
        {
            m_MotorcadeLabel.text = sMotorcade;
            string sColorConfData = ssChatData.GetMotorcadeNameWrapColor();
            Color cMotorcade = NGUITools.ParseColor(sColorConfData, 0);
            m_MotorcadeLabel.color = cMotorcade;
        }

        if (m_PlayerNameLabel != null)
        {
            m_PlayerNameLabel.SetText(sPlayerName);
            string sPlayerColor = ssChatData.GetNameWrapColor();
            m_PlayerNameLabel.SetColor(sPlayerColor);
        }

        float fOffsetX = 0;
        m_ChannelLabel.gameObject.SetActive(true);
        m_PlayerNameLabel.gameObject.SetActive(true);

        float channelLabelSizX = m_ChannelLabel.GetSizeX();
        // A measured width of 0.2 or less falls back to 75 units.
        channelLabelSizX = channelLabelSizX <= 0.2f ? 75.0f : channelLabelSizX;

        // Example: a channel label 60 wide puts the next item at x = 65.
        fOffsetX += m_InfoItemMarginLeft + channelLabelSizX;
        // World chat puts motorcade items before the name, local chat puts the name right after
        // the channel, and private chat adds send or receive text around the name. Any other
        // channel leaves the name label where it was.
        if (record.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_WORLD)
        {
            if (string.IsNullOrEmpty(record.motorcadeName) != true)
            {
                // 车队排位等级标志
                if (m_uiGuildLeagueIcon != null)
                {
                    // The sprite name is always empty, so the icon stays hidden and takes no
                    // width.
                    string sSpriteName = GetMotorcadeRankSpriteName(record.motorcadeRank);
                    if (string.IsNullOrEmpty(sSpriteName) != true)
                    {
                        m_uiGuildLeagueIcon.spriteName = sSpriteName;
                        m_uiGuildLeagueIcon.MakePixelPerfect();
                        m_uiGuildLeagueIcon.transform.localScale = new Vector3(26, 26, 1);
                        m_uiGuildLeagueIcon.transform.localPosition = new Vector3(fOffsetX,
                            m_uiGuildLeagueIcon.transform.localPosition.y + 2,
                            m_uiGuildLeagueIcon.transform.localPosition.z);
                        // The icon takes a fixed 30 units plus the margin.
                        fOffsetX += m_InfoItemMarginLeft + 30;
                        m_uiGuildLeagueIcon.gameObject.SetActive(true);
                    }
                }

                m_MotorcadeLabel.gameObject.SetActive(true);
                m_MotorcadeLabel.transform.localPosition = new Vector3(fOffsetX,
                    m_MotorcadeLabel.transform.localPosition.y, m_MotorcadeLabel.transform.localPosition.z);
                fOffsetX += m_InfoItemMarginLeft + m_MotorcadeLabel.GetSizeX();
            }
            m_PlayerNameLabel.transform.localPosition = new Vector3(fOffsetX,
                m_PlayerNameLabel.transform.localPosition.y, m_PlayerNameLabel.transform.localPosition.z);
        }
        else if (record.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_LOCAL)
        {
            m_PlayerNameLabel.transform.localPosition = new Vector3(fOffsetX,
                m_PlayerNameLabel.transform.localPosition.y, m_PlayerNameLabel.transform.localPosition.z);
        }
        else if (record.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_PRIVATE)
        {
            // For one's own messages the header reads prefix, receiver name, suffix; for received
            // ones it reads sender name, then a suffix.
            if (record.isSelfRecord)
            {
                if (m_ReserveLabel1 != null)
                {
                    m_ReserveLabel1.gameObject.SetActive(true);
                    m_ReserveLabel1.text = ssChatData.WrapChannelColor(
                        Localization.instance.Get("Chat_Private_Send_Pre"), record.channel);
                    m_ReserveLabel1.transform.localPosition = new Vector3(fOffsetX,
                        m_ReserveLabel1.transform.localPosition.y, m_ReserveLabel1.transform.localPosition.z);
                    fOffsetX += m_InfoItemMarginLeft + m_ReserveLabel1.GetSizeX();
                }

                if (m_PlayerNameLabel != null)
                {
                    // Replaces the sender name set above, since an outgoing private message shows
                    // who it went to.
                    m_PlayerNameLabel.SetText("[" + record.receiverName + "]");
                }
                m_PlayerNameLabel.transform.localPosition = new Vector3(fOffsetX,
                    m_PlayerNameLabel.transform.localPosition.y, m_PlayerNameLabel.transform.localPosition.z);
                fOffsetX += m_InfoItemMarginLeft + m_PlayerNameLabel.GetSizeX();

                if (m_ReserveLabel2 != null)
                {
                    m_ReserveLabel2.gameObject.SetActive(true);
                    m_ReserveLabel2.text = ssChatData.WrapChannelColor(
                        Localization.instance.Get("Chat_Private_Send_Post"), record.channel);

                    m_ReserveLabel2.transform.localPosition = new Vector3(fOffsetX,
                        m_ReserveLabel2.transform.localPosition.y, m_ReserveLabel2.transform.localPosition.z);
                }
            }
            else
            {
                m_PlayerNameLabel.transform.localPosition = new Vector3(fOffsetX,
                    m_PlayerNameLabel.transform.localPosition.y, m_PlayerNameLabel.transform.localPosition.z);

                fOffsetX += m_InfoItemMarginLeft + m_PlayerNameLabel.GetSizeX();
                if (m_ReserveLabel1 != null)
                {
                    m_ReserveLabel1.gameObject.SetActive(true);
                    m_ReserveLabel1.text = ssChatData.WrapChannelColor(
                         Localization.instance.Get("Chat_Private_Receive_Post"), record.channel);

                    m_ReserveLabel1.transform.localPosition = new Vector3(fOffsetX,
                        m_ReserveLabel1.transform.localPosition.y, m_ReserveLabel1.transform.localPosition.z);
                }
            }
        }

        if (m_TimeLabel != null && record.createTime > 0)
        {
            // 接收时间
            System.DateTime utc = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
            // createTime counts seconds from the epoch built above, and ToLocalTime treats this
            // unspecified-kind value as UTC, so 3600 shows 01:00 in a UTC time zone. A createTime
            // of zero leaves the label hidden.
            utc = utc.AddSeconds((double)record.createTime).ToLocalTime();
            int hour = utc.Hour;
            int minute = utc.Minute;
            m_TimeLabel.text = hour.ToString("D2") + ":" + minute.ToString("D2");
            m_TimeLabel.gameObject.SetActive(true);
        }

        if (m_ContentSuperText != null)
        {
            SuperText.FormatConfig config = new SuperText.FormatConfig();
            config.lineWidth = DISP_CHAT_CONTENT_LEN;
            config.lineCount = 5;
            // One's own messages use the configured private-send color whatever the channel;
            // others use their channel's color.
            if (record.isSelfRecord)
            {
                config.defaultColor = ssChatData.GetCommonConfStringVal(SSRes.CHAT_COMM_CONF.CHAT_COMM_CONF_COLOR_MSG_CHANNEL_PRIVATE_SEDN);
            }
            else
            {
                config.defaultColor = ssChatData.GetChannelWrapColor(record.channel);
            }
            m_ContentSuperText.ParseText(record.textContent, config);
        }
    }

    public float GetItemHeight()
    {
        // Only meaningful after Refresh has parsed the body, since the body height comes from that
        // parse.
        return m_ChannelLabel.GetSizeY() + m_ContentSuperText.GetHeight() + 10;
    }

    void AddJoinMotorcadeBtnAtContentEnd()
    {
        if (m_ContentSuperText != null)
        {
            // Read after ParseText, this is where the body text ended, so the button follows the
            // last character.
            Vector2 vEndStringPos = m_ContentSuperText.GetCurrentPrintPos();

            // 创建按钮
            GameObject temp = Instantiate(Resources.Load(m_JoinMotorcadePrefabPath)) as GameObject;
            if (temp == null)
            {
                return;
            }
            GameObject go = temp as GameObject;
            go.name = "joinMotorcade";
            NGUITools.SetLayer(go, m_ContentSuperText.gameObject.layer);

            // Set parent
            Transform t = go.transform;
            t.parent = m_ContentSuperText.transform;
            // Scaled by the body's font size on both axes, so a font size of 24 gives 24 by 24.
            t.localScale = new Vector3(
                (int)m_ContentSuperText.m_Config.fontSize,
                (int)m_ContentSuperText.m_Config.fontSize);
            t.localPosition = new Vector3(vEndStringPos.x, vEndStringPos.y);

            UIEventListener eventListener = go.GetComponent<UIEventListener>();
            if (eventListener != null)
            {
                // Assigning onClick replaces any handler the prefab already had.
                eventListener.onClick = OnJoinMotorcadeClick;
            }
        }
    }

    /// <summary>
    /// Clears the guild red point, then opens the motorcade join screen for a player without a
    /// guild (ID 0), or else the motorcade home with all message pushes enabled. It closes the chat
    /// panel if one exists.
    /// </summary>
    void OnJoinMotorcadeClick(GameObject go)
    {
        RedPoint.Touch("GuildButton", false);
        ssMotorcadeData.m_AgreeJoinGuildRedPoint = false;

        if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID == 0)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_JOIN);
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
            ssMotorcadeData.ReqEnableMsgPush(GUILD_MSGPUSH_TYPE.GUILD_MSGPUSH_TYPE_ALL);
        }
        if (MenuComponent<ChatPanel>.HasInstance)
        {
            MenuComponent<ChatPanel>.Instance.OnClose();
        }
    }

    void AddRedPackIconAtContentEnd()
    {
        if (m_ContentSuperText != null)
        {
            Vector2 vEndStringPos = m_ContentSuperText.GetCurrentPrintPos();

            // 创建红包
            GameObject temp = Instantiate(Resources.Load(m_RedPacketPrefabPath)) as GameObject;
            if (temp == null)
            {
                return;
            }
            GameObject go = temp as GameObject;
            go.name = "redPacket";
            NGUITools.SetLayer(go, m_ContentSuperText.gameObject.layer);

            // Set parent
            Transform t = go.transform;
            t.parent = m_ContentSuperText.transform;
            // A fixed size, unlike the join button, which follows the font size.
            t.localScale = new Vector3(45, 50);
            t.localPosition = new Vector3(vEndStringPos.x, vEndStringPos.y);

            UIEventListener eventListener = go.GetComponent<UIEventListener>();
            if (eventListener != null)
            {
                eventListener.onClick = OnRedPacketClick;
            }
        }
    }

    public void OnRedPacketClick(GameObject go)
    {
    }
}
