/// <summary>
/// Enumerations for transform animation types and for the vehicle's current form: robot, car, both
/// or none.
/// </summary>
public enum TransformAnimType
{
    /// <summary>
    /// TR_SKILL and TR_NONE are the only negative values; the other members run from 0 to 17 with
    /// no gaps.
    /// </summary>
    TR_SKILL = -2,
    TR_NONE = -1,
    TR_RTC = 0, // 变形动画系列
    TR_CTR = 1, 
    TR_POSSESS_R = 2, 
    TR_POSSESS_C = 3,
    TR_RUN = 4,// 闲置系列
    TR_RUSH = 5,
    TR_JUMP = 6,
    TR_ONLAND = 7,// 落地
    TR_FLY = 8,// 飞行
    // 解体重生系列动画
    TR_CHARLEFT = 9,
    TR_CHARRIGHT = 10,
    TR_CHARFRONT = 11,
    TR_DESTORYCAR_LEFT = 12,
    TR_DESTORYCAR_RIGHT = 13,
    // 攻击受击动画
    TR_COLLISION = 14,
    // 漩涡动画
    TR_ROTATION_LEFT = 15,
    TR_ROTATION_RIGHT = 16,
    // 一键变形动画
    TR_FLY_SKILL = 17,
}

public enum TransformModeState
{
    TRS_ROBOT = 0,
    TRS_CAR = 1,
    TRS_BOTH = 2,
    TRS_NONE = 3,
}
