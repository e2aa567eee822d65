using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The sword storm of a transform car: it starts paused; while the skill runs (resumed) every NPC
/// car within radius of the robot is cut down and scored. When the storm is paused again the run
/// is reported to the race statistics.
/// </summary>
public class ssSwordStormSkillDetector : ssTCarSkillDetector
{
    public float radius = 15f;

    private float runStart = -1f;
    private int destroyCount;
    private int destroyScore;
    private HashSet<ssNPCVehicle> destroyed = new HashSet<ssNPCVehicle>();

    public override void Resume()
    {
        base.Resume();
        runStart = Time.time;
        destroyCount = 0;
        destroyScore = 0;
        destroyed.Clear();
    }

    public override void Pause()
    {
        base.Pause();
        if (runStart >= 0f)
        {
            GameDataStaticMgr.AddTCarSwordStormInfo(Time.time - runStart, destroyCount, destroyScore);
            runStart = -1f;
        }
    }

    protected override void Detect()
    {
        if (!bInRobotForm)
        {
            return;
        }
        Vector3 center = owner.CachedTM.position;
        Vector3 extent = new Vector3(radius, radius, radius);
        int count = CollisionEngine.OverlapTest(ref center, ref extent, CollisionBehaviour.EColliderGroup.NpcVehicle);
        CollisionEngine.FHitObject[] hits = CollisionEngine.QueryResult;
        for (int i = 0; i < count; i++)
        {
            ssNPCVehicle npc = CollisionEngine.GetColliderOwner<ssNPCVehicle>(hits[i].Index);
            if (npc == null || !npc.CachedGO.active || npc.IsInvincibleNpc.Value || destroyed.Contains(npc))
            {
                continue;
            }
            if ((npc.CachedTM.position - center).sqrMagnitude > radius * radius)
            {
                continue;
            }
            destroyed.Add(npc);
            npc.DestroyNPCCar(2f, true, false, DestroyType.EDT_NORMAL);
            destroyCount++;
            if (ssScoreMgr.Instance != null)
            {
                destroyScore += ssScoreMgr.Instance.AddScore(Protocol.ScoreType.DESTROY, owner.Velocity.z, npc.CachedTM.position);
            }
        }
    }
}
