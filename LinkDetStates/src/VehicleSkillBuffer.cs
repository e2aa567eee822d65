using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// A skill of the player's car in the current race (from the start game data): the buffer it
/// activates, how it is triggered (cool-down or energy), its life and cool-down timers. The
/// class keeps the race's skills by buffer type.
/// </summary>
public class VehicleSkillBuffer
{
    public enum ActivateType
    {
        CDType = 0,
        EnergyType = 1,
    }

    static readonly Dictionary<EBufferType, List<VehicleSkillBuffer>> sSkills = new Dictionary<EBufferType, List<VehicleSkillBuffer>>();

    /// <summary>
    /// Coins the player had when the eat-gold-add-oil skill last started.
    /// </summary>
    public static IntCrypto EatGoldAddOilStartGold = new IntCrypto(0);

    public uint SkillId;
    public EBufferType BufferType;
    public ActivateType activateType;
    /// <summary>
    /// Seconds the buffer lasts.
    /// </summary>
    public float BufferLifeTime;
    /// <summary>
    /// Seconds between two uses (energy skills: energy needed).
    /// </summary>
    public float SkillCDTime;
    public float CurCDTime;
    public float CurRemineSkillTime;
    /// <summary>
    /// The player triggers it (button) rather than it firing by itself.
    /// </summary>
    public bool ManualPerform;
    public float Param1;
    public float Param2;

    public static void Clear()
    {
        sSkills.Clear();
        EatGoldAddOilStartGold.Value = 0;
    }

    public static void SetSkill(VehicleSkill info)
    {
        if (info == null)
        {
            return;
        }
        VehicleSkillBuffer skill = new VehicleSkillBuffer();
        skill.SkillId = info.dwSkillID;
        skill.BufferType = (EBufferType)info.bBufferType;
        skill.activateType = (ActivateType)info.bActivateType;
        skill.BufferLifeTime = info.dwLifeTime / 1000f;
        skill.SkillCDTime = info.dwCDTime / 1000f;
        skill.ManualPerform = info.bManualPerform != 0;
        skill.Param1 = info.iParam1;
        skill.Param2 = info.iParam2;
        List<VehicleSkillBuffer> list;
        if (!sSkills.TryGetValue(skill.BufferType, out list))
        {
            list = new List<VehicleSkillBuffer>();
            sSkills.Add(skill.BufferType, list);
        }
        list.Add(skill);
    }

    public static VehicleSkillBuffer GetSkill(EBufferType type)
    {
        List<VehicleSkillBuffer> list;
        if (sSkills.TryGetValue(type, out list) && list.Count > 0)
        {
            return list[0];
        }
        return null;
    }

    public static List<VehicleSkillBuffer> GetSkills(EBufferType type)
    {
        List<VehicleSkillBuffer> list;
        return sSkills.TryGetValue(type, out list) ? list : null;
    }

    public static bool HasSkill(EBufferType type)
    {
        return GetSkill(type) != null;
    }

    /// <summary>
    /// The car has the skill and it is neither cooling down nor still running.
    /// </summary>
    public static bool CanPerformSkill(EBufferType type)
    {
        VehicleSkillBuffer skill = GetSkill(type);
        return skill != null && skill.CurCDTime <= 0f && skill.CurRemineSkillTime <= 0f;
    }

    /// <summary>
    /// Activates the skill's buffer on the player's car and starts its life and cool-down.
    /// </summary>
    public static void PerformSkill(EBufferType type)
    {
        if (!CanPerformSkill(type))
        {
            return;
        }
        VehicleSkillBuffer skill = GetSkill(type);
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player == null || ssBufferMgr.Instance == null)
        {
            return;
        }
        ssBufferMgr.Instance.ActiveBuffer(type, player, player.selfTransform.position, true, false, skill.BufferLifeTime, false, 0f, EBufferTriggerType.VehicleSkill);
        skill.CurRemineSkillTime = skill.BufferLifeTime;
        skill.CurCDTime = skill.SkillCDTime;
        if (type == EBufferType.EBT_EATGOLDADDOIL)
        {
            EatGoldAddOilStartGold.Value = GameDataStaticMgr.TotalCoinCount;
        }
    }

    /// <summary>
    /// Runs down every skill's life and cool-down.
    /// </summary>
    public static void UpdateAll(float deltaTime)
    {
        foreach (List<VehicleSkillBuffer> list in sSkills.Values)
        {
            for (int i = 0; i < list.Count; ++i)
            {
                VehicleSkillBuffer skill = list[i];
                skill.CurRemineSkillTime = Mathf.Max(0f, skill.CurRemineSkillTime - deltaTime);
                skill.CurCDTime = Mathf.Max(0f, skill.CurCDTime - deltaTime);
            }
        }
    }
}
