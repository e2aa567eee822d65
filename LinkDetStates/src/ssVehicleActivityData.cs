/*
 * Caches the server's vehicle skill activities and finds the one that applies to a vehicle right
 * now. UpdateVehicleActivity replaces the cache from a reply. GetVehicleActivityInfo scans the
 * cache against the current server time and copies the first match into a VehicleActivityInfo.
 */
using System.Collections.Generic;
using Protocol;
public class ssVehicleActivityData
{
    /// <summary>
    /// Flattened copy of one activity entry for one vehicle. m_SkillID and m_SkillPara are parallel
    /// lists: index k holds skill k's ID and its first parameter.
    /// </summary>
    public class VehicleActivityInfo
    {
        public uint m_BeginTime;
        public uint m_EndTime;

        public List<uint> m_SkillID = new List<uint>();
        public List<int> m_SkillPara = new List<int>();
    }

    public static List<VehicleSkillActivityInfo> m_Activitys = new List<VehicleSkillActivityInfo>();

    public static VehicleActivityInfo GetVehicleActivityInfo(uint ID)
    {
        // Activity entries list native vehicle IDs, so the given ID is converted before comparing.
        uint nativeID = ssVehicleInfo.GetNativeID(ID);
        for (int i = 0; i < m_Activitys.Count; ++i)
        {
            VehicleSkillActivityInfo actInfo = m_Activitys[i];
            for (int j = 0; j < actInfo.bVehicleNum; ++j)
            {
                ActivityVehicleSkillInfo skillInfo = actInfo.astActivityVehicleSkillInfo[j];
                // Active only strictly between begin and end, so at exactly the begin or the end
                // time the activity does not match.
                bool bComming = (actInfo.dwBeginDateTime < ssUtil.GetCurrentServerTime()) && (actInfo.dwEndDateTime > ssUtil.GetCurrentServerTime());

                // Activities are scanned in cached order, and the first active one containing the
                // vehicle wins; null below means none does.
                if ((skillInfo.dwVehicleID == nativeID) && bComming)
                {
                    VehicleActivityInfo value = new VehicleActivityInfo();
                    value.m_BeginTime = actInfo.dwBeginDateTime;
                    value.m_EndTime = actInfo.dwEndDateTime;
                    for (int k = 0; k < skillInfo.bSkillNum; ++k)
                    {
                        value.m_SkillID.Add(skillInfo.astSkill[k].wID);
                        value.m_SkillPara.Add(skillInfo.astSkill[k].iPara1);
                    }
                    return value;
                }
            }
        }
        
        return null;
    }

    public static void UpdateVehicleActivity(CSResGetVehicleActivityInfoPara _para)
    {
        if (_para != null)
        {
            // A non-null reply replaces the cache with its first bActivityNum entries. A null
            // reply is logged and leaves the cache as it was.
            m_Activitys.Clear();
            for (int i = 0; i < _para.bActivityNum; ++i)
            {
                m_Activitys.Add(_para.astActivityInfo[i]);
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("CSResGetVehicleActivityInfoPara is null");
        }
    }
}
