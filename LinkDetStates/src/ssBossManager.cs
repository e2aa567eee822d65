/*
 * Decides when a helicopter boss appears as track tiles are set up, and owns the one active boss.
 * It also records spawn counts per boss type, along with statistics on the distance between bosses
 * and on missile items per boss round. PostInitTile runs once per tile. It arms a template when a
 * track element asks for a boss, spawns the boss on a suitable tile, and then passes the tile on
 * to the live boss. DelCurrentBoss and InternalDeleteBoss tear the boss down and leave boss mode,
 * while ResetCurrentBoss only drops the reference. AngryShieldBuffer, in the same file, switches
 * on the oil-free and ghost buffers together and marks the vehicle as shielded.
 */
using System;
using System.Linq;

using UnityEngine;

public class ssBossManager : MonoBehaviour {

    // 金币or红宝石
    public enum BossBonusType
    {
        Ruby,
        Gold
    }

    public enum BossType
    {
        None,       // 没有生成boss

        Helicopter, // 直升机boss
        Count
    }

    /// <summary>
    /// Resolves through the game world's BossMgr and returns null when no game world exists.
    /// </summary>
    public static ssBossManager Instance {
        get {
            if (ssGameWorld.Instance) {
                return ssGameWorld.Instance.BossMgr;
            }

            return null;
        }
    }

    /// <summary>
    /// A value of -1 means no boss has appeared yet. The spacing check then computes mileage + 1,
    /// so the first boss needs a mileage of at least 1999.
    /// </summary>
    public float lastBossAppearMileage = -1f;
    public GameObject BossHelicopterTemplate;

    private float lastBossAppearDistance = -1f;                     // boss-helicopter
    private GameObject mBossTemplate = null;                        // 默认为null，当轨道中对应有BossHelicopter标记时，生成
    private IBossBehivour mCurrentBoss = null;                      // 当前追踪boss对象【激活时非空】
    private ssTrackManager.TrackElement mTrackElement;

	public static int GenerateMissileItemCountThisTurn = 0; //一轮boss中生成道具数量
	/// <summary>
	/// Indexed by (int)BossType and sized by BossType.Count.
	/// </summary>
	private int[] mBossGeneratedCountArray = new int[(int)BossType.Count];              // 生成次数

	public static int PickMissileItemCountThisTurn;


    // 游戏开始引用这个类，以便清理静态变量
    public void Reset()
    {
        // Only the per-type spawn counts are zeroed here.
        Array.Clear(this.mBossGeneratedCountArray, 0, this.mBossGeneratedCountArray.Length);
    }

    public bool PostInitTile(GameObject Tile, ssTrackManager.TrackElement element)
    {
        // bug 检查
        if (mBossTemplate == null && mCurrentBoss == null && !element.hasGeneratedBoss)
        {
            switch (element.generateBossType)
            {
                case BossType.Helicopter:
                    {
                        this.mTrackElement = element;
                        mBossTemplate = BossHelicopterTemplate;
                        break;
                    }
            }
        }

        // When a tile whose element asks for no boss follows, the remembered element's flag is
        // cleared so that element can arm a boss again.
        if (mTrackElement != null && mTrackElement.hasGeneratedBoss && element.generateBossType == BossType.None)
        {
            mTrackElement.hasGeneratedBoss = false;
        }

        bool generated = false;
        // Spawning needs three things: an armed template, no live boss, and a tile that passes the
        // spacing and tunnel checks.
        if (mBossTemplate != null && mCurrentBoss == null && CurrentTileCanGenerateBoss(Tile))
        {
            GameObject obj = ssGameWorld.Instance.Duplicate(mBossTemplate, Tile.transform.position, Quaternion.identity);
            mBossGeneratedCountArray[(int)mTrackElement.generateBossType]++;
            mTrackElement.hasGeneratedBoss = true;

            // The boss component is looked up by the template's name. Clearing the template
            // afterwards disarms spawning until another element requests a boss.
            mCurrentBoss = obj.GetComponent(mBossTemplate.name) as IBossBehivour;
            mBossTemplate = null;
            generated = true;

            GameDataStaticMgr.IncHelicopterTimes();
            // The minimum-spacing statistic is only updated after an earlier boss has set a
            // positive mileage.
            if (lastBossAppearMileage > 0f)
            {
                int iRange = (int)(ssPlayerVehicle.Instance.GetRunMileage() - lastBossAppearMileage);
                if (GameDataStaticMgr.iSecBOSS_MinRange > iRange)
                {
                    GameDataStaticMgr.iSecBOSS_MinRange = iRange;
                }
            }
            lastBossAppearMileage = ssPlayerVehicle.Instance.GetRunMileage();
			// Starts a new round, so the missile item counters begin again from zero.
			GenerateMissileItemCountThisTurn = 0;
			PickMissileItemCountThisTurn = 0;

            ssPlayerVehicle.InNormalBossMode = true;
        }

        // Every tile, including the one the boss just spawned on, is handed to the live boss.
        if (mCurrentBoss != null)
        {
            mCurrentBoss.PrepareNewTile(Tile);
        }

        return generated;
    }

