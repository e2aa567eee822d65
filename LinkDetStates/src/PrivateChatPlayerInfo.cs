/// <summary>
/// A private chat partner.
/// </summary>
public class PrivateChatPlayerInfo
{
    public uint uid;
    public string nickName;
}
