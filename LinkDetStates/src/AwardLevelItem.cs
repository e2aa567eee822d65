/*
 * Award-level pickup that either starts the award level or grants a small or big score, and that
 * can be pulled toward the player. Init chooses which coin model is shown and counts each spawned
 * score coin in the stage info. Pickup handling is skipped entirely for NPCs and while the racer
 * is in the WarGodAngry or HasteFly state.
 */
using UnityEngine;

public class AwardLevelItem : dfPickupItem
    // 周年赛道奖励关，出现的物件
{
    public enum AWARDLEVELITEMTYPE
    {
        None,
        EnterItem,
        ScoreItemSmall,
        ScoreItemBig
    }

    protected override CollisionBehaviour.EColliderGroup MoveSweepGroupMask { get { return CollisionBehaviour.EColliderGroup.Mecha; } }

    public AWARDLEVELITEMTYPE			eAwardItemType;
    public bool                         bEnableSuck = false;
    public float                        StartSuckToPlayerDis;				// 吸引到玩家的距离
    public Vector2                      SuckSpeedRange;						// 吸引速度大小
    



	public override void Init()
    {
        base.Init();

        bool bHaveSkill = false;
        if (AwardLevelMgr.bInAwardLevelState && ssRacer.Instance != null && ssRacer.Instance.HasSkill(Protocol.ENMRACERSKILLTYPE.emRSTChangeScoreToGold))
        {
            bHaveSkill = true;
        }

        // When the score-to-gold skill is active in the award level, the RacerCoin model replaces
        // the ScoreCoin one.
        Transform tfScoreCoin = transform.Find("ScoreCoin");
        if (tfScoreCoin)
        {
            tfScoreCoin.gameObject.SetActiveRecursively(!bHaveSkill);
        }

        Transform tfRacerCoin = transform.Find("RacerCoin");
        if (tfRacerCoin)
        {
            tfRacerCoin.gameObject.SetActiveRecursively(bHaveSkill);
        }


        // Counts are taken per spawn, so they include coins that are never collected.
        switch (eAwardItemType)
        {
            case AWARDLEVELITEMTYPE.ScoreItemSmall:
                AwardLevelMgr.CurStageInfo.wTotalGenASSmallCoinNum++;
                break;
            case AWARDLEVELITEMTYPE.ScoreItemBig:
                AwardLevelMgr.CurStageInfo.wTotalGenASBigCoinNum++;
                break;

        }

	}

    public override void PickedUpDataDeal(ssVehicle vehicle)
    {
        bool bInWarGodAngry = ssRacer.Instance != null && ssRacer.Instance.IsInWarGodAngry;
        bool bInHasteFly = ssRacer.Instance != null && ssRacer.Instance.IsInHasteFly;

        if (vehicle && !vehicle.IsNPC() && !bInWarGodAngry && !bInHasteFly)
        {
            // Score position is the player's position shifted 7 units to a random side and 4 to 12
            // units forward.
            Vector3 ItemPos = ssPlayerVehicle.Instance.Position;
            int iLeftOrRight = NGUITools.RandomRange(0, 1);
            float fForwardPos = UnityEngine.Random.Range(4f, 12f);

            ItemPos.x += (iLeftOrRight > 0 ? 7f : -7f);
            ItemPos.z += fForwardPos;

            switch (eAwardItemType)
            {
                case AWARDLEVELITEMTYPE.EnterItem:
                    AwardLevelMgr.PickupAwardItem(); 
                    break;
                case AWARDLEVELITEMTYPE.ScoreItemSmall:
                    ssScoreMgr.Instance.AddScore(Protocol.ScoreType.emScoreType_AwardLevelGetScoreItem, ssPlayerVehicle.Instance.Velocity.z,
                                   ItemPos, 0, 1, false, true, ChaLevelType.None, AWARDLEVELSCORETYPE.ScoreItemSmall, ThemeTrackCoinType.None);
                    break;
                case AWARDLEVELITEMTYPE.ScoreItemBig:
                    ssScoreMgr.Instance.AddScore(Protocol.ScoreType.emScoreType_AwardLevelGetScoreItem, ssPlayerVehicle.Instance.Velocity.z,
                                  ItemPos, 0, 1, false, true, ChaLevelType.None, AWARDLEVELSCORETYPE.ScoreItemBig, ThemeTrackCoinType.None);
                    break;
                default:
                    break;

            }

            // Called only inside the guard, so the base pickup handling also does not run in the
            // skipped cases.
            base.PickedUpDataDeal(vehicle);
        }
    }

    protected override bool CalcMoveDelta(ref Vector3 deltaMove)
    {
        if (bEnableSuck)
        {
            float fDeltaTime = Time.deltaTime;

            Vector3 playerPos = ssPlayerVehicle.Instance.Position;
            playerPos.z += 2f;				// 往前添加一点位置

            Vector3 ItemPos = CachedTM.position;

            float fDis = (playerPos - ItemPos).magnitude;

            if (fDis < StartSuckToPlayerDis)
            {
                float fMinV = SuckSpeedRange.x;
                float fMaxV = SuckSpeedRange.y;


                // Speed grows linearly as the item nears the player, then is clamped into
                // SuckSpeedRange. With StartSuckToPlayerDis 20 and a range of (10, 40), distance 5
                // gives 40 * 0.75 = 30, and distance 18 gives 4, which is raised to 10.
                float fLerp = 1f - (fDis / StartSuckToPlayerDis);
                float fSpeed = fMaxV * fLerp;
                fSpeed = Mathf.Clamp(fSpeed, fMinV, fMaxV);

                if (ssPlayerVehicle.Instance.bInBossModeSuperStartJet)
                {
                    // Tripled after the clamp, so the speed can exceed the range maximum.
                    fSpeed *= 3f;
                }
                

                Vector3 dir = (playerPos - ItemPos).normalized;
                Vector3 moveDis = dir * fSpeed;

                deltaMove = moveDis * fDeltaTime;
            }

            // Returns true whenever suction is enabled, even out of range, in which case deltaMove
            // is left as passed in.
            return true;
        }

        return false;
    }   



}
