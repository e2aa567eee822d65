namespace Protocol
{
/// <summary>Protocol enum CHAT_CHANNEL_TYPE (bChannel, ChatChannelConf.wChannelType). World 1, motorcade 2 and private 3
/// follow ChatPanel.TabIndex, which the panel casts to a channel. ChatPanel, ssChatData, the notices and the record
/// items spell each channel their own way: every spelling is written as the member it stands for and shares its
/// number (the guild channel is the motorcade's), listed after it; the local channel stays apart.</summary>
public enum CHAT_CHANNEL_TYPE
{
	CHANNEL_WORLD = 1,
	CHAT_CHANNEL_WORLD = CHANNEL_WORLD,
	CHAT_CHANNEL_TYPE_WORLD = CHANNEL_WORLD,
	CHANNEL_MOTORCADE = 2,
	CHAT_CHANNEL_GUILD = CHANNEL_MOTORCADE,
	CHAT_CHANNEL_MOTORCADE = CHANNEL_MOTORCADE,
	CHANNEL_PRIVATE = 3,
	CHAT_CHANNEL_PRIVATE = CHANNEL_PRIVATE,
	CHAT_CHANNEL_TYPE_PRIVATE = CHANNEL_PRIVATE,
	CHAT_CHANNEL_TYPE_LOCAL = 10,
}
}
