using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Chat payload of NtyChatInfo, chosen by its bChannel (CHAT_CHANNEL_TYPE).</summary>
public class ChatInfoNtyUnion
{
	/// <summary>
	/// Only the member chosen by the selector is used, and the others may stay null.
	/// </summary>
	public WorldChatInfo stWorldChatInfo;
	public PrivateChatInfo stPrivateChatInfo;
	public GuildChatInfo stGuildChatInfo;

	public ChatInfoNtyUnion()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Allocates only the selected member, and CHANNEL_MOTORCADE selects stGuildChatInfo. Any other
	/// selector allocates nothing and returns TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType construct(long selector)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_WORLD) == selector)
		{
			stWorldChatInfo = new WorldChatInfo();
			iRet = stWorldChatInfo.construct();
			return iRet;
		}
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE) == selector)
		{
			stPrivateChatInfo = new PrivateChatInfo();
			iRet = stPrivateChatInfo.construct();
			return iRet;
		}
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE) == selector)
		{
			stGuildChatInfo = new GuildChatInfo();
			iRet = stGuildChatInfo.construct();
			return iRet;
		}
		return iRet;
	}

	public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The member is created on demand, so a union that was never constructed can still be
		// packed.
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_WORLD) == selector)
		{
			if (null == stWorldChatInfo)
			{
				stWorldChatInfo = new WorldChatInfo();
			}
			iRet = stWorldChatInfo.pack(ref destBuf, cutVer);
			return iRet;
		}
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE) == selector)
		{
			if (null == stPrivateChatInfo)
			{
				stPrivateChatInfo = new PrivateChatInfo();
			}
			iRet = stPrivateChatInfo.pack(ref destBuf, cutVer);
			return iRet;
		}
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE) == selector)
		{
			if (null == stGuildChatInfo)
			{
				stGuildChatInfo = new GuildChatInfo();
			}
			iRet = stGuildChatInfo.pack(ref destBuf, cutVer);
			return iRet;
		}
		// An unknown selector writes nothing yet still reports success, so the reader must use the
		// same selector.
		return iRet;
	}

	public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Unpack creates the member if needed, so it can fill a freshly made union.
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_WORLD) == selector)
		{
			if (null == stWorldChatInfo)
			{
				stWorldChatInfo = new WorldChatInfo();
			}
			iRet = stWorldChatInfo.unpack(ref srcBuf, cutVer);
			return iRet;
		}
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE) == selector)
		{
			if (null == stPrivateChatInfo)
			{
				stPrivateChatInfo = new PrivateChatInfo();
			}
			iRet = stPrivateChatInfo.unpack(ref srcBuf, cutVer);
			return iRet;
		}
		if ((long)(CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE) == selector)
		{
			if (null == stGuildChatInfo)
			{
				stGuildChatInfo = new GuildChatInfo();
			}
			iRet = stGuildChatInfo.unpack(ref srcBuf, cutVer);
			return iRet;
		}
		return iRet;
	}
}
}
