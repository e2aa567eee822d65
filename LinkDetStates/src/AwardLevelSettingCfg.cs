/*
 * Holds an ssTrackManager.AwardLevelSetting as a component field.
 */
using UnityEngine;




// 奖励关设置类
public class AwardLevelSettingCfg : MonoBehaviour
{
    public ssTrackManager.AwardLevelSetting stAwardLevelSetting;
}
