using System;

/// <summary>
/// A chat line announcing a motorcade red packet.
/// </summary>
public class ChatRedPacketRecord : ChatRecord
{
    public UInt64 redPacketId;
}
