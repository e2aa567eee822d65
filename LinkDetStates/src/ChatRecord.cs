using Protocol;

/// <summary>
/// One line of chat as the chat panel shows it: from the server, or made locally (own echo,
/// system tip).
/// </summary>
public class ChatRecord
{
    public bool isLocalMade;
    public ChatRecordLocalType localMadeType;
    public CHAT_MSG_TYPE msgType;
    public CHAT_CHANNEL_TYPE channel;
    public uint senderId;
    public string senderName;
    public uint receiverId;
    public string receiverName;
    public uint motorcadeId;
    public string motorcadeName;
    public uint motorcadeRank;
    public string textContent;
    public uint createTime;

    /// <summary>
    /// Sent by the local player.
    /// </summary>
    public bool isSelfRecord
    {
        get { return senderId != 0 && senderId == ssPlayerInfo.ID; }
    }
}
