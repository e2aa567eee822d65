using UnityEngine;

/// <summary>
/// Finds the car the anti-gravity beam would catch: the nearest NPC ahead of the robot, between
/// the beam buffer's start and end catch distances and within the track. TargetNpc is null while
/// the car is not a robot on the ground, or when nothing is in range.
/// </summary>
public class ssAntiGraBeamDetector : ssTCarSkillDetector
{
    private ssNPCVehicle targetNpc;

    public ssNPCVehicle TargetNpc
    {
        get
        {
            if (targetNpc != null && (!targetNpc.CachedGO.active || targetNpc.IsInvincibleNpc.Value))
            {
                targetNpc = null;
            }
            return targetNpc;
        }
    }

    public override void Pause()
    {
        base.Pause();
        targetNpc = null;
    }

    protected override void Detect()
    {
        targetNpc = null;
        if (!bInRobotForm || bInFlyMode)
        {
            return;
        }

        float startDistance = 30f;
        float endDistance = 50f;
        AntiGravityBeamBuffer beam = ssBufferMgr.Instance != null
            ? ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarAntiGravityBeam) as AntiGravityBeamBuffer
            : null;
        if (beam != null)
        {
            startDistance = beam.startCatchDistance;
            endDistance = beam.endCatchDistance;
        }

        float halfTrack = ssTrackManager.TrackWidth * 5f + 2.5f;
        ssNPCVehicle npc = owner.GetNearestNpc(startDistance, endDistance, halfTrack, -halfTrack, halfTrack);
        if (npc != null && !npc.IsInvincibleNpc.Value)
        {
            targetNpc = npc;
        }
    }
}
