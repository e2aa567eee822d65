/// <summary>
/// Where a drift daily task's "go" button leads (TaskDescInfo.bTaskJumpModuleType); the numbering
/// runs parallel to the achievement jumps of dwMenuAccomplish (0 = no jump).
/// </summary>
public enum DWDailyJump : byte
{
    DWDailyJump_None = 0,
    DWDailyJump_Exchange = 1,
    DWDailyJump_Competition = 2,
    DWDailyJump_Training = 3,
    DWDailyJump_Turnplate = 4,
    DWDailyJump_CrazyDrift = 5,
    DWDailyJump_CarDrift = 6,
    DWDailyJump_CarAtlas = 7,
}
