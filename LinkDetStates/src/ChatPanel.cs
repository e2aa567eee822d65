/*
 * Drives an in-game chat window that shows message records by channel tab, keeps the input area in
 * step with the current send channel, and sends messages after local checks. Awake hooks tab
 * clicks and subscribes to ssChatData events. Start picks the first tab from the static
 * m_OpenFrom, so SetOpenFrom has to run before Start. ShowTabAs rebuilds the record grid, and
 * OnNewMsgReceived appends to it. A click on a player name stores m_CurSelChatRecordData, which
 * the private-chat, detail, shield, friend and report handlers then read. OnClose undoes the
 * guild-move and sketch-camera changes that Start made.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class ChatPanel : MenuComponent<ChatPanel>
{
    /// <summary>
    /// Whether the garage sketch camera was active when the panel opened from PLAYER_INFO. Start
    /// saves it and OnClose puts it back.
    /// </summary>
    public static bool m_bSketchCarmActive = false;
    /// <summary>
    /// Static, so it outlives any one panel instance. Start, OnClose and OnRequestPlayerDetail read
    /// it to choose their behaviour.
    /// </summary>
    public static ViewGarage.UIState m_OpenFrom;
    /// <summary>
    /// The state passed to the player-info menu when the chat itself was opened from PLAYER_INFO.
    /// </summary>
    public static ViewGarage.UIState m_PostOpenFrom;
    /// <summary>
    /// Start resets this to None. Nothing else in this class reads it.
    /// </summary>
    public static ChatPanel.CallbackShowPanelType m_CallbackShowFrom = CallbackShowPanelType.None;

    /// <summary>
    /// Guild.enableMove as it was before Start cleared it. OnClose writes it back.
    /// </summary>
    private bool m_startGuildMove;

    /// <summary>
    /// Values 0 to 3 are also array indexes into tabBtnGroups and m_TabRedPoints. The code compares
    /// them numerically with CHAT_CHANNEL_TYPE values.
    /// </summary>
    public enum TabIndex
    {
        CompositeTab = 0,
        WorldTab,
        MotorcadeTab,
        PrivateTab,
        None
    }

    public enum CallbackShowPanelType
    {
        None = 0,
        RedPacket
    }

    /// <summary>
    /// Starts at None so that the first ShowTabAs call is not skipped by its same-tab early return.
    /// </summary>
    private TabIndex m_CurrentChannelTab = TabIndex.None;

    /// <summary>
    /// The record list that ShowTabAs obtained from ssChatData for the visible tab.
    /// </summary>
    private List<ChatRecord > m_LocalRecordList;

    public UILabel speakerCountLabel;
    public GameObject speakerGO;
    public UIEventListener[] tabBtnGroups;
    /// <summary>
    /// The tab button currently drawn as selected. SyncTabGroupIndex uses it to deselect the old
    /// button.
    /// </summary>
    private GameObject m_CurSelTabGO = null;
    /// <summary>
    /// Red-dot markers indexed like the tabs. RefreshRedPoint uses indexes 1 to 3, so the array
    /// needs at least four entries.
    /// </summary>
    public GameObject[] m_TabRedPoints;

    public UIDraggablePanel dragScrollView;
    public UIGrid recordInfoGrid;
    /// <summary>
    /// Resources path of the prefab that CreateRecordGO instantiates for each chat record.
    /// </summary>
    private string m_RecordItemPrefabPath = "UI/Chat/UIChatRecordTextItem";

    public UILabel curChannelLabel;
    public UILabel curPrivateNameLabel;
    public GameObject curPrivateGO;
    public ChooseChannelPanel chooseChannelPanel;
    public ChoosePrivatePanel choosePriavatePanel;
    public EmoticonPanel emoticonPanel;
    public PlayerClickOptionPanel playerClickMenuPanel;
    public ReportPanel m_ReportPanel;
    public UIInput chatInput;
    /// <summary>
    /// True while the input area has its full width. It ensures the private-channel shrink by
    /// m_InputDispChangeX is applied once and reversed once.
    /// </summary>
    private bool isOrgInput;
    public UISprite chatInputBG;
    public UILabel chatInputDispLabel;
    /// <summary>
    /// Amount subtracted from the input background's x scale and from the label line width, and
    /// added to the input's x position, while the private channel is active.
    /// </summary>
    private float m_InputDispChangeX = 125f;

    /// <summary>
    /// Static flag set true in Start and false in OnClose, so other code can check whether the chat
    /// panel is open.
    /// </summary>
    public static bool isShowing = false;

    /// <summary>
    /// The record whose player name was last clicked. The player option handlers act on it.
    /// </summary>
    private ChatRecord m_CurSelChatRecordData;

    /// <summary>
    /// Only one of these two send-button looks is active: the world one for the world channel, the
    /// normal one otherwise.
    /// </summary>
    public GameObject m_SendBtnDispNormal;
    public GameObject m_SendBtnDispWorld;

    void Awake()
    {
        m_LocalRecordList = new List<ChatRecord>();
        isOrgInput = true; 
        for (int i = 0; i < tabBtnGroups.Length; ++i)
        {
            if (tabBtnGroups[i] != null)
            {
                tabBtnGroups[i].onClick = OnTabClick;
            }
        }

        //---------------事件-----------------------
        if (ssChatData.Instance != null)
        {
            // These subscriptions are undone one for one in OnDestroy, so the destroyed panel no
            // longer receives chat events.
            ssChatData.Instance.NewMsgEvent += OnNewMsgReceived;
            ssChatData.Instance.OnCurrentChannelChange += OnCurrentChannelChange;
            ssChatData.Instance.OnPrivateTargetChange += OnPrivateTargetChange;
            ssChatData.Instance.OnSendSuccess += OnSendSuccess;
            ssChatData.Instance.OnWorldSpeakerCntChange += RefreshSpeakerNum;
        }
        // Sets the input label's text from the "Chat_Input_Char_Count" localization entry.
        chatInput.label.text = Localization.instance.Get("Chat_Input_Char_Count");

        // Hides tab button 2, the motorcade tab. RebuildWidget repeats this when the widget is
        // rebuilt.
        NGUITools.SetActive(tabBtnGroups[2].gameObject, false);
    }

    void OnDestroy()
    {
        if (ssChatData.Instance != null)
        {
            ssChatData.Instance.NewMsgEvent -= OnNewMsgReceived;
            ssChatData.Instance.OnCurrentChannelChange -= OnCurrentChannelChange;
            ssChatData.Instance.OnPrivateTargetChange -= OnPrivateTargetChange;
            ssChatData.Instance.OnSendSuccess -= OnSendSuccess;
            ssChatData.Instance.OnWorldSpeakerCntChange -= RefreshSpeakerNum;
        }
    }

    /// <summary>
    /// Hides the motorcade tab button again after a rebuild, the same as Awake does.
    /// </summary>
    public override void RebuildWidget()
    {
        NGUITools.SetActive(tabBtnGroups[2].gameObject, false);
    }

    // Use this for initialization
    void Start()
    {
        // Chooses the first tab from where the panel was opened. From PLAYER_INFO it also turns
        // off the garage sketch camera and records whether it was on.
        m_CallbackShowFrom = CallbackShowPanelType.None;


        //默认显示综合频道
        if (m_OpenFrom == ViewGarage.UIState.MOTORCADE_HOME)
        {
            // Opening from motorcade home selects tab 2, even though Awake hid that tab's button.
            OnTabClick(tabBtnGroups[2].gameObject);
        }
        else if( m_OpenFrom == ViewGarage.UIState.PLAYER_INFO )
        {
            OnTabClick( tabBtnGroups[3].gameObject );
            m_bSketchCarmActive = Garage.m_SketchCamera != null && Garage.m_SketchCamera.activeSelf;
            if ( Garage.m_SketchCamera != null )
            {
                Garage.m_SketchCamera.SetActive( false );
            }
        }
        else
        {

            OnTabClick(tabBtnGroups[0].gameObject);
        }

        // These handlers are called directly to fill the labels with the current state, because
        // the events only fire on later changes.
        RefreshPrivateTargetName();
        OnCurrentChannelChange();
        OnPrivateTargetChange();
        RefreshSpeakerNum();

        // All pop-up sub-panels start hidden. Each one is optional and is skipped if not assigned.
        if (chooseChannelPanel != null)
        {
            chooseChannelPanel.gameObject.SetActive(false);
        }
        if (choosePriavatePanel != null)
        {
            choosePriavatePanel.Hide();
        }
        if (emoticonPanel != null)
        {
            emoticonPanel.Hide();
        }
        if (playerClickMenuPanel != null)
        {
            playerClickMenuPanel.ShowOrHide(false, false);
        }
        if (m_ReportPanel != null)
        {
            m_ReportPanel.Hide();
        }

        isShowing = true;
		// Guild movement is turned off while chat is open. The previous value is kept in
		// m_startGuildMove for OnClose.
		if(Guild.Instance)
		{
			m_startGuildMove = Guild.Instance.enableMove;
			Guild.Instance.enableMove = false;
		}
    }

    // close
    public void OnClose()
    {
        // Unity's Destroy is deferred to the end of the frame, so the cleanup below still runs on
        // this instance.
        Destroy( gameObject );

        // 清除新消息
        ssChatData.CleanAllChannelNewMsgCnt();

        // Restores Guild.enableMove and, when opened from PLAYER_INFO, the sketch camera state
        // that Start saved.
        isShowing = false;

        if ( Guild.Instance )
            Guild.Instance.enableMove = m_startGuildMove;
        if ( m_OpenFrom == ViewGarage.UIState.PLAYER_INFO && Garage.m_SketchCamera != null )
        {
            Garage.m_SketchCamera.SetActive( m_bSketchCarmActive );
        }
    }

    /// <summary>
    /// Static state: call this before the panel's Start so the right tab is selected.
    /// </summary>
    public void SetOpenFrom( ViewGarage.UIState state )
    {
        m_OpenFrom = state;
    }

    /// <summary>
    /// Stored for OnRequestPlayerDetail, which passes it on when the chat was opened from
    /// PLAYER_INFO.
    /// </summary>
    public void SetPostOpenFrom( ViewGarage.UIState state )
    {
        m_PostOpenFrom = state;
    }

    /// <summary>
    /// Shows the player's remaining speaker count. It runs on start, on count-change events, after
    /// a purchase and after each successful send.
    /// </summary>
    public void RefreshSpeakerNum()
    {
        if (speakerCountLabel != null)
        {
            speakerCountLabel.text = ssChatData.m_SpeakerCnt.ToString();
        }
    }

    /// <summary>
    /// Hides the chat panel while the shop's speaker view is open. OnBuySpeakerEnd shows it again
    /// when the shop exits.
    /// </summary>
    public void ShowBuySpeaker()
    {
        gameObject.SetActive(false);
        MenuShopGoldMod panel = MenuShopGoldMod.Create();
        panel.onExitEvent += OnBuySpeakerEnd;
        panel.BuySpeakerView();
    }
    
    /// <summary>
    /// Unsubscribes itself so that a later shop session does not reactivate this panel. Then it
    /// re-reads the speaker count, which may have changed.
    /// </summary>
    void OnBuySpeakerEnd()
    {
        if (MenuShopGoldMod.Instance != null)
        {
            MenuShopGoldMod.Instance.onExitEvent -= OnBuySpeakerEnd;
        }
        gameObject.SetActive(true);
        RefreshSpeakerNum();
    }

    /// <summary>
    /// Creates one grid child for a record. Position is left at zero because RepositionItemList
    /// lays out all children afterwards.
    /// </summary>
    public void CreateRecordGO( ChatRecord record )
    {
        GameObject recordGO = UnityEngine.Object.Instantiate(Resources.Load(m_RecordItemPrefabPath)) as GameObject;
        if (recordGO != null)
        {
            NGUITools.SetLayer(recordGO, gameObject.layer);
            Transform recordTransform = recordGO.transform;
            recordTransform.parent = recordInfoGrid.transform;
            recordTransform.localScale = Vector3.one;
            recordTransform.localPosition = Vector3.zero;

            UIChatRecordTextItem recordItem = recordGO.GetComponent<UIChatRecordTextItem>();
            if ( recordItem != null )
            {
                recordItem.Refresh( record );
                // A clicked name opens the player option menu through OnPlayerNameClick.
                UIEventListener playerNameEventListener = recordItem.m_PlayerNameLabel.GetComponent<UIEventListener>();
                if ( playerNameEventListener != null )
                {
                    playerNameEventListener.onClick = OnPlayerNameClick;
                }
                // Links the name label's drag handler to the scroll view, so a drag that starts on
                // a name still scrolls the list.
                UIDragPanelContents contents = recordItem.m_PlayerNameLabel.GetComponent<UIDragPanelContents>();
                if ( contents != null )
                {
                    contents.draggablePanel = dragScrollView;
                }
            }
        }
    }

    /// <summary>
    /// Swaps the grid contents to the chosen tab's records. Every tab except Composite also makes
    /// its channel the send channel, which raises ssChatData's channel-change event.
    /// </summary>
    public void ShowTabAs( TabIndex index )
    {
        // Re-selecting the visible tab does nothing, which keeps the grid from being rebuilt.
        if ( m_CurrentChannelTab == index )
        {
            return;
        }
        
        m_CurrentChannelTab = index;

        // Composite shows the combined record list and leaves the send channel unchanged.
        if ( index == TabIndex.CompositeTab )
        {
            m_LocalRecordList = ssChatData.Instance.GetCompositeChatRecordList();

        }
        else if ( index == TabIndex.WorldTab )
        {
            m_LocalRecordList = ssChatData.Instance.GetChatRecordList(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD);

            ssChatData.Instance.SetCurrentSendChannel(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD);
        }
        else if ( index == TabIndex.MotorcadeTab )
        {
            m_LocalRecordList = ssChatData.Instance.GetChatRecordList(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_MOTORCADE);

            ssChatData.Instance.SetCurrentSendChannel(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_MOTORCADE);
        }
        else if ( index == TabIndex.PrivateTab )
        {
            m_LocalRecordList = ssChatData.Instance.GetChatRecordList(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE);

            ssChatData.Instance.SetCurrentSendChannel(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE);
        }
        // Runs after m_CurrentChannelTab is updated, so the tab just opened has its new-message
        // count cleared instead of showing a red dot.
        RefreshRedPoint();

        // Each child is detached before Destroy. Destroy is deferred, so without the detach
        // childCount would not drop and this loop would never end.
        while ( recordInfoGrid.transform.childCount > 0 )
        {
            Transform delRecordItem = recordInfoGrid.transform.GetChild(0);
            delRecordItem.parent = null;

            Destroy(delRecordItem.gameObject);
        }
        // Scrolls to the top before the grid is refilled, then to the bottom afterwards, so the
        // newest record ends up in view.
        dragScrollView.ScrollTop();

        for ( int i = 0; i < m_LocalRecordList.Count; ++ i )
        {
            CreateRecordGO( m_LocalRecordList[ i ] );
        }
        RepositionItemList();

        if ( dragScrollView != null )
        {
            dragScrollView.ScrollBottom();
        }
    }

    /// <summary>
    /// Finds which button was clicked and sets every button's selected state to match it. Then it
    /// maps button index 0 to 3 onto the tab of the same number.
    /// </summary>
    public void OnTabClick(GameObject go)
    {
        int uitabIndex = -1;

        for (int i = 0; i < tabBtnGroups.Length; ++i)
        {
            if (tabBtnGroups[i] == null)  continue;

            if (tabBtnGroups[i].gameObject == go)
            {
                uitabIndex = i;
            }
            UIBaseState btnState = tabBtnGroups[i].GetComponent<UIBaseState>();
            if (btnState != null)
            {
                btnState.SetState(tabBtnGroups[i].gameObject == go);
            }
        }
        // An object that is not one of the tab buttons changes no tab. The button states have
        // already been set to unselected.
        if (uitabIndex == -1)
        {
            return;
        }
        m_CurSelTabGO = tabBtnGroups[uitabIndex].gameObject;

        if (uitabIndex == 0)
        {
            ShowTabAs(TabIndex.CompositeTab);
        }
        else if (uitabIndex == 1)
        {
            ShowTabAs(TabIndex.WorldTab);
        }
        else if (uitabIndex == 2)
        {
            ShowTabAs(TabIndex.MotorcadeTab);
        }
        else if (uitabIndex == 3)
        {
            ShowTabAs(TabIndex.PrivateTab);
        }
    }

    // 刷新红点
    void RefreshRedPoint()
    {
        // Starts at 1 because the Composite tab at index 0 has no red dot. Indexes 1 to 3 map to
        // the world, motorcade and private channels.
        for (int i = 1; i < 4; ++i)
        {
            CHAT_CHANNEL_TYPE channelType = CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD;

            if (i == 1)
            {
                channelType = CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD;
            }
            else if (i == 2)
            {
                channelType = CHAT_CHANNEL_TYPE.CHAT_CHANNEL_MOTORCADE;
            }
            else if (i == 3)
            {
                channelType = CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE;
            }

            if (m_TabRedPoints[i] != null)
            {
                if ( ssChatData.GetChannelNewMsgCnt( channelType ) > 0 )
                {
                    // The visible tab never shows a red dot. Its pending count is cleared instead,
                    // because the user is already looking at it.
                    if ( (int)m_CurrentChannelTab != i )
                    {
                        m_TabRedPoints[i].SetActive( true );
                    }
                    else
                    {
                        ssChatData.CleanNewMsgCnt( channelType );
                        m_TabRedPoints[i].SetActive(false);
                    }
                }
                else
                {
                    m_TabRedPoints[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Adds a record to the grid only when the Composite tab is visible or the visible tab's number
    /// equals the record's channel number. Red dots are refreshed in every case.
    /// </summary>
    void OnNewMsgReceived( ChatRecord record )
    {
        // 如果当前是该记录频道 添加显示
        if ((int)m_CurrentChannelTab == (int)TabIndex.CompositeTab  || 
            (int)m_CurrentChannelTab == (int)record.channel )
        {
            // 超过消息上限清除最先消息
            int maxCacheNum = 10;
            // The limit comes from the common chat config for Composite and from the per-channel
            // cache size otherwise. The local default of 10 is overwritten in both branches.
            if ( (int)m_CurrentChannelTab == (int)TabIndex.CompositeTab )
            {
                maxCacheNum = ssChatData.GetCommonConfIntVal( SSRes.CHAT_COMM_CONF.eChat_Max_Record );
            }
            else
            {
                maxCacheNum = ssChatData.GetChannelMaxCacheNum((CHAT_CHANNEL_TYPE)m_CurrentChannelTab);
            }
            // Removes the oldest rows until there is room for one more. With a limit of 50 and 50
            // rows, one row is removed and the new row brings the count back to 50. A limit of
            // zero or less empties the grid and stops there.
            while (recordInfoGrid.transform.childCount > 0 && recordInfoGrid.transform.childCount >= maxCacheNum)
            {
                // Detached before Destroy for the same reason as in ShowTabAs: otherwise
                // childCount would not fall.
                Transform delRecordItem = recordInfoGrid.transform.GetChild(0);
                delRecordItem.parent = null;

                Destroy(delRecordItem.gameObject);
            }

            CreateRecordGO( record );
            RepositionItemList();
            if ( dragScrollView != null )
            {
                dragScrollView.ScrollBottom();
            }
        }

        // 刷新红色提示
        RefreshRedPoint();
    }

    /// <summary>
    /// Stacks the rows downward from y = 0, each taking its own height plus 10 units of spacing.
    /// Heights 30 and 40 place rows at 0, -40 and -90. Children without a record item are skipped
    /// and do not take space.
    /// </summary>
    public void RepositionItemList()
    {
        float yPosition = 0f;
        for ( int i = 0; i < recordInfoGrid.transform.childCount; ++ i )
        {
            Transform record = recordInfoGrid.transform.GetChild( i );
            UIChatRecordTextItem recordText = record.GetComponent<UIChatRecordTextItem>();
            if ( recordText == null )
                continue;
            
            record.localPosition = new Vector3( record.localPosition.x, yPosition, record.localPosition.z );

            yPosition -= ( recordText.GetItemHeight() + 10 );
        }

        // Scrollbars and bounds are refreshed after the layout so the scroll range matches the new
        // content height.
        dragScrollView.UpdateScrollbars( true );
        dragScrollView.RestrictWithinBounds();
    }

    // 当前发言频道
    void RefreshCurrentChannelName()
    {
        // The channel name is wrapped in that channel's color.
        string channel = ssChatData.GetChannelShowName(ssChatData.Instance.m_CurrentSendChannel);
        curChannelLabel.text = ssChatData.WrapChannelColor( channel, ssChatData.Instance.m_CurrentSendChannel );
    }

    // 刷新当前私聊目标
    void RefreshPrivateTargetName()
    {
        // With no private target the label is left as is. OnPrivateTargetChange provides the
        // placeholder text for that case.
        if (ssChatData.Instance.m_CurrentPrivateTarget != null)
        {
            curPrivateNameLabel.text = ssChatData.Instance.m_CurrentPrivateTarget.nickName;
        }
    }

    // 发言频道改变
    void OnCurrentChannelChange()
    {
        // 输入框字数
        SSRes.ChatChannelConf channelConf = ssChatData.GetChannelConf(ssChatData.Instance.m_CurrentSendChannel);
        // The input length limit follows the current send channel's config. A missing config
        // leaves the previous limit in place.
        if (channelConf != null)
        {
            chatInput.maxChars = (int)channelConf.dwInputLength;
        }

        RefreshPrivateTargetName();
        // The private-target widget shows only for the private channel. Then the input area is
        // narrowed or widened by m_InputDispChangeX, guarded by isOrgInput so repeated events do
        // not shrink it twice.
        curPrivateGO.SetActive(false);
        if ( ssChatData.Instance.m_CurrentSendChannel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE )
        {
            // 当前私聊目标
            curPrivateGO.SetActive(true);

            // 输入框变小
            if ( isOrgInput )
            {
                isOrgInput = false;
                chatInputBG.transform.localScale = new Vector3( chatInputBG.transform.localScale.x - m_InputDispChangeX,
                                                                chatInputBG.transform.localScale.y,
                                                                chatInputBG.transform.localScale.z );
                chatInputDispLabel.lineWidth = (int)( chatInputDispLabel.lineWidth - m_InputDispChangeX );
                chatInput.transform.localPosition = new Vector3( chatInput.transform.localPosition.x + m_InputDispChangeX,
                                                                 chatInput.transform.localPosition.y,
                                                                 chatInput.transform.localPosition.z );
            }
        }
        else
        {
            if ( isOrgInput == false )
            {
                isOrgInput = true;
                chatInputBG.transform.localScale = new Vector3( chatInputBG.transform.localScale.x + m_InputDispChangeX,
                                                                chatInputBG.transform.localScale.y,
                                                                chatInputBG.transform.localScale.z );
                chatInputDispLabel.lineWidth = (int)( chatInputDispLabel.lineWidth + m_InputDispChangeX );
                chatInput.transform.localPosition = new Vector3( chatInput.transform.localPosition.x - m_InputDispChangeX,
                                                                 chatInput.transform.localPosition.y,
                                                                 chatInput.transform.localPosition.z );
            }
        }

        RefreshCurrentChannelName();

        // The world channel gets its own send-button look.
        if ( ssChatData.Instance.m_CurrentSendChannel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD )
        {
            m_SendBtnDispWorld.SetActive( true );
            m_SendBtnDispNormal.SetActive( false );
        }
        else
        {
            m_SendBtnDispWorld.SetActive( false );
            m_SendBtnDispNormal.SetActive( true );
        }
    }

    /// <summary>
    /// Shows a tab and moves the selected-button state to it without a click. Index is used
    /// directly as the tabBtnGroups index, so it must be 0 to 3.
    /// </summary>
    void SyncTabGroupIndex( TabIndex index )
    {
        ShowTabAs( index );

        // 正常选中
        if ( tabBtnGroups[ (int)( index ) ].gameObject != m_CurSelTabGO )
        {
            UIBaseState btnState = tabBtnGroups[ (int)( index ) ].GetComponent<UIBaseState>();
            if ( btnState != null ) btnState.SetState(true);

            if ( m_CurSelTabGO != null )
            {
                btnState = m_CurSelTabGO.GetComponent<UIBaseState>();
                if ( btnState != null ) btnState.SetState(false);
            }

            m_CurSelTabGO = tabBtnGroups[ (int)( index ) ].gameObject;
        }
    }

    // 默认私聊对象改变
    void OnPrivateTargetChange()
    {
        // No target gives a prompt to choose one. If the private chat player list is also empty, a
        // different "none" text is used.
        if (ssChatData.Instance.m_CurrentPrivateTarget == null)
        {
            curPrivateNameLabel.text = Localization.instance.Get("Chat_Private_Choose");
            if(ssChatData.Instance.m_PrivateChatPlayerList.Count == 0)
            {
                curPrivateNameLabel.text = Localization.instance.Get("Chat_Private_Choose_None");
            }

        }
        else
        {
            curPrivateNameLabel.text = ssChatData.Instance.m_CurrentPrivateTarget.nickName;
        }
    }

    // 选择频道
    void OnChannelChoose()
    {
        // Toggles the channel chooser on or off.
        if (chooseChannelPanel == null)
        {
            return;
        }
        chooseChannelPanel.gameObject.SetActive(!chooseChannelPanel.gameObject.activeSelf);
    }

    // 选择私聊对象
    void OnPrivateChoose()
    {
        // Toggles the private-target chooser through its own Show and Hide.
        if (choosePriavatePanel == null)
        {
            return;
        }

        if (choosePriavatePanel.gameObject.activeSelf)
        {
            choosePriavatePanel.Hide();
        }
        else
        {
            choosePriavatePanel.Show();
        }
    }
   
    // 显示表情
    void OnShowEmoticon()
    {
        emoticonPanel.Show();
    }

    // 显示选择弹层 
    void OnPlayerNameClick( GameObject go )
    {
        // The name label's world position becomes the anchor for the option menu.
        Vector3 showAsPos = new Vector3( go.transform.position.x, go.transform.position.y, go.transform.position.z );

        // The clicked label sits inside a record item. The record is found by searching upward
        // through the parents.
        UIChatRecordTextItem textItem = go.GetComponentInParent< UIChatRecordTextItem >();
        if ( textItem != null )
        {
            ChatRecord clickRecord = textItem.GetRecordData();
            // 是否是自己
            bool isCanOption = false;

            // isCanOption is true only for the player's own records, except own private messages
            // in the private channel. It is passed as ShowOrHide's second argument.
            if ( clickRecord.isSelfRecord )
            {
                isCanOption = true;
                if ( clickRecord.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
                    clickRecord.channel == Protocol.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE )
                {
                    isCanOption = false;
                }
            }


            playerClickMenuPanel.ShowOrHide( true, isCanOption );
            playerClickMenuPanel.SetMenuBasePosition( showAsPos );

            // Kept so that the option handlers below know which record's player to act on.
            m_CurSelChatRecordData = clickRecord;
        }
    }


    // 私聊
    void OnRequestPrivateChat()
    {
        // For the player's own private message in the private channel the sender is the player, so
        // the other party is the receiver. That rule is repeated in every option handler below.
        playerClickMenuPanel.ShowOrHide( false, false );


        if ( m_CurSelChatRecordData != null )
        {
            uint senderId = m_CurSelChatRecordData.senderId;
            string senderName = m_CurSelChatRecordData.senderName;
            if ( m_CurSelChatRecordData.isSelfRecord &&
                m_CurSelChatRecordData.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
                m_CurSelChatRecordData.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE)
            {
                senderId = m_CurSelChatRecordData.receiverId;
                senderName = m_CurSelChatRecordData.receiverName;
            }

            PrivateChatPlayerInfo chatInfo = new PrivateChatPlayerInfo();
            chatInfo.uid = senderId;
            chatInfo.nickName = senderName;

            // Sets the chosen player as the private target and switches sending to private. Both
            // changes come back to this panel through the subscribed events.
            ssChatData.Instance.CheckToSetCurrentPrivateTarget(chatInfo);
            ssChatData.Instance.SetCurrentSendChannel(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE);
        }
    }

    // 查看圣仔资料
    void OnRequestPlayerDetail()
    {
        if ( m_CurSelChatRecordData != null )
        {
            uint senderId = m_CurSelChatRecordData.senderId;
            if ( m_CurSelChatRecordData.isSelfRecord &&
                m_CurSelChatRecordData.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
                m_CurSelChatRecordData.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE)
            {
                senderId = m_CurSelChatRecordData.receiverId;
            }

            // Opened from PLAYER_INFO, the player-info menu gets m_PostOpenFrom and the chat is
            // not reopened afterwards. Otherwise it gets m_OpenFrom and ViewGarage is told to
            // reopen chat.
            if ( m_OpenFrom != ViewGarage.UIState.PLAYER_INFO )
            {
                MenuPlayerInfo.Instance.Open( senderId, m_OpenFrom );
                ViewGarage.Instance.m_OpenChatAfterSetState = true;
            }
            else
            {
                MenuPlayerInfo.Instance.Open( senderId, m_PostOpenFrom );
                ViewGarage.Instance.m_OpenChatAfterSetState = false;
            }
        }
    }

    // 屏蔽
    void OnRequestShield()
    {
        // Asks for confirmation first, with the target's name in the message. The real shield is
        // added in OnShieldOk.
        if ( m_CurSelChatRecordData != null )
        {
            uint senderId = m_CurSelChatRecordData.senderId;
            string senderName = m_CurSelChatRecordData.senderName;
            if ( m_CurSelChatRecordData.isSelfRecord &&
                m_CurSelChatRecordData.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
                m_CurSelChatRecordData.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE)
            {
                senderId = m_CurSelChatRecordData.receiverId;
                senderName = m_CurSelChatRecordData.receiverName;
            }

		playerClickMenuPanel.ShowOrHide(false, false);
        
        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(OnShieldOk), null,
            string.Format(Localization.instance.Get("Chat_Should_Shield"), senderName));
        }
    }

    /// <summary>
    /// The OK callback receives no arguments, so the target is worked out again from
    /// m_CurSelChatRecordData.
    /// </summary>
    void OnShieldOk()
    {
	
        playerClickMenuPanel.ShowOrHide(false, false);

        if (m_CurSelChatRecordData != null)
        {
            uint senderId = m_CurSelChatRecordData.senderId;
            string senderName = m_CurSelChatRecordData.senderName;
            if (m_CurSelChatRecordData.isSelfRecord &&
                m_CurSelChatRecordData.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
                m_CurSelChatRecordData.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE)
            {
                senderId = m_CurSelChatRecordData.receiverId;
                senderName = m_CurSelChatRecordData.receiverName;
            }

            // 增加屏蔽记录
            ChatShieldData.AddNewPlayer(new ChatShieldData.ShieldPlayerInfo 
                { uid = senderId, 
                  startTimestampSec = ssUtil.GetCurrentServerTimeUint(), 
                  shieldTimeSec = (uint)ssChatData.GetCommonConfIntVal(SSRes.CHAT_COMM_CONF.eChat_Shield_Time) });
        }
    }


    // 加好友
    void OnRequestAddFriend()
    {
        // The option menu is hidden before the null check, so it closes even when no record is
        // selected.
        playerClickMenuPanel.ShowOrHide( false, false );

        if ( m_CurSelChatRecordData == null )
            return;

        uint senderId = m_CurSelChatRecordData.senderId;
        if ( m_CurSelChatRecordData.isSelfRecord &&
            m_CurSelChatRecordData.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
            m_CurSelChatRecordData.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE )
        {
            senderId = m_CurSelChatRecordData.receiverId;
        }

        ssFriendData.AddFriend( senderId );
    }

    void ResponseGetPlayerInfo( CSMsgResult result, CSMsg msg )
    {
    }

    // 举报
    void OnRequestReport()
    {
        // Opens the report panel for the selected player, using the same sender or receiver choice
        // as the other handlers.
        if (m_CurSelChatRecordData != null)
        {
            uint senderId = m_CurSelChatRecordData.senderId;
            if (m_CurSelChatRecordData.isSelfRecord &&
                m_CurSelChatRecordData.msgType == Protocol.CHAT_MSG_TYPE.CHAT_MSG_TYPE_PRIVATE &&
                m_CurSelChatRecordData.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE)
            {
                senderId = m_CurSelChatRecordData.receiverId;
            }

            playerClickMenuPanel.ShowOrHide(false, false);
			
			m_ReportPanel.ShowPanel( senderId );
        }
    }

    // 系统返回的发送玩家将会在管理员聊天/私聊中显示
    public CHAT_CHANNEL_TYPE GetSysTipSendChannel()
    {
        // Gives the channel that local error tips go to: the visible tab's channel, or world for
        // Composite and None.
        if ( m_CurrentChannelTab == TabIndex.WorldTab )
        {
            return CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD;
        }
        else if ( m_CurrentChannelTab == TabIndex.MotorcadeTab )
        {
            return CHAT_CHANNEL_TYPE.CHAT_CHANNEL_MOTORCADE;
        }
        else if ( m_CurrentChannelTab == TabIndex.PrivateTab )
        {
            return CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE;
        }

        return CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD;
    }

    // 是否允许发送
    bool CanSend()
    {
        // Tips use the visible tab's channel rather than the send channel, so they appear in the
        // list the user is viewing.
        CHAT_CHANNEL_TYPE sysRecChannel = GetSysTipSendChannel();
        SSRes.ChatChannelConf channelConf = ssChatData.GetChannelConf(ssChatData.Instance.m_CurrentSendChannel);
        // With no channel config, the open and level checks are skipped. A closed channel fails
        // without any tip.
        if (channelConf != null)
        {
            // 频道开放不
            if (channelConf.bIsOpen == 0)
            {
                return false;
            }
            // 等级检查
            if (ssPlayerInfo.Level < channelConf.wLimitLevel)
            {

                ssChatData.Instance.SendLocalSysTipRecord(sysRecChannel,
                    string.Format(Localization.instance.Get("Chat_Send_Err_Level_Limit"), channelConf.wLimitLevel));
                return false;
            }

        }

        // 字数
        if (string.IsNullOrEmpty( chatInput.text))
        {
            ssChatData.Instance.SendLocalSysTipRecord(sysRecChannel, Localization.instance.Get("Chat_Send_Err_Empty"));
            return false;
        }

        if (ssChatData.Instance.m_CurrentSendChannel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE && ssChatData.Instance.m_CurrentPrivateTarget == null)
        {
            ssChatData.Instance.SendLocalSysTipRecord(sysRecChannel, Localization.instance.Get("Chat_Send_Err_No_Target"));
            return false;
        }

        // An empty speaker count in the world channel offers to buy more. OK leads to
        // ShowBuySpeaker instead of showing a tip.
        if ( ssChatData.Instance.m_CurrentSendChannel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD  &&
            ssChatData.m_SpeakerCnt == 0 )
        {
            MenuPopUp.Create( MenuPopUp.eStyle.OkCancel, ShowBuySpeaker, null, Localization.instance.Get( "Chat_Send_Speaker_Lack" ) );

            return false;
        }

        // GetLeftSendCD is called again to format the message with the remaining cooldown.
        if (ssChatData.Instance.GetLeftSendCD() > 0)
        {
            ssChatData.Instance.SendLocalSysTipRecord(sysRecChannel, 
                string.Format(Localization.instance.Get("Chat_Err_CD"), ssChatData.Instance.GetLeftSendCD()));
            return false;
        }

        if (ssChatData.Instance.m_CurrentSendChannel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_MOTORCADE)
        {
            // Motorcade sending needs guild info with a non-zero guild ID.
            if (ssMotorcadeData.m_MyGuildInfo == null ||
                ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwGuildID == 0)
            {
                ssChatData.Instance.SendLocalSysTipRecord(sysRecChannel, Localization.instance.Get("Chat_No_Motorcade"), ChatRecordLocalType.NoJoinMotocade);
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The input is not cleared here. OnSendSuccess clears it once the server confirms.
    /// </summary>
    void OnSend()
    {
        if ( !CanSend() )
        {
            return;
        }

        ChatSendInfo sendInfo = new ChatSendInfo();
        sendInfo.channel = ssChatData.Instance.m_CurrentSendChannel;

        // Receiver fields are filled only for the private channel. CanSend has already rejected a
        // private send with no target.
        if (sendInfo.channel == CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE &&
            ssChatData.Instance.m_CurrentPrivateTarget != null)
        {
            sendInfo.receiverId = ssChatData.Instance.m_CurrentPrivateTarget.uid;
            sendInfo.receiverName = ssChatData.Instance.m_CurrentPrivateTarget.nickName;
        }
        
        sendInfo.textContent = chatInput.text;

        ssChatData.Instance.RequestChatMsg(sendInfo);
    }

    /// <summary>
    /// Re-reads the speaker count and clears the input after each confirmed send.
    /// </summary>
    void OnSendSuccess(CSResSendChatInfo rsp)
    {
        RefreshSpeakerNum();

        chatInput.text = string.Empty;

        // 提示切换频道发送
        if ( ( m_CurrentChannelTab == TabIndex.WorldTab && ssChatData.Instance.m_CurrentSendChannel != CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD ) ||
            ( m_CurrentChannelTab == TabIndex.MotorcadeTab && ssChatData.Instance.m_CurrentSendChannel != CHAT_CHANNEL_TYPE.CHAT_CHANNEL_MOTORCADE ) ||
            ( m_CurrentChannelTab == TabIndex.PrivateTab && ssChatData.Instance.m_CurrentSendChannel != CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE ) )
        {
            MenuPopTips.ShowTips( Localization.instance.Get( "Chat_Send_OK_But_Switch" ), 2 );
        }
    }

}
