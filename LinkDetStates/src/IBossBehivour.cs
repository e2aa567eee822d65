using UnityEngine;

/// <summary>
/// BOSS相关
/// </summary>
public interface IBossBehivour
{
    /// <summary>
    /// This is called once for each newly generated track tile so the boss can prepare it.
    /// </summary>
    void PrepareNewTile(GameObject Tile);

    /// <summary>
    /// 获取GameObject
    /// </summary>
    /// <returns></returns>
    GameObject GetGameObject();

    /// <summary>
    /// BOSS是否控制NPC车辆数量
    /// </summary>
    /// <returns></returns>
    bool ControlNPCVehicleCount();

    /// <summary>
    /// BOSS控制NPC车辆数量的比例（针对NPC车辆数量取平均值）
    /// </summary>
    /// <returns></returns>
    float GetVehicleCountCoef();

    /// <summary>
    /// BOSS战是否处于镜头或者Cutscene状态，可能导致不能正确的判定狩猎提示等
    /// </summary>
    /// <returns></returns>
    bool IsCinematicTime();

    /// <summary>
    /// 静音BOSS战中相关的音效
    /// </summary>
    /// <param name="mute"></param>
    void SetMute(bool mute);

    /// <summary>
    /// 获得完美躲避奖励加成倍率
    /// </summary>
    /// <returns></returns>
    float GetPerfectDodgeScoreFactor();

    /// <summary>
    ///BOSS战中的分数不受通用分数加成影响，返回true，否则返回false默认返回false
    /// </summary>
    /// <returns></returns>
    bool DisableGeneralBonus();

    /// <summary>
    /// 本次BOSS战分数
    /// </summary>
    /// <returns></returns>
    int GetBossScore();

    /// <summary>
    /// 本次BOSS战路程是否纳入统计
    /// </summary>
    /// <returns></returns>
    bool ExcludeBossMileage();
}
