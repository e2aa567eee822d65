/*
 * Keeps the client-side chat state: per-channel and combined record caches with size caps, the
 * channel and common settings tables, unread counts, send cooldowns, the world speaker count and
 * the private-chat partner list. Settings tables load lazily on first lookup, from LoadDataLocal
 * or, when that reports false, from bundled resources. Sending goes RequestChatMsg, then
 * SendChatMsg2Network, which remembers the request in m_LastSendInfo, then ResponseChatMsg, which
 * reads it back. Incoming notices pass through HandleChatMsgNTF, which builds a record, drops
 * shielded senders, caches it, counts it as unread and raises NewMsgEvent. Most state is static
 * while the events live on the instance that Instance returns, so Reset must run before the caches
 * and counters are used.
 */
using System;
using System.Collections.Generic;
using SSRes;
using UnityEngine;
using UnityEngine.Events;
using Protocol;

public class ssChatData
{
	/// <summary>
	/// Each channel's list is trimmed to that channel's wCacheCnt, and the composite list holds
	/// records of every channel in arrival order, trimmed to the common total-cache setting; both
	/// are filled only by AddToChannelCacheList.
	/// </summary>
	public static Dictionary<CHAT_CHANNEL_TYPE, List<ChatRecord>> m_RecordDict = new Dictionary<CHAT_CHANNEL_TYPE, List<ChatRecord>>();
	public static List<ChatRecord> m_CompositeRecordList = new List<ChatRecord>(); 

	// common chat config
	public static Dictionary<CHAT_CHANNEL_TYPE, ChatChannelConf> m_ChannelConfDict = new Dictionary<CHAT_CHANNEL_TYPE, ChatChannelConf>();
	public static List<ChatCommonConf> m_CommonConfList = new List<ChatCommonConf>();
	
	// chat info
	public static ChatSendInfo m_LastSendInfo = null;

	// real time
	public CHAT_CHANNEL_TYPE m_CurrentSendChannel;
	public static int m_SpeakerCnt = 0;
	public List<PrivateChatPlayerInfo> m_PrivateChatPlayerList = new List<PrivateChatPlayerInfo>();
	public PrivateChatPlayerInfo m_CurrentPrivateTarget = null;
	/// <summary>
	/// Server time of the last send on each channel; GetLeftSendCD measures the cooldown from it.
	/// </summary>
	public static Dictionary<CHAT_CHANNEL_TYPE, int> m_LastSendTimeDict = new Dictionary<CHAT_CHANNEL_TYPE, int>();

	// new msg
	public static Dictionary<CHAT_CHANNEL_TYPE, int> m_NewMsgCntDict = new Dictionary<CHAT_CHANNEL_TYPE, int>();
	public event UnityAction<ChatRecord> NewMsgEvent;
	public event UnityAction OnPrivateTargetChange;
	public event UnityAction OnCurrentChannelChange;
	public event UnityAction<CSResSendChatInfo> OnSendSuccess;
	public event UnityAction<CSResSendChatInfo> OnSendError;
	public event UnityAction OnWorldSpeakerCntChange;
	/// <summary>
	/// Returns null when no game object exists yet, so static helpers that raise events through it
	/// need ssGame.Instance to be set.
	/// </summary>
	public static ssChatData Instance
	{
		get
		{
			if (ssGame.Instance == null)
			{
				return null;
			}
			
			return ssGame.Instance.m_ChatData;
		}
	}

	/// <summary>
	/// Replaces the record caches, send times and unread counts with fresh containers, pre-seeded
	/// with one empty entry per channel value, so the indexers used elsewhere find every channel.
	/// </summary>
	public static void ResetAllRecordList()
	{
		if (m_CompositeRecordList != null)
		{
			m_CompositeRecordList.Clear();
			m_CompositeRecordList = null;
		}
		
		if (m_RecordDict != null)
		{
			m_RecordDict.Clear();
			m_RecordDict = null;
		}

		if (m_LastSendTimeDict != null)
		{
			m_LastSendTimeDict.Clear();
			m_LastSendTimeDict = null;
		}

		if (m_NewMsgCntDict != null)
		{
			m_NewMsgCntDict.Clear();
			m_NewMsgCntDict = null;
		}

		m_CompositeRecordList = new List<ChatRecord>();
		m_RecordDict = new Dictionary<CHAT_CHANNEL_TYPE, List<ChatRecord>>();
		m_LastSendTimeDict = new Dictionary<CHAT_CHANNEL_TYPE, int>();
		m_NewMsgCntDict = new Dictionary<CHAT_CHANNEL_TYPE, int>();
		// Distinct drops enum members that share a numeric value; without it Dictionary.Add would
		// throw on the repeated key.
		Array valueArray = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Distinct(Enum.GetValues<CHAT_CHANNEL_TYPE>()));

