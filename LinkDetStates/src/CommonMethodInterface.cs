using UnityEngine;

/// <summary>
/// Base of the race-time components (buffers, buffer manager, statistics, rock fall): short
/// access to the player's car and the race managers.
/// </summary>
public class CommonMethodInterface : MonoBehaviour
{
    protected ssPlayerVehicle player
    {
        get { return ssPlayerVehicle.Instance; }
    }

    protected Transform playerTrans
    {
        get
        {
            ssPlayerVehicle p = ssPlayerVehicle.Instance;
            return p != null ? p.selfTransform : null;
        }
    }

    protected ssGameWorld GameWorld
    {
        get { return ssGameWorld.Instance; }
    }

    ssBufferMgr mOwnerBufferMgr;

    /// <summary>
    /// The buffer manager this component sits under (an NPC car has its own), else the player's.
    /// </summary>
    protected ssBufferMgr BufferMgr
    {
        get
        {
            if (mOwnerBufferMgr == null)
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    mOwnerBufferMgr = t.GetComponent<ssBufferMgr>();
                    if (mOwnerBufferMgr != null)
                    {
                        break;
                    }
                }
            }
            return mOwnerBufferMgr != null ? mOwnerBufferMgr : ssBufferMgr.Instance;
        }
    }

    protected ssNPCVehicleManager npcMgr
    {
        get { return ssNPCVehicleManager.Instance; }
    }

    protected ssBossManager BossMgr
    {
        get { return ssBossManager.Instance; }
    }

    protected ssPlayerInfo PlayerInfo
    {
        get { return ssPlayerInfo.Instance; }
    }

    protected ssScoreMgr ScoreMgr
    {
        get { return ssScoreMgr.Instance; }
    }

    ScoreAdded mScoreAdded;

    /// <summary>
    /// The HUD's floating score labels.
    /// </summary>
    protected ScoreAdded uiScoAdded
    {
        get
        {
            if (mScoreAdded == null && ssGameWorld.Instance != null && ssGameWorld.Instance.GameUI != null)
            {
                mScoreAdded = ssGameWorld.Instance.GameUI.GetComponent<ScoreAdded>();
            }
            return mScoreAdded;
        }
    }
}
