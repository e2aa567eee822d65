using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While the monster truck runs, crushes every NPC car its body box (grown by crushMargin on each
/// side) touches, counting each crush in the monster truck combo.
/// </summary>
public class ssMonsterTruckDamageDetector : ssTCarSkillDetector
{
    public Vector3 crushMargin = new Vector3(1f, 2f, 2f);

    // Cars already crushed in this run; a wreck keeps its box for a while and must not count twice.
    private HashSet<ssNPCVehicle> crushed = new HashSet<ssNPCVehicle>();

    public override void Resume()
    {
        base.Resume();
        crushed.Clear();
    }

    protected override void Detect()
    {
        CollisionBehaviour.ColliderDesc body = owner.GetVehicleBodyColliderDesc();
        Vector3 center = owner.CachedTM.position;
        Vector3 extent = crushMargin;
        if (body != null)
        {
            center += owner.CachedTM.rotation * body.Offset;
            extent += body.Extent;
        }

        int count = CollisionEngine.OverlapTest(ref center, ref extent, CollisionBehaviour.EColliderGroup.NpcVehicle);
        CollisionEngine.FHitObject[] hits = CollisionEngine.QueryResult;
        for (int i = 0; i < count; i++)
        {
            ssNPCVehicle npc = CollisionEngine.GetColliderOwner<ssNPCVehicle>(hits[i].Index);
            if (npc == null || npc == owner || !npc.CachedGO.active || npc.IsInvincibleNpc.Value || !crushed.Add(npc))
            {
                continue;
            }
            npc.DestroyNPCCar(2f, true, false, DestroyType.EDT_NORMAL);
            GameDataStaticMgr.AddMonsterTrunkComboInfo();
        }
    }
}
