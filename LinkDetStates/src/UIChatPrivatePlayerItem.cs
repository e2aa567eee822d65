/*
 * Holds the private chat player info given to this item so it can be read back later.
 */
using UnityEngine;

public class UIChatPrivatePlayerItem : MonoBehaviour
{
    private PrivateChatPlayerInfo playerInfo;

    public void SetPlayerInfo(PrivateChatPlayerInfo info)
    {
        this.playerInfo = info;
    }

    public PrivateChatPlayerInfo GetPlayerInfo()
    {
        return playerInfo;
    }
}
