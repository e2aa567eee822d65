//场景状态.
public enum BGStatus
{
    /// <summary>
    /// Every value is set explicitly, from 0 through 17, so each status keeps its number if members
    /// are reordered.
    /// </summary>
    BGS_NONE = 0,
    BGS_LOADING = 1,
    BGS_GARAGE = 2,
    BGS_GAME_INFINITE = 3,
    BGS_GAME_END = 4,
    BGS_GAME_AWARD_LEVEL = 5,
    BGS_GAME_Tutor = 6,
    BGS_GAME_WarMode = 7,
    BGS_GAME_BossBattle = 8,
    BGS_GAME_ItemRace = 9,
    BGS_GAME_ItemRaceBegin = 10,
    BGS_GAME_ItemRaceEnd = 11,
    /// <summary>
    /// Numbered 12, apart from BGS_GAME_AWARD_LEVEL at 5.
    /// </summary>
    BGS_GAME_AWARD_LEVEL2 = 12,
    BGS_GAME_DriftWorld_Begin = 13,
    BGS_GAME_DriftWorld_Racing = 14,
    BGS_DriftWorld_GARAGE = 15,
    BGS_GAME_Failure = 16,  //闯关失败--对话框
    BGS_GAME_Victory = 17, //闯关成功--对话框
};