    private bool CurrentTileCanGenerateBoss(GameObject Tile)
    {
        // No boss spawns on tunnel tiles or during the award level.
        if (this.mBossTemplate == null || Tile.name.Contains("Tunnel") || AwardLevelMgr.bInAwardLevelState)
        {
            return false;
        }

        // boss and boss 距离
        int distanceFromLastBoss = (int)(ssPlayerVehicle.Instance.GetRunMileage() - lastBossAppearMileage);
        if (distanceFromLastBoss < 2000)
        {
            return false;
        }

        // ugly，如果应该生成boss的当前还是地道
        GameObject currentTile = ssTrackManager.Instance.GetTileByZ(ssPlayerVehicle.Instance.Position.z);
        if (currentTile == null || currentTile.name.Contains("Tunnel"))
        {
            return false;
        }

        return true;
    }

    public IBossBehivour CurrentBoss {
        get {
            return mCurrentBoss;
        }
    }

    /// <summary>
    /// If a boss is still alive when the manager is destroyed, its object is destroyed and the
    /// round statistics are recorded.
    /// </summary>
    private void OnDestroy()
    {
        if (mCurrentBoss != null)
        {
            UnityEngine.Object.Destroy(mCurrentBoss.GetGameObject());

            // static value
            StaticSomeNumber();
        }
    }

    /// <summary>
    /// Records the largest distance seen since the last boss appeared, and the highest counts of
    /// generated and picked missile items for a round.
    /// </summary>
    private void StaticSomeNumber()
    {
        if (ssPlayerVehicle.Instance != null)
        {
            lastBossAppearDistance = (ssPlayerVehicle.Instance.GetRunMileage() - lastBossAppearMileage);
            if (GameDataStaticMgr.iSecBOSS_MaxRange < lastBossAppearDistance)
            {
                GameDataStaticMgr.iSecBOSS_MaxRange = (int)lastBossAppearDistance;
            }
        }
        if (GameDataStaticMgr.iSecBOSS_Count1 < GenerateMissileItemCountThisTurn)
        {
            GameDataStaticMgr.iSecBOSS_Count1 = GenerateMissileItemCountThisTurn;
        }
        if (GameDataStaticMgr.iSecBOSS_Count2 < PickMissileItemCountThisTurn)
        {
            GameDataStaticMgr.iSecBOSS_Count2 = PickMissileItemCountThisTurn;
        }
    }

    /// <summary>
    /// 当Ignite时，重置mCurrentBoss; 
    /// </summary>
    public void ResetCurrentBoss()
    {
        this.mCurrentBoss = null;
    }

    /// <summary>
    /// 删除当前boss
    /// </summary>
    public void DelCurrentBoss(float time = 0f)
    {
        // Deletion is delayed by time seconds through Invoke, but the statistics are recorded
        // straight away.
        Invoke("InternalDeleteBoss", time);

        StaticSomeNumber();
    }

    public void InternalDeleteBoss()
    {
        if (this.mCurrentBoss != null)
        {
            UnityEngine.Object.Destroy(this.mCurrentBoss.GetGameObject());
        }

        // The reference and boss mode are cleared even when no boss object existed.
        this.mCurrentBoss = null;
        ssPlayerVehicle.InNormalBossMode = false;

        if (MenuInGame.HasInstance)
        {
            MenuInGame.Instance.EventHideBossHP();
        }
    }

    public int GetCurrentBossScore()
    {
        if (this.mCurrentBoss != null)
        {
            return this.mCurrentBoss.GetBossScore();
        }

        return 0;
    }

    /// <summary>
    /// Delegates to the live boss, and returns false when there is none.
    /// </summary>
    public bool ExcludeMileage()
    {
        if (this.mCurrentBoss != null)
        {
            return mCurrentBoss.ExcludeBossMileage();
        }

        return false;
    }

    public int GetBossGeneratedCount(BossType type)
    {
        return this.mBossGeneratedCountArray[(int)type];
    }
}

public class AngryShieldBuffer : BufferItem
{
    public override EBufferType Type
    {
        get
        {
            return EBufferType.EBT_ANGRY_SHIELD;
        }
    }

    public override void PlayEffects(ssVehicle TheVehicle,
        Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        // Reactivating stops the current effect and switches off the oil-free and ghost buffers
        // before they are turned on again below.
        if (BActive)
        {
            // active but reactive
            StopEffects();

            // 取消冲破惯性
            if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_OILFREE))
            {
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_OILFREE);
            }

            // 取消幽蓝幻灵
            if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_GHOST))
            {
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_GHOST);
            }
        }

        // This block runs only when the effect is enabled and BActive is no longer set.
        if (EnableEffect && !BActive)
        {
            ssPlayerVehicle playerVehicle = TheVehicle as ssPlayerVehicle;

            // Only a player vehicle with a buffer manager gets the shield; anything else logs an
            // error.
            if (playerVehicle && ssBufferMgr.Instance)
            {
                // 冲破惯性
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_OILFREE, true);

                // 幽蓝幻灵
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_GHOST, true, false, playerVehicle.AngryShieldTime, true, 0f, EBufferTriggerType.VehicleSkill);

                base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);

                TheVehicle.bHasShield = true;

                // Starts counting the combo for this shield.
                GameDataStaticMgr.InitCalculateAngryShieldComboCount();
            }
            else
            {
                ssLogger.LogErrorFinalDistribution("non angry shield buffer");
            }
        }
    }

    public override void StopEffects()
    {
        // The shield flag is cleared and the accumulated time recorded only while the buffer is
        // active, has a target and has its effect enabled. base.StopEffects runs in every case.
        if (BActive && Target != null)
        {
            if (EnableEffect)
            {
                Target.bHasShield = false;
                GameDataStaticMgr.AddAngryShieldInfo(AccumTime);
            }
        }

        base.StopEffects();
    }
}