		for (int i = 0; i < valueArray.Length; ++i)
		{
			m_RecordDict.Add((CHAT_CHANNEL_TYPE)valueArray.GetValue(i), new List<ChatRecord>());
			m_LastSendTimeDict.Add((CHAT_CHANNEL_TYPE)valueArray.GetValue(i), 0);
			m_NewMsgCntDict.Add((CHAT_CHANNEL_TYPE)valueArray.GetValue(i), 0);
		}
	}
	
	/// <summary>
	/// A null buffer keeps the previous list; any other buffer replaces it, and a parse that yields
	/// null leaves the list empty.
	/// </summary>
	public static void FillCommonConfig(byte[] data)
	{
		if (data != null)
		{
			m_CommonConfList = new List<ChatCommonConf>();
			ChatCommonConf[] confArray = ResourceManager.GetTDRData<ChatCommonConf>(data);
			
			if (confArray != null)
			{
				for(int i=0;i<confArray.Length;++i)
				{
					m_CommonConfList.Add(confArray[i]);
				}
			}
		}
	}
	
	/// <summary>
	/// When LoadDataLocal reports false, the bundled LocalConfig/ChatCommonConf asset is parsed
	/// instead and unloaded after.
	/// </summary>
	public static void LoadChatCommonConf()
	{
		bool netReady = ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.ChatCommonConf);
		if (!netReady)
		{
			TextAsset txt = (TextAsset)(Resources.Load("LocalConfig/ChatCommonConf"));
			FillCommonConfig(txt.bytes);
			Resources.UnloadAsset(txt);
		}
	}

	/// <summary>
	/// Entries are keyed by wChannelType through Add, so two rows for the same channel in the data
	/// throw.
	/// </summary>
	public static void FillChannelConfig(byte[] data)
	{
		if (data != null)
		{
			m_ChannelConfDict = new Dictionary<CHAT_CHANNEL_TYPE, ChatChannelConf>();
			ChatChannelConf[] confArray = ResourceManager.GetTDRData<ChatChannelConf>(data);
			
			if (confArray != null)
			{
				for(int i=0;i<confArray.Length;++i)
				{
					m_ChannelConfDict.Add((CHAT_CHANNEL_TYPE)confArray[i].wChannelType, confArray[i]);
				}
			}
		}
	}

	public static void LoadChannelConf()
	{
		bool netReady = ssPlayerProfile.Instance.LoadDataLocal(ssPlayerProfile.NetTaskType.ChatChannelConf);
		if (!netReady)
		{
			TextAsset txt = (TextAsset)(Resources.Load("LocalConfig/ChatChannelConf"));
			FillChannelConfig(txt.bytes);
			Resources.UnloadAsset(txt);
		}
	}

	/// <summary>
	/// Loads the channel table on first use when it is empty; returns null for a channel with no
	/// row.
	/// </summary>
	public static ChatChannelConf GetChannelConf(CHAT_CHANNEL_TYPE type)
	{
		if(m_ChannelConfDict.Count == 0)
		{
			LoadChannelConf();
		}
		
		ChatChannelConf channelConf = null;
		m_ChannelConfDict.TryGetValue(type, out channelConf);
		return channelConf;
	}

	/// <summary>
	/// Order matters: the caches are rebuilt before the settings reload, and the one-time
	/// private-chat notice flag is cleared so the tip can show again.
	/// </summary>
	public void Reset()
	{
		ResetAllRecordList();
		LoadChatCommonConf();
		LoadChannelConf();

		m_LastSendInfo = null;
		m_CurrentSendChannel = CHAT_CHANNEL_TYPE.CHANNEL_WORLD;
		m_PrivateChatPlayerList = new List<PrivateChatPlayerInfo>();
		m_CurrentPrivateTarget = null;
		m_SpeakerCnt = 0;

		m_HasPrivateFirstNotice = false;
	}

	public static void LoadShieldList()
	{
		ChatShieldData.LoadShieldList(ssPlayerInfo.ID);
		ChatShieldData.RefreshList();
	}

	/// <summary>
	/// Channels other than world, motorcade and private get an empty name.
	/// </summary>
	public static string GetChannelShowName(CHAT_CHANNEL_TYPE channel)
	{
		string commonStr = string.Empty;

		switch (channel)
		{
			case CHAT_CHANNEL_TYPE.CHANNEL_WORLD:
			{
				commonStr = Localization.instance.Get("Chat_Channel_World");
				break;
			}

			case CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE:
			{
				commonStr = Localization.instance.Get("Chat_Channel_Motorcade");
				break;
			}

			case CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE:
			{
				commonStr = Localization.instance.Get("Chat_Channel_Private");
				break;
			}
		}

		return commonStr;
	}

	/// <summary>
	/// Static, but the change event is raised on Instance, so this fails if no game object exists.
	/// </summary>
	public static void SetSpeakerCnt(int newVal)
	{
		m_SpeakerCnt = newVal;

		if (null != Instance.OnWorldSpeakerCntChange)
		{
			Instance.OnWorldSpeakerCntChange();
		}
	}

	/// <summary>
	/// Adds every channel's unread count; each key must be present, which ResetAllRecordList
	/// guarantees.
	/// </summary>
	public static uint GetAllChannelNewMsgCnt()
	{
		uint sum = 0;

		Array valueArray = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Distinct(Enum.GetValues<CHAT_CHANNEL_TYPE>()));
		for (int i = 0; i < valueArray.Length; ++i)
		{
			sum += (uint)(m_NewMsgCntDict[(CHAT_CHANNEL_TYPE)valueArray.GetValue(i)]);
		}

		return sum;
	}

	/// <summary>
	/// Logs and returns 0 for a channel missing from the dictionary instead of throwing.
	/// </summary>
	public static uint GetChannelNewMsgCnt(CHAT_CHANNEL_TYPE channel)
	{
		if (!m_NewMsgCntDict.ContainsKey(channel))
		{
			ssLogger.LogWarning("chat data m_NewMsgCntDict contain notFoundKey :channel =" + channel);
			return 0;
		}

		return (uint)m_NewMsgCntDict[channel];
	}

	public static void CleanNewMsgCnt(CHAT_CHANNEL_TYPE channel)
	{
		m_NewMsgCntDict[channel] = 0;
	}

	/// <summary>
	/// Plain GetValues is enough here because assigning through the indexer tolerates repeated
	/// values.
	/// </summary>
	public static void CleanAllChannelNewMsgCnt()
	{
		Array valueArray = Enum.GetValues(typeof(CHAT_CHANNEL_TYPE));
		for (int i = 0; i < valueArray.Length; ++i)
		{
			m_NewMsgCntDict[(CHAT_CHANNEL_TYPE)valueArray.GetValue(i)] = 0;
		}
	}

	/// <summary>
	/// Clamped so the count never goes below 0; listeners are notified even when the value did not
	/// change.
	/// </summary>
	public void ReduceSpeakerCnt()
	{
		--m_SpeakerCnt;

		if (m_SpeakerCnt <= 0)
		{
			m_SpeakerCnt = 0;
		}

		if (null != OnWorldSpeakerCntChange)
		{
			OnWorldSpeakerCntChange();
		}
	}

	public void SetCurrentPrivateTarget(PrivateChatPlayerInfo privatePlayer)
	{
		m_CurrentPrivateTarget = privatePlayer;

		if (null != OnPrivateTargetChange)
		{
			OnPrivateTargetChange();
		}
	}

	public List<PrivateChatPlayerInfo> GetPrivatePlayers()
	{
		return m_PrivateChatPlayerList;
	}

	/// <summary>
	/// Evicts from the front (oldest) until there is room under the configured limit. Example:
	/// limit 5 and 5 entries, so one removal, then the add gives 5 again. If the evicted entry is
	/// the current target, the target is cleared first. When the limit entry is missing, the lookup
	/// gives -1, the condition holds for any count, and the list is emptied before the add.
	/// </summary>
	public void AddPrivatePlayer(PrivateChatPlayerInfo privatePlayer)
	{
		while (m_PrivateChatPlayerList.Count >= GetCommonConfIntVal(SSRes.CHAT_COMM_CONF.CHAT_COMM_CONF_PRIVATE_USER_CNT_LIMIT)
			&& m_PrivateChatPlayerList.Count > 0)
		{
			if (m_CurrentPrivateTarget != null && m_CurrentPrivateTarget.uid == m_PrivateChatPlayerList[0].uid)
			{
				SetCurrentPrivateTarget(null);
			}
			m_PrivateChatPlayerList.RemoveAt(0);
		}
		
		m_PrivateChatPlayerList.Add(privatePlayer);
	}

	/// <summary>
	/// Null input and re-selecting the current target do nothing; otherwise the target switches and
	/// the player is appended only if its uid is not already listed.
	/// </summary>
	public void CheckToSetCurrentPrivateTarget(PrivateChatPlayerInfo privatePlayer)
	{
		if (privatePlayer == null)
		{
			return;
		}
		
		if (m_CurrentPrivateTarget != null && m_CurrentPrivateTarget.uid == privatePlayer.uid)
		{
			return;
		}
		
		SetCurrentPrivateTarget(privatePlayer);
		
		for (int i = 0; i < m_PrivateChatPlayerList.Count; ++i)
		{
			if (m_PrivateChatPlayerList[i].uid == privatePlayer.uid)
			{
				return;
			}
		}
		
		AddPrivatePlayer(privatePlayer);
	}
	
	public void SetCurrentSendChannel(CHAT_CHANNEL_TYPE channel)
	{
		m_CurrentSendChannel = channel;

		if (null != OnCurrentChannelChange)
		{
			OnCurrentChannelChange();
		}
	}
	
	/// <summary>
	/// Loads the common table on first use, then scans it linearly for the matching dwID; returns
	/// -1 when the list is null or has no such entry.
	/// </summary>
	public static int GetCommonConfIntVal(CHAT_COMM_CONF commonConfDefine)
	{
		if (m_CommonConfList != null)
		{
			if (m_CommonConfList.Count == 0)
			{
				LoadChatCommonConf();
			}

			for (int i = 0; i < m_CommonConfList.Count; ++i)
			{
				if (m_CommonConfList[i].dwID == (long)(commonConfDefine))
				{
					return m_CommonConfList[i].iIntVal;
				}
			}
		}
		
		return -1;
	}

	/// <summary>
	/// Same lookup as GetCommonConfIntVal, returning the UTF-8 decoded string, or empty when not
	/// found.
	/// </summary>
	public static string GetCommonConfStringVal(CHAT_COMM_CONF commonConfDefine)
	{
		if (m_CommonConfList != null)
		{
			if (m_CommonConfList.Count == 0)
			{
				LoadChatCommonConf();
			}
			
			for(int i=0;i<m_CommonConfList.Count;++i)
			{
				if(m_CommonConfList[i].dwID == (long)(commonConfDefine))
				{
					return StringUtility.UTF8BytesToString(ref m_CommonConfList[i].szStrVal);
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Returns the live list, so callers see later additions and evictions; null only for a channel
	/// without an entry.
	/// </summary>
	public List<ChatRecord> GetChatRecordList(CHAT_CHANNEL_TYPE channel)
	{
		List<ChatRecord> recordList = null;

		if (m_RecordDict.TryGetValue(channel, out recordList))
		{
			return recordList;
		}
		
		return null;
	}

	public List<ChatRecord> GetCompositeChatRecordList()
	{
		return m_CompositeRecordList;
	}

	/// <summary>
	/// Falls back to 10 when the channel has no settings row.
	/// </summary>
	public static ushort GetChannelMaxCacheNum(CHAT_CHANNEL_TYPE channel)
	{
		if (m_ChannelConfDict.Count == 0)
		{
			LoadChannelConf();
		}

		if (m_ChannelConfDict.ContainsKey(channel))
		{
			return m_ChannelConfDict[channel].wCacheCnt;
		}

		return 10;
	}

	/// <summary>
	/// A record whose channel has no entry is dropped without touching either list. The per-channel
	/// list is trimmed before the composite one, and the same record object goes into both.
	/// </summary>
	public void AddToChannelCacheList(ChatRecord record)
	{
		if (record == null)
		{
			return;
		}

		if (m_RecordDict.ContainsKey(record.channel))
		{
			List<ChatRecord> recordList = m_RecordDict[record.channel];
			
			ushort maxNum = GetChannelMaxCacheNum(record.channel);
			while (recordList.Count >= maxNum && recordList.Count > 0)
			{
				recordList.RemoveAt(0);
			}
			
			recordList.Add(record);

			int maxNumTotal = GetCommonConfIntVal(CHAT_COMM_CONF.CHAT_COMM_CONF_TOTAL_CACHE_NUM);
			while (m_CompositeRecordList.Count >= maxNumTotal && m_CompositeRecordList.Count > 0)
			{
				m_CompositeRecordList.RemoveAt(0);
			}

			m_CompositeRecordList.Add(record);
		}
	}

	/// <summary>
	/// Reads the sender, guild and text fields from the channel-specific part of the notice;
	/// channels other than these three give a record with only type and channel set.
	/// </summary>
	public ChatRecord GenerateChatRecord(CSNtyChatInfo chatInfo)
	{
		ChatRecord record = new ChatRecord();

		record.isLocalMade = false;
		record.msgType = (CHAT_MSG_TYPE)chatInfo.stNtyChatInfo.bMsgType;
		record.channel = (CHAT_CHANNEL_TYPE)chatInfo.stNtyChatInfo.bChannel;

		if (record.channel == CHAT_CHANNEL_TYPE.CHANNEL_WORLD)
		{
			record.senderId = chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.dwSenderUID;
			
			record.senderName = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.szSenderName);

			record.motorcadeId = chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.dwGuildID;
			record.motorcadeName = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.szGuildName);

			record.motorcadeRank = chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.dwGuildRank;

			record.textContent = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.szChatMsg);
			
			record.createTime = chatInfo.stNtyChatInfo.stChatInfo.stWorldChatInfo.dwCreateTime;
			
		}
		else if (record.channel == CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE)
		{
			record.senderId = chatInfo.stNtyChatInfo.stChatInfo.stGuildChatInfo.dwSenderUID;
			
			record.senderName = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stGuildChatInfo.szSenderName);

			// Guild notices may arrive without a sender name, so it is looked up in the guild
			// member cache by sender id; if absent the name stays empty.
			if (string.IsNullOrEmpty(record.senderName))
			{
				// get sender name from motorcade member data
				if (ssMotorcadeData.m_UserNamePortrait.ContainsKey(record.senderId))
				{
					UserNamePortrait playerInfo = ssMotorcadeData.m_UserNamePortrait[record.senderId];
					record.senderName = StringUtility.UTF8BytesToString(ref playerInfo.szName);
				}
			}
			
			// Guild id and name come from the player's own guild info, not from the notice, and no
			// rank is set for this channel.
			record.motorcadeId = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwGuildID;
			record.motorcadeName = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.stBriefInfo.szGuildName);

			record.textContent = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stGuildChatInfo.szChatMsg);

			record.createTime = chatInfo.stNtyChatInfo.stChatInfo.stGuildChatInfo.dwCreateTime;
		}
		else if (record.channel == CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE)
		{
			record.senderId = chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.dwSenderUID;
			
			record.senderName = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.szSenderName);

			record.motorcadeId = chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.dwGuildID;
			record.motorcadeName = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.szGuildName);

			record.motorcadeRank = chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.dwGuildRank;

			record.textContent = StringUtility.UTF8BytesToString(ref chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.szChatMsg);
			
			record.createTime = chatInfo.stNtyChatInfo.stChatInfo.stPrivateChatInfo.dwCreateTime;

			// An incoming message names the player as receiver. An echo of the player's own
			// message takes the receiver from m_LastSendInfo, which must have been set by an
			// earlier send.
			if (record.senderId != ssPlayerInfo.ID)
			{
				record.receiverId = ssPlayerInfo.ID;
				record.receiverName = ssPlayerInfo.NickName;
			} 
			else
			{
				record.receiverId = m_LastSendInfo.receiverId;
				record.receiverName = m_LastSendInfo.receiverName;
			}
		}

		return record;
	}

	/// <summary>
	/// Returns null unless a send has been recorded; the text is the one already stripped of
	/// brackets by RequestChatMsg.
	/// </summary>
	public ChatRecord GenerateSelfMadeChatRecord()
	{
		if (m_LastSendInfo != null)
		{
			ChatRecord record = new ChatRecord();

			record.isLocalMade = true;
			record.localMadeType = ChatRecordLocalType.SelfSend;
			record.msgType = CHAT_MSG_TYPE.CHAT_MSG_TYPE_NORMAL;
			record.channel = m_LastSendInfo.channel;
			record.senderId = ssPlayerInfo.ID;
			record.senderName = ssPlayerInfo.NickName;
			
			// Guild fields are filled only when the player has guild info with a nonzero id;
			// otherwise they are zeroed and emptied.
			if (ssMotorcadeData.m_MyGuildInfo != null && ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwGuildID != 0)
			{
				record.motorcadeId = ssMotorcadeData.m_MyGuildInfo.stBriefInfo.dwGuildID;
				record.motorcadeName = StringUtility.UTF8BytesToString(ref ssMotorcadeData.m_MyGuildInfo.stBriefInfo.szGuildName);
			}
			else
			{
				record.motorcadeId = 0;
				record.motorcadeName = string.Empty;
				record.motorcadeRank = 0;
			}
			
			record.textContent = m_LastSendInfo.textContent;	

			// Stamped with the current server time because no server echo is available for this
			// record.
			record.createTime = ssUtil.GetCurrentServerTimeUint();
			record.receiverId = m_LastSendInfo.receiverId;
			record.receiverName = m_LastSendInfo.receiverName;
			
			return record;
		}
		
		return null;
	}
	
	/// <summary>
	/// Only NoJoinMotocade produces a record; any other type returns null.
	/// </summary>
	public ChatRecord GenerateLocalSysChatRecord(ChatRecordLocalType tipType)
	{
		if (tipType == ChatRecordLocalType.NoJoinMotocade)
		{
			return new ChatRecord()
			{
				isLocalMade = true,
				localMadeType = tipType,
				msgType = CHAT_MSG_TYPE.CHAT_MSG_TYPE_NORMAL,
				channel = CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE,
				textContent = Localization.instance.Get("Chat_No_Motorcade"),
			};
		}
		
		return null;
	}

	public ChatRecord GenerateLocalSysTipRecord(CHAT_CHANNEL_TYPE channel, string content, ChatRecordLocalType localType = ChatRecordLocalType.SelfSend)
	{
		return new ChatRecord()
		{
			isLocalMade = true,
			localMadeType = localType,
			msgType = CHAT_MSG_TYPE.CHAT_MSG_TYPE_SYSTEM_PROMP,
			channel = channel,
			textContent = content,
		};
	}

	/// <summary>
	/// Caches the tip and raises NewMsgEvent but leaves the unread counts unchanged.
	/// </summary>
	public void SendLocalSysTipRecord(CHAT_CHANNEL_TYPE channel, string content, ChatRecordLocalType localType = ChatRecordLocalType.SelfSend)
	{
		ChatRecord record = GenerateLocalSysTipRecord(channel, content, localType);

		AddToChannelCacheList(record);
		if (NewMsgEvent != null)
		{
			NewMsgEvent(record);
		}
	}

	public static bool m_HasPrivateFirstNotice = false;
	/// <summary>
	/// Returns true only on the first call after Reset, then false until the flag is cleared again.
	/// </summary>
	public bool IsNeedToSendPrivateNotice()
	{
		if (!m_HasPrivateFirstNotice)
		{
			m_HasPrivateFirstNotice = true;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Adds the one-time private-chat tip when the first private message from someone else arrives.
	/// </summary>
	public void CheckAndSendTip(ChatRecord record)
	{
		if (record.channel == CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE 
		    && !record.isSelfRecord 
		    && IsNeedToSendPrivateNotice())
		{
			SendLocalSysTipRecord(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE, Localization.instance.Get("Chat_Tip_Private"));
		}
	}

	public static string GetChannelWrapColor(CHAT_CHANNEL_TYPE channel)
	{
		string colorVal = string.Empty;
		ChatChannelConf channelConf = GetChannelConf(channel);
		if (channelConf != null)
		{
			colorVal = StringUtility.UTF8BytesToString(ref channelConf.szTextColor);
		}

		return colorVal;
	}
	
	/// <summary>
	/// Wraps the text in a "[color]...[-]" tag from the channel's szTextColor; example: color
	/// ff0000 and text Hi give [ff0000]Hi[-]. With no color configured the text is returned
	/// unchanged.
	/// </summary>
	public static string WrapChannelColor(string strVal, CHAT_CHANNEL_TYPE channel)
	{
		string result = strVal;
		
		string strColor = GetChannelWrapColor(channel);
		if (!string.IsNullOrEmpty(strColor))
		{
			string strColorBegin = "[" + strColor + "]";
			string strColorEnd = "[-]";
			result = strColorBegin + strVal + strColorEnd;
		}
		
		return result;
	}

	public static string GetNameWrapColor()
	{
		return GetCommonConfStringVal(CHAT_COMM_CONF.CHAT_COMM_CONF_PLAYER_NAME_COLOR);
	}
	
	/// <summary>
	/// Same wrapping as WrapChannelColor, using the common player-name color entry.
	/// </summary>
	public static string WrapPlayerNameColor(string strVal)
	{
		string result = strVal;
		
		string strColor = GetCommonConfStringVal(CHAT_COMM_CONF.CHAT_COMM_CONF_PLAYER_NAME_COLOR);
		if (!string.IsNullOrEmpty(strColor))
		{
			string strColorBegin = "[" + strColor + "]";
			string strColorEnd = "[-]";
			result = strColorBegin + strVal + strColorEnd;
		}
		
		return result;
	}

	public static string GetMotorcadeNameWrapColor()
	{
		return GetCommonConfStringVal(CHAT_COMM_CONF.CHAT_COMM_CONF_MOTORCADE_NAME_COLOR);
	}

	/// <summary>
	/// Same wrapping, using the common motorcade-name color entry.
	/// </summary>
	public static string WrapMotorcadeNameColor(string strVal)
	{
		string result = strVal;
		
		string strColor = GetCommonConfStringVal(CHAT_COMM_CONF.CHAT_COMM_CONF_MOTORCADE_NAME_COLOR);
		if (!string.IsNullOrEmpty(strColor))
		{
			string strColorBegin = "[" + strColor + "]";
			string strColorEnd = "[-]";
			result = strColorBegin + strVal + strColorEnd;
		}
		
		return result;
	}

	public static string GetSysWrapColor()
	{
		return "ffffff";
	}

	/// <summary>
	/// Same wrapping, using the common system-tip color entry from the settings table.
	/// </summary>
	public static string WrapSysTipColor(string strVal)
	{
		string result = strVal;
		
		string strColor = GetCommonConfStringVal(CHAT_COMM_CONF.CHAT_COMM_CONF_SYS_TIP_COLOR);
		if (!string.IsNullOrEmpty(strColor))
		{
			string strColorBegin = "[" + strColor + "]";
			string strColorEnd = "[-]";
			result = strColorBegin + strVal + strColorEnd;
		}
		
		return result;
	}

	/// <summary>
	/// Removing '[' and ']' keeps user text from forming the bracket color tags the Wrap methods
	/// build. The caller's object is changed in place and later becomes m_LastSendInfo.
	/// </summary>
	public void RequestChatMsg(ChatSendInfo sendInfo)
	{
		if (sendInfo == null)
		{
			return;
		}

		sendInfo.textContent = sendInfo.textContent.Replace("[", string.Empty);
		sendInfo.textContent = sendInfo.textContent.Replace("]", string.Empty);

		SendChatMsg2Network(sendInfo);
	}

	/// <summary>
	/// m_LastSendInfo is set before sending so ResponseChatMsg and GenerateSelfMadeChatRecord can
	/// read it; the send time is stamped now and again on success.
	/// </summary>
	private void SendChatMsg2Network(ChatSendInfo sendInfo)
	{
		CSMsg reqReport = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_SENDCHATINFO);
		CSReqSendChatInfo info = reqReport.stMsgPara.stCSReqSendChatInfo;
		info.bChannel = (byte)(sendInfo.channel);
		StringUtility.StringToUTF8Bytes(sendInfo.textContent, ref info.szChatMsg);
		info.dwReciverUID = (uint)(sendInfo.receiverId);
		
		m_LastSendInfo = sendInfo;
		
		Network.Instance.SendCSMsg(ref reqReport, ResponseChatMsg);
		
		m_LastSendTimeDict[m_LastSendInfo.channel] = ssUtil.GetCurrentServerTime();
	}

	/// <summary>
	/// Handles three outcomes: transport failure shows the localized result name; a rejected
	/// request shows a tip and may raise OnSendError; success updates the speaker count and send
	/// time, then raises OnSendSuccess.
	/// </summary>
	public void ResponseChatMsg(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.SCMR_OK)
		{
			CSResSendChatInfo resInfo = msg.stMsgPara.stCSResSendChatInfo;
			if (ssUtil.IsSuccessfulResponse(resInfo.stResultInfo))
			{
				if (m_LastSendInfo != null)
				{
					// Only world-channel sends use up a speaker count.
					if (m_LastSendInfo.channel == CHAT_CHANNEL_TYPE.CHANNEL_WORLD)
					{
						ReduceSpeakerCnt();
					}
					
					m_LastSendTimeDict[m_LastSendInfo.channel] = ssUtil.GetCurrentServerTime();
				}
				
				if (null != OnSendSuccess)
				{
					OnSendSuccess(resInfo);
				}
			}
			else
			{
				// Interval-too-short still continues to the generic branch below, so it also
				// raises OnSendError and shows the server tip.
				if (resInfo.stResultInfo.wID == (ushort)(ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_MOTORCADE_CHAT_INTERVAL_TOO_SHORT) && m_LastSendInfo != null)
				{
					m_LastSendTimeDict[m_LastSendInfo.channel] = 100;
				}

				// 特殊处理，禁言有tips提示
				if(resInfo.stResultInfo.wID == (ushort)(ENMCLIENTERRORCODE.ENMCLERRCODE_OPTFREQUENT))
				{
					// The first argument is the ban end time and the second the ban kind, which
					// selects the Chat_Gag_Type_ text key.
					uint banDueTime = resInfo.stResultInfo.stArgs.astArgs[0].stValue.dwUintValue;
					uint banType    = resInfo.stResultInfo.stArgs.astArgs[1].stValue.dwUintValue;
					
					uint now = ssUtil.GetCurrentServerTimeUint();
					
					string tipStrKey = "Chat_Gag_Type_" + banType.ToString();
					// An expired ban still reports one second left.
					if(now >= banDueTime)
					{
						string tips = Localization.instance.Get(tipStrKey) + string.Format(Localization.instance.Get("Chat_Gag_Left"), (1) + Localization.instance.Get("seconds"));
						MenuPopUp.Create(MenuPopUp.eStyle.Done, tips);
					}
					else
					{
						// Both times are seconds since the Unix epoch converted to local time, so
						// only their difference matters. Example: a gap of 3725 seconds gives 0
						// days, shown as 1 hour 2 minutes 5 seconds; a gap over a day shows whole
						// days only.
						System.DateTime banTime = new System.DateTime(1970,1,1,0,0,0,0);
						banTime = banTime.AddSeconds (banDueTime).ToLocalTime ();
						
						System.DateTime nowTime = new System.DateTime(1970,1,1,0,0,0,0);
						nowTime = nowTime.AddSeconds (now).ToLocalTime ();
						
						TimeSpan ts = banTime - nowTime;	
						int day = ts.Days;
						int hour = ts.Hours;
						
						string leftTimeDesc= string.Empty;
						if(day > 0)
						{
							leftTimeDesc = string.Format(Localization.instance.Get("Chat_Gag_Left"), day + Localization.instance.Get("day"));
						}
						else if(day == 0)
						{
							leftTimeDesc = string.Format( Localization.instance.Get("Chat_Gag_Left")
							                             ,hour + Localization.instance.Get("hours")
							                             +ts.Minutes + Localization.instance.Get("minutes")
							                             +ts.Seconds + Localization.instance.Get("seconds")
							                             );
						}
						
						string tips = Localization.instance.Get(tipStrKey) + 
							leftTimeDesc;
						
						MenuPopUp.Create(MenuPopUp.eStyle.Done, tips);		
					}
					
				}
				else
				{
					// broadcast event
					if (null != OnSendError)
					{
						OnSendError(resInfo);
					}

					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(resInfo.stResultInfo));
				}
			}
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()));
		}
	}

	/// <summary>
	/// Notices with a zero message type or channel are ignored, as are failed results.
	/// </summary>
	public void HandleChatMsgNTF(CSMsgResult result, CSMsg msg)
	{
		if (result == CSMsgResult.SCMR_OK)
		{
			CSNtyChatInfo ntyChatInfo = msg.stMsgPara.stCSNtyChatInfo;
			if (ntyChatInfo != null
			    && ntyChatInfo.stNtyChatInfo.bMsgType > 0
			    && ntyChatInfo.stNtyChatInfo.bChannel > 0)
			{
				ChatRecord chatRecord = GenerateChatRecord(ntyChatInfo);

				if (chatRecord != null)
				{
					// The shield list is refreshed before each check, and a shielded sender's
					// message is discarded before any tip, cache or count change.
					ChatShieldData.RefreshList();
					if (ChatShieldData.IsShield(chatRecord.senderId))
					{
						return;
					}
					
					// The tip is cached before the message itself, so it appears above it in the
					// lists.
					CheckAndSendTip(chatRecord);
					AddToChannelCacheList(chatRecord);

					if (!chatRecord.isSelfRecord)
					{
						++m_NewMsgCntDict[chatRecord.channel];
					}

					if (NewMsgEvent != null)
					{
						NewMsgEvent(chatRecord);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns seconds left before the current channel may send again. The cooldown comes from the
	/// channel's wCDSec, or 10 without a row. Example: last send 1000, cooldown 30, now 1010 gives
	/// 20; at 1030 or later it gives 0. A channel with no recorded time returns the full cooldown.
	/// </summary>
	public int GetLeftSendCD()
	{
		int minsCD = 10;
		ChatChannelConf currentChannelConf = GetChannelConf(m_CurrentSendChannel);
		if (currentChannelConf != null)
		{
			minsCD = currentChannelConf.wCDSec;
		}
		
		int lastTime = 0;
		if (m_LastSendTimeDict.TryGetValue(m_CurrentSendChannel, out lastTime))
		{
			int nowServerTime = ssUtil.GetCurrentServerTime();
			if (lastTime + minsCD > nowServerTime)
			{
				return (lastTime + minsCD - nowServerTime);
			}
			else
			{
				return 0;
			}
		}

		return minsCD;
	}

	/// <summary>
	/// Builds a local red-packet record in the motorcade channel, caches it, and always counts it
	/// as unread before raising NewMsgEvent.
	/// </summary>
	public void MakeRedPacketRecord(UInt64 redPacketId
	                                ,uint senderUid, string senderName
	                                ,string textContent)
	{
		ChatRedPacketRecord record = new ChatRedPacketRecord();
		
		record.isLocalMade = true;
		record.msgType = CHAT_MSG_TYPE.CHAT_MSG_TYPE_RED_PACKET;
		record.channel = CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE;
		record.redPacketId = redPacketId;
		record.senderId = (uint)senderUid;
		record.senderName = senderName;
		record.textContent = textContent;

		AddToChannelCacheList(record);
		++m_NewMsgCntDict[record.channel];
		
		if (NewMsgEvent != null)
		{
			NewMsgEvent(record);
		}
	}
}
