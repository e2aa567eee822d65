namespace SSRes
{
    /// <summary>
    /// Row id (ChatCommonConf.dwID) of each common chat setting.
    /// </summary>
    public enum CHAT_COMM_CONF
    {
        /// <summary>
        /// These values are row ids from the table, so they must not be renumbered. The names keep
        /// their table spelling.
        /// </summary>
        CHAT_COMM_CONF_COLOR_MSG_CHANNEL_PRIVATE_SEDN = 1,
        CHAT_COMM_CONF_MOTORCADE_NAME_COLOR = 2,
        CHAT_COMM_CONF_PLAYER_NAME_COLOR = 3,
        CHAT_COMM_CONF_PRIVATE_USER_CNT_LIMIT = 4,
        CHAT_COMM_CONF_SYS_TIP_COLOR = 5,
        CHAT_COMM_CONF_TOTAL_CACHE_NUM = 6,
        SSRes_CHAT_COMM_CONF_SPEAKER_MAX = 7,
        eChat_Max_Record = 8,
        eChat_Shield_Time = 9,
        CHAT_COMM_CONF_MAX_CHAT_ANNOUNCE_CNT = 10,
        CHAT_COMM_CONF_ANNOUNCE_COST_GOLD = 11,
    }
}
