/*
 * Looks up the map config for the BGNPC team at the NPC actor's birth zone and copies its initial
 * speed and the two destroy distances into optional shared floats. It succeeds only when the actor
 * manager, the team and the config are all found.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

[TaskCategory("ANssProject/NPC")]
[TaskDescription("获取当前NPC各种数据节点")]
public class BTGetNPCInfo : BTBaseAction
{
    [Tooltip("用于存放当前NPC状态")]
    public SharedActorLifeState StateVar;
    
    [Tooltip("用于存放NPC车辆配置车速" )]
    public SharedFloat InitSpeed;
    [Tooltip("被玩家超过多少销毁")]
    public SharedFloat BehideDestroyDist;
    [Tooltip("超过玩家多少销毁")]
    public SharedFloat AheadDestroyDist;
    
    public override void OnDestroy()
    {
        base.OnDestroy();
    }

    public override TaskStatus OnUpdate()
    {
        if (mGBParams != null && mGBParams.mActor != null)
        {
            // Uses the GamePub singleton rather than mGBParams.mGamePub.
            IActorMgr mActorMgr = GamePub.GetInstance().GetModule<IActorMgr>();
            if (mActorMgr != null)
            {
                // The cast gives null if the team is not an NPCActorTeam, and then the task fails.
                NPCActorTeam team = mActorMgr.GetActorTeam(ActorTeamType.TeamTypeBGNPC) as NPCActorTeam;
                if (team != null)
                {
                    // The config is chosen by the zone where the actor was born.
                    SSRes.DriftNpcMapConfig cfg = team.GetNpcMapConfig(mGBParams.mActor.GetNpcBornZoneID());
                    if (cfg != null)
                    {
                        if (InitSpeed != null)
                        {
                            InitSpeed.Value = cfg.fInitSpeed;
                        }
                        
                        if (BehideDestroyDist != null)
                        {
                            BehideDestroyDist.Value = cfg.fBehideDestroyDist;
                        }
                        
                        if (AheadDestroyDist != null)
                        {
                            AheadDestroyDist.Value = cfg.fAheadDestroyDist;
                        }
                        return TaskStatus.Success;
                    }
                }
            }
        }

        return TaskStatus.Failure;
    }
}
