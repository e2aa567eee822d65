using Protocol;

/// <summary>
/// What the player sends: channel, text and, for private chat, the receiver.
/// </summary>
public class ChatSendInfo
{
    public CHAT_CHANNEL_TYPE channel;
    public string textContent;
    public uint receiverId;
    public string receiverName;
}
