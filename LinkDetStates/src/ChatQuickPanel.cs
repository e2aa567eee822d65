using System.Collections.Generic;
using UnityEngine;
using Protocol;

/// <summary>
/// The chat strip of the lobby's main screen: shows the newest message of the composite channel,
/// marks unread world/private messages, and opens the full ChatPanel when clicked.
/// </summary>
public class ChatQuickPanel : MenuComponent<ChatQuickPanel>
{
    public UIEventListener openChatBtn;
    public UIChatRecordTextItem lastRecordItem;
    public GameObject newMsgRedPoint;

    /// <summary>
    /// The subscription is only made if ssChatData.Instance already exists when Awake runs.
    /// OnDestroy removes it so a destroyed panel is never called back.
    /// </summary>
    void Awake()
    {
        if (openChatBtn != null)
        {
            openChatBtn.onClick = OnOpenChat;
        }
        if (ssChatData.Instance != null)
        {
            ssChatData.Instance.NewMsgEvent += OnNewMsgReceived;
        }
    }

    void OnDestroy()
    {
        if (ssChatData.Instance != null)
        {
            ssChatData.Instance.NewMsgEvent -= OnNewMsgReceived;
        }
    }

    public override void RebuildWidget()
    {
        ChatRecord last = null;
        if (ssChatData.Instance != null)
        {
            List<ChatRecord> records = ssChatData.Instance.GetCompositeChatRecordList();
            if (records != null && records.Count > 0)
            {
                // The newest message of the composite channel is the last one in the list.
                last = records[records.Count - 1];
            }
        }
        // Passing null hides the item, so an empty or missing list clears the strip.
        ShowRecord(last);
        RefreshRedPoint();
    }

    void OnNewMsgReceived(ChatRecord record)
    {
        // The received record is shown as it is; the list is not read again.
        ShowRecord(record);
        RefreshRedPoint();
    }

    void ShowRecord(ChatRecord record)
    {
        if (lastRecordItem == null)
        {
            return;
        }
        bool show = record != null;
        // SetActive is called only when the state actually changes.
        if (lastRecordItem.gameObject.activeSelf != show)
        {
            lastRecordItem.gameObject.SetActive(show);
        }
        if (show)
        {
            lastRecordItem.Refresh(record);
        }
    }

    void RefreshRedPoint()
    {
        if (newMsgRedPoint == null)
        {
            return;
        }
        // Only the world and private channels light the red point. Unread messages in other
        // channels never do.
        bool hasNew = ssChatData.GetChannelNewMsgCnt(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_WORLD) > 0
            || ssChatData.GetChannelNewMsgCnt(CHAT_CHANNEL_TYPE.CHAT_CHANNEL_PRIVATE) > 0;
        newMsgRedPoint.SetActive(hasNew);
    }

    void OnOpenChat(GameObject go)
    {
        if (ViewGarage.Instance == null)
        {
            return;
        }
        ChatPanel chatPanel = MenuComponent<ChatPanel>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Chat/ChatPanel", true);
        if (chatPanel != null)
        {
            chatPanel.SetOpenFrom(ViewGarage.m_CurrentUIState);
            chatPanel.Visable(true);
        }
    }
}
