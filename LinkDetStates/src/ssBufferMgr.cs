//
// ssBufferMgr.cs
//

using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 道具管理器类
/// 管理各种道具，提供实例化
/// 提供其它方便管理的方法
/// </summary>
public class ssBufferMgr : CommonMethodInterface
{
    public const float SCORE_EHANCER_FACTOR = 1.1f;  //节操得分增强器得分增强系数

    public const float EFFICIENT_GAS_FACTOR = 0.9f;//高效燃油效果BUFF系数

    public const float MASS_BUFFER_FACTOR = 0.9f; //吸铁BufferId系数

    /// <summary>
    ///道具数组
    /// </summary>
    public GameObject[] BufferItems;

    /// <summary>
    /// Per-round buffer lifetimes in seconds, indexed by (int)EBufferType up to and including
    /// EBT_NO_BUFFER. The array is static, so it is shared by every manager and survives between
    /// rounds. It stays null until SeverUpdateBufferLife builds it, and ClearBufferLife sets it
    /// back to null. An entry of -1 means the server parameters gave no value for that type.
    /// </summary>
    private static FloatCrypto[] bufferLife; //本局游戏效果参数

    /// <summary>
    /// Both cooldown arrays are static and sized like bufferLife. InitAllBufferCoolDownTime creates
    /// them once. Update counts the current value down toward zero and keeps it within 0 and the
    /// total.
    /// </summary>
    public static FloatCrypto[] BufferTotalCoolTime;//各种道具的冷却时间限制，所有赛车共享
    public static FloatCrypto[] BufferCurCoolTime;//各种道具的当前剩余冷却时间，所有赛车共享
	
	/// <summary>
	/// Init returns at once when this is set. ActiveBuffer and SetBufferParam call Init themselves,
	/// so they work even if they run before Start.
	/// </summary>
	public bool bInit;  //执行初始化方法标记
	
	/// <summary>
	/// Read from the same GameObject in Awake. When no ssVehicle component is present it stays
	/// null, and Init then adds no vehicle-specific items.
	/// </summary>
	ssVehicle ownerVehicle;  //道具持有者载具
    /// <summary>
    /// Set false when Init schedules the warm-up coroutine and true at the end of
    /// PrePlayAllBuffers, so callers can tell whether the warm-up has run.
    /// </summary>
    public bool FinishPrePlayAllBuffers;

    /// <summary>
    /// One instantiated item per slot, indexed by (int)EBufferType. Slots stay null for types that
    /// have no prefab. Init fills a slot only when it is still empty, so the first prefab of a type
    /// in BufferItems wins.
    /// </summary>
    private BufferItem[] realBufferItems = new BufferItem[(int)EBufferType.EBT_NO_BUFFER + 1];//存储真正的道具对象数组,是BufferItems实例化后的BufferItem数组
    /// <summary>
    /// While this is false, every normal activation in ActiveBuffer also calls BufferToHelp.
    /// </summary>
    bool helpFinished = true;

    //结算计算需要的数据
    private float m_fInit_BigBoostDur = -1f;
    /// <summary>
    /// Both durations hold -1 until a random-item handler first runs. That run stores the item's
    /// original duration so deactivation can restore it.
    /// </summary>
    private float m_fInit_MagnitudeDur = -1f;

    /// <summary>
    /// Types in this map have no BufferItem. A delegate handles them instead: it takes an activate
    /// flag and Param2 and returns the new active state, which is stored in SpecialBufferState
    /// under the same key.
    /// </summary>
    private Dictionary<EBufferType, SpecialBufferHandler> SpecialBufferList = new Dictionary<EBufferType, SpecialBufferHandler>();
    private Dictionary<EBufferType, bool> SpecialBufferState = new Dictionary<EBufferType, bool>();


    /// <summary>
    /// After this runs, ActiveBuffer passes a null life to items. The next SeverUpdateBufferLife
    /// call rebuilds the array from the server parameters.
    /// </summary>
    static public void ClearBufferLife()
    {
        //外部模式转换时清除buffer life
        bufferLife = null;//return buffer life to ini settings
    }

    /// <summary>
    /// Write-only; ActiveBuffer is the only reader of the backing field.
    /// </summary>
    public bool HelpFinished
    {
        set
        {
            helpFinished = value;
        }
    }

    /// <summary>
    /// Can be null; ActiveBuffer checks it before showing the UI notice.
    /// </summary>
    private BufferAdded uiBufferAdded
    {
        get
        {
            return ssGameWorld.Instance.uiBufferAdded;
        }
    }

    /// <summary>
    /// Returns the game world's manager, not whichever component calls it, so it may differ from
    /// the manager on a given vehicle. Returns null when no game world exists.
    /// </summary>
    public static ssBufferMgr Instance
    {
        get
        {
            if( null==ssGameWorld.Instance )
            {
                return null;
            }
            return ssGameWorld.Instance.BufferMgr;
        }
    }

    /// <summary>
    /// A type that has an instantiated item answers from that item. Otherwise the special-state map
    /// answers. Types found in neither place report false.
    /// </summary>
    public bool IsBufferActive( EBufferType type )
    {
        if ( type == EBufferType.EBT_NONE )
            return false;

        // The length check keeps enum values outside the item array from throwing, and sends them
        // on to the special map.
        if ( (int)type < realBufferItems.Length && null != realBufferItems[(int)type] )
            return realBufferItems[(int)type].Active;

        if ( SpecialBufferState.ContainsKey( type ) )
            return SpecialBufferState[type];

        return false;
    }
	
	/// <summary>
	/// Registers every special handler with its state set to false. Awake runs before Start, so the
	/// special branch of ActiveBuffer works even before Init.
	/// </summary>
	void Awake()
    {
		ownerVehicle = this.gameObject.GetComponent<ssVehicle>();
        SpecialBufferList[EBufferType.EBT_EMERGENT_GAS] = new SpecialBufferHandler(  BufferHandler_EmergentGas );
        SpecialBufferState[EBufferType.EBT_EMERGENT_GAS] = false;

        SpecialBufferList[EBufferType.EBT_MAGNITUDE_GIFT] = new SpecialBufferHandler(BufferHandler_Magnitude_Gift);
        SpecialBufferState[EBufferType.EBT_MAGNITUDE_GIFT] = false;

        SpecialBufferList[EBufferType.EBT_SCORE_ENHANCER] = new SpecialBufferHandler(BufferHandler_Score_Enhancer);
        SpecialBufferState[EBufferType.EBT_SCORE_ENHANCER] = false;

        SpecialBufferList[EBufferType.EBT_EFFICIENT_GAS] = new SpecialBufferHandler(BufferHandler_Efficient_Gas);
        SpecialBufferState[EBufferType.EBT_EFFICIENT_GAS] = false;

        SpecialBufferList[EBufferType.EBT_EMERGENT_GAS_GIFT] = new SpecialBufferHandler(BufferHandler_EmergentGas_Gift);
        SpecialBufferState[EBufferType.EBT_EMERGENT_GAS_GIFT] = false;

        SpecialBufferList[EBufferType.EBT_SHIELD] = new SpecialBufferHandler(BufferHandler_Shield);
        SpecialBufferState[EBufferType.EBT_SHIELD] = false;

        SpecialBufferList[EBufferType.EBT_MASS_ENLARGER] = new SpecialBufferHandler(BufferHandler_MassEnlarger);
        SpecialBufferState[EBufferType.EBT_MASS_ENLARGER] = false;

        SpecialBufferList[EBufferType.EBT_RADAR] = new SpecialBufferHandler(BufferHandler_Radar);
        SpecialBufferState[EBufferType.EBT_RADAR] = false;

        //randitem
        SpecialBufferList[EBufferType.EBT_RAND_ITEM_SUPER_NITRO] = new SpecialBufferHandler(BufferHandler_Rand_SuperNitro);
        SpecialBufferState[EBufferType.EBT_RAND_ITEM_SUPER_NITRO] = false;

        SpecialBufferList[EBufferType.EBT_RAND_ITEM_MAGNITUDE] = new SpecialBufferHandler(BufferHandler_Rand_Magnitude);
        SpecialBufferState[EBufferType.EBT_RAND_ITEM_MAGNITUDE] = false;

        SpecialBufferList[EBufferType.EBT_RAND_ITEM_EMERGENT_GAS] = new SpecialBufferHandler(BufferHandler_Rand_EmergentGas);
        SpecialBufferState[EBufferType.EBT_RAND_ITEM_EMERGENT_GAS] = false;

        SpecialBufferList[EBufferType.EBT_EATGOLDADDOIL] = new SpecialBufferHandler(BufferHandler_EatGold_AddGas);
        SpecialBufferState[EBufferType.EBT_EATGOLDADDOIL] = false;

        SpecialBufferList[EBufferType.EBT_GAS_BUCKET_ITEM] = new SpecialBufferHandler(BufferHandler_Eat_GasBucket_Item);
        SpecialBufferState[EBufferType.EBT_GAS_BUCKET_ITEM] = false;        
        
        SpecialBufferList[EBufferType.EBT_NITROGEN_ITEM] = new SpecialBufferHandler(BufferHandler_Nitrogen_Item);
        SpecialBufferState[EBufferType.EBT_NITROGEN_ITEM] = false;

        SpecialBufferList[EBufferType.EBT_RANDOMBUFFER_ADDGAS] = new SpecialBufferHandler(BufferHandler_RandomBuffer_AddGas);
        SpecialBufferState[EBufferType.EBT_RANDOMBUFFER_ADDGAS] = false;
	}

	/// <summary>
	/// Extra items from the item-race manager and then from the owner vehicle are appended to
	/// BufferItems before the instantiation loop, so they get instances too. Appended prefabs never
	/// replace a type that an earlier entry already filled.
	/// </summary>
	private void Init()
	{
		if( bInit )
		{
		    return;
		}
		
		bInit = true;
		// An empty array lets AddExtraBuffers read Length and lets the loop run without a null
		// check.
		if( null == BufferItems )
		{
			BufferItems = new GameObject[0];
		}
        //#jira 1660
        irInit();
		//初始化载具特殊道具
        if (ownerVehicle)
        {
            BufferItem[] extraBuffers = ownerVehicle.GetDynamicBufferItemArray();
            if (extraBuffers != null && extraBuffers.Length > 0)
            {
                AddExtraBuffers(extraBuffers);
            }
        }
		BufferItem bItem = null;
		GameObject item =  null;
		foreach (GameObject obj in BufferItems)
		{
            if (null != obj)
            {
                // Every non-null prefab must carry a BufferItem component; its Type picks the
                // slot.
                EBufferType type = obj.GetComponent<BufferItem>().Type;
                if ( null == realBufferItems[(int)type] )
                {
                    // Each clone is parented under this manager's transform, so it follows the
                    // vehicle in the hierarchy.
                    item = UnityEngine.Object.Instantiate(obj) as GameObject;
                    bItem = item.GetComponent<BufferItem>();
                    item.transform.parent = this.transform;
                    realBufferItems[(int)bItem.Type] = bItem;
                }
            }
            else
            {
                // Null entries are logged and skipped, and their slot stays empty.
                ssLogger.LogErrorFinalDistribution(obj);
            }
		}
        FinishPrePlayAllBuffers = false;
		//预播放所有可预播放的道具释放一些必要资源，修复第二局游戏又要卡一次(预加载下一局游戏过程中程序phaseChanged出现异常导致流程混乱)的问题（非预加载掉帧依旧存在）
        StartCoroutine(PrePlayCoroutine(0.1f));
	}

    /// <summary>
    /// 将本局的buffer生命周期（毫秒）写回参数
    /// </summary>
    /// <param name="param"></param>
	public void SaveUpdateBufferLife(ref Protocol.VehiclePhyParam param)
    {
        if (null == bufferLife)
        {
            return;
        }
        param.dwBigBoostTime = (uint)(bufferLife[(int)EBufferType.EBT_BIGBOOST].Value * 1000);
        param.dwMagnetTime = (uint)(bufferLife[(int)EBufferType.EBT_MAGNITUDE].Value * 1000);
        param.dwGhostTime = (uint)(bufferLife[(int)EBufferType.EBT_GHOST].Value * 1000);
        param.dwSuperNitroTime = (uint)(bufferLife[(int)EBufferType.EBT_TURBO].Value * 1000);
        param.dwMiniJetTime = (uint)(bufferLife[(int)EBufferType.EBT_MINIJET].Value * 1000);
        param.dwSpecialMiniBoostTime = (uint)(bufferLife[(int)EBufferType.EBT_SPE_MINIBOOST].Value * 1000);
        param.dwLandMiniBoostTime = (uint)(bufferLife[(int)EBufferType.EBT_LAND_MINIBOOST].Value * 1000);
        param.dwCheckBoostTime = (uint)(bufferLife[(int)EBufferType.EBT_CHECK_BOOST].Value * 1000);
        param.dwShootTime = (uint)(bufferLife[(int)EBufferType.EBT_SHOOT_SCORE].Value * 1000);
        param.dwFlyTime = (uint)(bufferLife[(int)EBufferType.EBT_POPCORN_FLY].Value * 1000);
    }

    /// <summary>
    /// 读入外部模式获取buffer生命周期
    /// </summary>
    /// <param name="param"></param>
    public void SeverUpdateBufferLife(Protocol.VehiclePhyParam param)
    {
        // The cooldown arrays must exist before the Valentine cooldown total is written further
        // down.
        InitAllBufferCoolDownTime();
        // The table is rebuilt only when it does not exist yet or the car changed in relay mode.
        // Otherwise the lifetimes from an earlier round are kept and param is ignored. Each entry
        // starts at -1, and the ten server fields are then divided by 1000; for example, 3000 ms
        // becomes 3.0 s.
        if (null == bufferLife || RelayModeManager.IsChangeCar)
        {
            bufferLife = new FloatCrypto[(int)EBufferType.EBT_NO_BUFFER + 1];
            for (int i = 0; i <= (int)EBufferType.EBT_NO_BUFFER; ++i )
            {
                bufferLife[i] = new FloatCrypto(-1f);
            }
            
            //get cd time from EBufferType.EBT_BIGBOOST    2     //长按喷气    X
            bufferLife[(int)EBufferType.EBT_BIGBOOST].Value = (float)param.dwBigBoostTime / 1000;
            //get cd time from EBufferType.EBT_MAGNITUDE   3     //吸铁
            bufferLife[(int)EBufferType.EBT_MAGNITUDE].Value = (float)param.dwMagnetTime / 1000;
            //get cd time from EBufferType.EBT_GHOST       5     //幽灵              15
            bufferLife[(int)EBufferType.EBT_GHOST].Value = (float)param.dwGhostTime / 1000;

            //get cd time from EBufferType.EBT_TURBO       11    //极限氮气，超级加速
            bufferLife[(int)EBufferType.EBT_TURBO].Value = (float)param.dwSuperNitroTime / 1000;

            //get cd time from EBufferType.EBT_MINIJET     1     //小喷气 超级巨星使用后时间数据跳变
            bufferLife[(int)EBufferType.EBT_MINIJET].Value = (float)param.dwMiniJetTime/1000;

            //get cd time from EBufferType.EBT_SPE_MINIBOOST    7    //落地加速（在空中按S，落地后加速度）     8

            bufferLife[(int)EBufferType.EBT_SPE_MINIBOOST].Value = (float)param.dwSpecialMiniBoostTime / 1000;

            //get cd time from EBufferType.EBT_LAND_MINIBOOST   8    //着地惯性加速（特惠赛车特殊技能使用）      9

            bufferLife[(int)EBufferType.EBT_LAND_MINIBOOST].Value = (float)param.dwLandMiniBoostTime / 1000;

            //get cd time from EBufferType.EBT_CHECK_BOOST         9     //检查点加速        24
            bufferLife[(int)EBufferType.EBT_CHECK_BOOST].Value = (float)param.dwCheckBoostTime / 1000;

            //get cd time from EBufferType.EBT_SHOOT_SCORE 22    //Flyg的降临，我从天上掉下来了。技能里间
            bufferLife[(int)EBufferType.EBT_SHOOT_SCORE].Value = (float)param.dwShootTime / 1000;
            //get cd time from EBufferType.EBT_POPCORN_FLY 34    //LuckFrog的爆炸飞行模式

            bufferLife[(int)EBufferType.EBT_POPCORN_FLY].Value = (float)param.dwFlyTime / 1000;
        

            // for combo
            Protocol.StartGameData data = ssPlayerInfo.Instance.StartGameDataParam;
            // Start data is optional. Without it, only the ten vehicle-parameter lifetimes are
            // set.
            if (null != data)
            {
                if (data.bHasComboModeCfg == 1)
                {
                    // Both random-item lifetimes come from the combo config. For example, a
                    // dwLargerTime of 5000 gives 5 s.
                    Protocol.ComboModeCfg cfg = data.stComboModeCfg;

                    //EBT_RAND_ITEM_MAGNITUDE 37 大吸磁,道具
                    bufferLife[(int)EBufferType.EBT_RAND_ITEM_MAGNITUDE].Value = (float)cfg.dwLargerTime / 1000;
                    //EBT_RAND_ITEM_SUPER_NITRO 38 超级氮气道具
                    bool bHasSkill29 = false;
                    // Scans the first bVehicleSkillNum entries and stops at the first skill whose
                    // wID is 29.
                    for (int i = 0, iCount = data.bVehicleSkillNum; i < iCount; ++i)
                    {
                        Protocol.VehicleSkill tmpSkill = data.astVehicleSkill[i];
                        if (tmpSkill.wID == 29)
                        {
                            bHasSkill29 = true;
                            break;
                        }
                    }
                    // With that skill, super nitro uses dwCliNeedLargerTime; without it, it shares
                    // dwLargerTime with the random magnitude item.
                    bufferLife[(int)EBufferType.EBT_RAND_ITEM_SUPER_NITRO].Value = (float)(bHasSkill29 ? cfg.dwCliNeedLargerTime : cfg.dwLargerTime) / 1000;
                }

                // This value goes into the shared cooldown total, not into bufferLife. Update
                // clamps the current cooldown for this type to it.
                if (data.bHasDFModeInfo == 1)
                {
                    //情人节
                    BufferTotalCoolTime[(int)EBufferType.EBT_VALENTINE_BOMB].Value = (float)data.stDFModeInfo.dwNuclearBoomCDFlushTime / 1000;
                }
            }
        }
    }
	
    /// <summary>
    /// Waits delayTime seconds, then runs the warm-up once.
    /// </summary>
    protected IEnumerator PrePlayCoroutine(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        PrePlayAllBuffers();
    }

    /// <summary>
    /// Init must come first so the item slots exist. The cooldown arrays are created only if they
    /// are still missing, so values another manager already set are kept.
    /// </summary>
    void Start()
    {
        Init();
        InitAllBufferCoolDownTime();
    }

    /// <summary>
    /// Every enabled manager subtracts its frame time from the same shared static arrays. The
    /// item-race cooldowns are updated first.
    /// </summary>
    void Update()
    {
        irUpdateCDTimes();
        for (int index = 0; index < (int)EBufferType.EBT_NO_BUFFER + 1; index++)
        {
            if (BufferCurCoolTime[index].Value > 0)
            {
                BufferCurCoolTime[index].Value -= Time.deltaTime;
                // The clamp keeps the value between 0 and the total. For example, 0.05 left with a
                // deltaTime of 0.1 gives -0.05, clamped to exactly 0, so the completion log fires
                // once. When the total is 0, any positive remainder drops straight to 0.
                BufferCurCoolTime[index].Value = Mathf.Clamp(BufferCurCoolTime[index].Value, 0, BufferTotalCoolTime[index].Value);
                if (BufferCurCoolTime[index].Value == 0)
                {
                    ssLogger.Log(((EBufferType)index).ToString() + " Cool Down Complete!");
                }
            }
        }
    }

    /// <summary>
    /// Creates both arrays, filled with zero, whenever either one is null. Existing arrays are left
    /// untouched.
    /// </summary>
    void InitAllBufferCoolDownTime()
    {
        if (null == BufferTotalCoolTime || null == BufferCurCoolTime)
        {
            BufferTotalCoolTime = new FloatCrypto[(int)EBufferType.EBT_NO_BUFFER + 1];
            BufferCurCoolTime = new FloatCrypto[(int)EBufferType.EBT_NO_BUFFER + 1];

            for (int i = 0; i <= (int)EBufferType.EBT_NO_BUFFER; ++i)
            {
                BufferCurCoolTime[i] = new FloatCrypto(0f);
                BufferTotalCoolTime[i] = new FloatCrypto(0f);
            }

            
        }
    }

    /// <summary>
    /// Resets only the remaining times; the totals are kept.
    /// </summary>
    void ClearAllBufferCoolDownTime()
    {
        for (int i = 0; i <= (int)EBufferType.EBT_NO_BUFFER; ++i )
        {
            BufferCurCoolTime[i].Value = 0;
        }
        ssLogger.Log("ClearAllBufferCoolDownTime");
    }
    /// <summary>
    /// Plays and then stops every inactive item once, with effects and sound switched off and
    /// BufferMgrInitIng set so the item can tell this is a warm-up. The flags are restored
    /// afterwards. EBT_EMERGENT_GAS is skipped.
    /// </summary>
    public void PrePlayAllBuffers()
    {
        foreach (BufferItem item in realBufferItems)
        {
            if (item && !item.Active && item.Type != EBufferType.EBT_EMERGENT_GAS)
            {
                item.BufferMgrInitIng = true;
                item.EnableEffect = false;
                item.EnableSound = false;
                item.PlayEffects(ownerVehicle, ssUtil.ZeroVect, null, EBufferTriggerType.Normal);
                item.StopEffects();
                item.EnableEffect = true;
                item.EnableSound = true;
                item.BufferMgrInitIng = false;
            }
        }
        //SCORE_COIN由于显示控制没有放到ssScoreMgr.PlayEffectSound中，而在Mgr中控制UI分数及金币的显示，
        //故visible状态初始的设为false屏蔽UI迷你分数及金币显示的效果，在此增加重置用以在游戏时修改为true
        ssScoreMgr.Instance.EnableScoreAndCoin = true;

        // Remaining cooldowns are cleared only in the NONE or ASK_NO2 timeline states; in any
        // other state they are kept.
        if( (ssGameWorld.GameTimelineState.NONE == ssGameWorld.Instance.m_GameTimeLineState)
            || (ssGameWorld.GameTimelineState.ASK_NO2 == ssGameWorld.Instance.m_GameTimeLineState) )
        {
            //清除道具cd记录，预播放完成时
            ClearAllBufferCoolDownTime();
        }
        FinishPrePlayAllBuffers = true;
    }

    /// <summary>
    /// Returns false for EBT_NONE, for special types and for types with no instance. Otherwise the
    /// item decides based on the owner vehicle.
    /// </summary>
    public bool CanPlayBufferItem(EBufferType type)
    {
        BufferItem item = GetBufferItem(type);
        if (null != item)
        {
            return item.CanPlay(ownerVehicle);
        }
        else
        {
            return false;
        }       
    }

	/// <summary>
	/// 获取道具实例
	/// </summary>
	/// <returns>The item.</returns>
	/// <param name="type">Type.</param>
	public BufferItem GetBufferItem( EBufferType type )
	{
        // Special types return null even if their item slot holds an item, so callers never drive
        // them as plain items.
        if ( type == EBufferType.EBT_NONE )
        {
            return null;
        }

        if (SpecialBufferList.ContainsKey(type))
        {
            return null;
        }

		return realBufferItems[(int)type];
	}

    /// <summary>
    /// Indexes the array directly, without the NONE or special-type filtering that GetBufferItem
    /// applies.
    /// </summary>
    public bool HasBufferItem(EBufferType type)
    {
        if (null != realBufferItems[(int)type])
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// StopEffects is called until Active turns false, so stacked activations are fully unwound.
	/// Items whose type is in _excludeType keep running.
	/// </summary>
	public void StopAll(List<EBufferType> _excludeType = null)
	{
		foreach (BufferItem item in realBufferItems)
        {
            if (item)
            {
                if (_excludeType == null || !_excludeType.Contains(item.Type))
                {
                    if (item.Active || item.gameObject.active)
                    {
                        while (item.Active)
                        {
                            item.StopEffects();
                        }
                    }
                }
            }
        }

        // Walks a copied key list. Mass enlarger is deactivated repeatedly because its handler
        // lowers a counter one step per call and reports active until the counter reaches zero.
        // Every other active special type needs only one call.
        List<EBufferType> allkeys = new List<EBufferType>(SpecialBufferList.Keys);
        foreach (EBufferType key in allkeys)
        {
            if ( key == EBufferType.EBT_MASS_ENLARGER )
            {
                while ( SpecialBufferState[key] )
                {
                    DeActiveBuffer(key);
                }
            }
            else if (SpecialBufferState[key])
            {
                DeActiveBuffer(key);
            }
        }
	}

    /// <summary>
    /// The same unwinding as StopAll, limited to items whose runtime type is T or derives from T.
    /// Special buffers are not touched.
    /// </summary>
    public void StopAllForType<T>() where T: BufferItem
    {
        foreach (BufferItem item in realBufferItems)
        {
            if (item && item is T)
            {
                if (item.Active || item.gameObject.active)
                {
                    while (item.Active)
                    {
                        item.StopEffects();
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// 激活道具BUFF效果
	/// </summary>
	/// <param name="type">道具类型</param>
	/// <param name="Param1">BUFF有效时间（秒）</param>
	public BufferItem ActiveBuffer( EBufferType type, ssVehicle vehicle, float Param1, Vector3 eventPos )
	{
        Init();
		BufferItem item = realBufferItems[(int)type];
		if( null != item )
		{
		    item.PlayEffects( vehicle, Param1, eventPos);
		    return item;
		}
		
		return  null;
	}
	
	/// <summary>
	/// 激活道具BUFF效果
	/// </summary>
	/// <param name="type">道具类型</param>
	/// <param name="CustomLife">BUFF有效时间（秒）</param>
	public BufferItem ActiveBuffer( EBufferType type, ssVehicle vehicle, Vector3 eventPos, bool bShowUI = true, bool bRacerSkill = false, 
        float CustomLife = -1.0f, bool byVehicleSkill = false, float Param2 = 0f,EBufferTriggerType eTriggerType = EBufferTriggerType.Normal )
	{
        Init();
		BufferItem item = realBufferItems[(int)type];

        if (SpecialBufferList.ContainsKey(type))
        {
            // A special type fires only while its state is false. One-shot handlers return false,
            // so they can fire again on every call.
            if (SpecialBufferState[type] == false)
            {
                SpecialBufferHandler buf = SpecialBufferList[type];
                // On this path the handler's result is not stored, so the state stays false. Every
                // later racer-skill call increments the vehicle's MassBufferCount again.
                if (bRacerSkill && EBufferType.EBT_MASS_ENLARGER == type)
                {
                    // racer 大力水手的技能，每次技能吸磁器增加1s(静态字段不要绑定)，依然叠加激活
                    buf(true, 0.0f);
                }
                else
                {
                    SpecialBufferState[type] = buf(true, Param2);
                }
            }
            return null;
        }

		if( null != item )
		{
            //cd判断需加在所有UI有关资源之上 @#jira 1155
            if (BufferCurCoolTime[(int)type].Value > 0f)
            {
                ssLogger.Log(item.Type.ToString() + " Do Dot Cool Down Complete!");
                return null;
            }

            if (bShowUI && (null != uiBufferAdded))
            {
                uiBufferAdded.OnAddBuffer(type);
            }

            // bRacerSkill takes precedence over byVehicleSkill, and either one overrides the
            // eTriggerType that was passed in.
            if (bRacerSkill)
            {
                eTriggerType = EBufferTriggerType.RacerSkill;
            }
            else if( byVehicleSkill )
            {
                eTriggerType = EBufferTriggerType.VehicleSkill;
            }

            // @#bug4257 修改因为道具类型不匹配导致资源非空
            ProcessParam2ForNormalBuffer(type, item, Param2);

            // The lifetime is chosen in this order: a positive CustomLife, then this round's
            // bufferLife entry (which may hold -1), then null.
            if (CustomLife > 0f)
            {
                item.PlayEffects(vehicle, eventPos, new FloatCrypto( CustomLife ), eTriggerType );
            }
            else if( null != bufferLife )
            {
                item.PlayEffects(vehicle, eventPos, bufferLife[(int)type], eTriggerType);
            }
            else
            {
                item.PlayEffects(vehicle, eventPos, null, eTriggerType);
            }
            if (false == helpFinished)
            {
                BufferToHelp(type);
            }
		    return item;
		}
		
		return  null;
	}

    /// <summary>
    /// What Param2 means depends on the type: a combo level, a score ratio, a maximum AI car count
    /// or a maximum NPC count. Integer casts truncate, so 2.9 becomes 2. The `as` casts skip items
    /// of a different class, and types not listed here ignore Param2.
    /// </summary>
    private void ProcessParam2ForNormalBuffer(EBufferType _type, BufferItem _bufferItem, float _param2)
    { 
        // @#bug4257 修改因为道具类型不匹配导致资源非空
        if (_type == EBufferType.EBT_MINIBOOST)
        {
            MiniBoostBuffer mbBuffer = _bufferItem as MiniBoostBuffer;
            if (null != mbBuffer)
            {
                mbBuffer.ComboLevel = (int)_param2;
            }
        }
        //Ghost combo
        else if (_type == EBufferType.EBT_GHOST_COMBO_SCORE)
        {
            GhostComboScoreBuffer gghostBuffer = _bufferItem as GhostComboScoreBuffer;
            if (null != gghostBuffer)
            {
                gghostBuffer.SetComboScoreRatio(_param2);
            }
        }
        //Extra combo
        else if (_type == EBufferType.EBT_CLIENT_BUFFER)
        {
            ExtraComboScoreBuffer exgghostBuffer = _bufferItem as ExtraComboScoreBuffer;
            if (null != exgghostBuffer)
            {
                exgghostBuffer.SetExtraScoreRatio(_param2);
            }
        }
        else if (_type == EBufferType.EBT_CLONE_GHOST)
        {
            CloneGhostBuffer fghostBuffer = _bufferItem as CloneGhostBuffer;
            if (null != fghostBuffer)
            {
                fghostBuffer.MaxAICarNum = (int)_param2;
            }
        }
        else if (_type == EBufferType.EBT_TCarAntiGravityBeam)
        {
            AntiGravityBeamBuffer agbBuffer = _bufferItem as AntiGravityBeamBuffer;
            if (null != agbBuffer)
            {
                agbBuffer.MaxDestroyNpcNum.Value = (int)_param2;
            }
        }
    }

    /// <summary>
	/// 激活道具BUFF效果
	/// </summary>
	/// <param name="type">道具类型</param>
	/// <param name="CustomLife">BUFF有效时间（秒）</param>
    public BufferItem ActiveBuffer(EBufferType type, bool bShowUI = true, bool bRacerSkill = false, float CustomLife = -1.0f,
                                    bool byVehicleSkill = false, float param2 = 0f, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
	{
        // The vehicle is this manager's owner, but the event position is always the player
        // vehicle's position.
        if ( type == EBufferType.EBT_NONE )
        {
            return null;
        }

        return ActiveBuffer(type, ownerVehicle, ssPlayerVehicle.Instance.selfTransform.position, bShowUI, bRacerSkill, CustomLife, byVehicleSkill, param2, eTriggerType);
	}
	
	/// <summary>
	/// 失效道具BUFF效果
	/// </summary>
	/// <param name="type">道具类型</param>
	public void DeActiveBuffer( EBufferType type )
	{
        if ( type == EBufferType.EBT_NONE )
        {
            return;
        }

        if (SpecialBufferList.ContainsKey(type))
        {
            // Mass enlarger's handler runs even when its state is false, so its counter can still
            // be lowered; the handler never lets it go below zero.
            if ( SpecialBufferState[type] || EBufferType.EBT_MASS_ENLARGER == type)
            {
                SpecialBufferHandler buf = SpecialBufferList[type];
                SpecialBufferState[type] = buf( false, 0f );
            }

            return;
        }

        if (null != realBufferItems[(int)type])
        {
            realBufferItems[(int)type].StopEffects();
        }
	}
	
	/// <summary>
	/// 设置道具BUFF效果参数
	/// </summary>
	/// <param name="type">道具类型</param>
	/// <param name="param">BUFF参数</param>
	public void SetBufferParam(EBufferType type,params object[] param)
	{
		Init();
		
		BufferItem item = realBufferItems[(int)type];
		
		if(null != item)
		{
			item.SetParam(param);
		}	
	}
	
	/// <summary>
	/// 道具对加速度的影响
	/// </summary>
	/// <returns>The total acceleration.</returns>
	public float GetTotalAcceleration(float fCurrentSpeed) {
		
		float AddSpeed = 0f;
		foreach(BufferItem item in realBufferItems) {
			if(null != item && item.Active) {
				AddSpeed += item.GetAcceleration(fCurrentSpeed);
			}
		}
		return AddSpeed;
	}	

    /// <summary>
    /// Adds 0.4 of the tank and returns false, so the state stays inactive and the handler can fire
    /// on every activation.
    /// </summary>
    private bool BufferHandler_EmergentGas(bool bActive, float Param2 = 0f)
    {		
				
        if (true == bActive)
        {
            ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssPlayerVehicle.Instance.selfTransform.position);
            ssPlayerVehicle.Instance.AddGas(0.4f,false);  
        }		

        return false;
    }

    /// <summary>
    /// Multiplying the magnet duration by 1e6 keeps it running until deactivation, which divides it
    /// back; for example, 10 s becomes 1e7 s and then 10 s again. The multiply and divide alternate
    /// only because activation requires the state to be false and deactivation requires it to be
    /// true.
    /// </summary>
    private bool BufferHandler_Magnitude_Gift(bool bActive, float Param2 = 0f)
    {
        BufferItem magBufItem = GetBufferItem(EBufferType.EBT_MAGNITUDE);
        if (true == bActive)
        {
            magBufItem.BufferDuration = magBufItem.BufferDuration * 1000000.0f;
            this.realBufferItems[(int)EBufferType.EBT_MAGNITUDE].PlayEffects(ssPlayerVehicle.Instance, ssUtil.ZeroVect, null, EBufferTriggerType.Normal );
        }
        else
        {
            magBufItem.BufferDuration = magBufItem.BufferDuration / 1000000.0f;
            DeActiveBuffer(EBufferType.EBT_MAGNITUDE);
        }
        
        return bActive;
    }

    /// <summary>
    /// Pure flag handlers: the stored state is the effect, and other code reads it through
    /// IsBufferActive.
    /// </summary>
    private bool BufferHandler_Score_Enhancer(bool bActive, float Param2 = 0f)
    {
        return bActive;
    }

    private bool BufferHandler_Efficient_Gas(bool bActive, float Param2 = 0f)
    {
        return bActive;
    }

    private bool BufferHandler_EmergentGas_Gift(bool bActive, float Param2 = 0f)
    {
        if (true == bActive)
        {
            // 如果是机器人，灌水道具不生效，直接发30%金币道具
            ssPlayerVehicle pVehicle = ssPlayerVehicle.Instance;
            // The gift counter goes up only when the possess data is not Self and the vehicle is
            // not the relay car in relay mode.
            if (false == pVehicle.PossessData.Self && !pVehicle.IsRelayCarInRelayMode)
            {
                ssPlayerVehicle.Instance.GiftGas = ssPlayerVehicle.Instance.GiftGas + 1;
            }
        }

        return bActive;
    }

    /// <summary>
    /// Mirrors the state onto the player vehicle, so deactivation also clears the shield.
    /// </summary>
    private bool BufferHandler_Shield(bool bActive, float Param2 = 0f)
    {
        ssPlayerVehicle.Instance.bHasShield = bActive;
        return bActive;
    }

    /// <summary>
    /// A counter lets activations stack. For example, two activations give 2, and after one
    /// deactivation the count is 1 and the buffer is still active.
    /// </summary>
    private bool BufferHandler_MassEnlarger(bool bActive, float Param2 = 0f)
    {
        ssPlayerVehicle logicVehicle = ssPlayerVehicle.Instance;
        if (true == bActive)
        {
            logicVehicle.MassBufferCount = logicVehicle.MassBufferCount + 1;
        }
        else
        {
            if (logicVehicle.MassBufferCount > 0)
            {
                logicVehicle.MassBufferCount = logicVehicle.MassBufferCount - 1;
            }
        }

        return (logicVehicle.MassBufferCount > 0);
    }

    private bool BufferHandler_Radar(bool bActive, float Param2 = 0f)
    {
        return bActive;
    }

    /// <summary>
    /// Saves the original big-boost duration on the first call, even if that call is a
    /// deactivation. Activation sets the duration from iRandItemPara1 in milliseconds (4000 gives 4
    /// s) and plays the item on the player vehicle. Deactivation restores the saved duration and
    /// stops the item.
    /// </summary>
    private bool BufferHandler_Rand_SuperNitro(bool bActive, float Param2 = 0f)
    {
        BufferItem superNitroBuffer = GetBufferItem(EBufferType.EBT_BIGBOOST);
        if (m_fInit_BigBoostDur < 0)
        {
            m_fInit_BigBoostDur = superNitroBuffer.BufferDuration;
        }

        if (true == bActive)
        {
            int param1 = PlayerInfo.StartGameDataParam.iRandItemPara1;
            superNitroBuffer.BufferDuration = param1 / 1000.0f;
            superNitroBuffer.PlayEffects(ssPlayerVehicle.Instance, ssUtil.ZeroVect, null, EBufferTriggerType.Normal);
        }
        else
        {
            superNitroBuffer.BufferDuration = m_fInit_BigBoostDur;
            DeActiveBuffer(EBufferType.EBT_BIGBOOST);
        }

        return bActive;
    }

    /// <summary>
    /// Same pattern as the super-nitro handler, applied to the magnet item with its own saved
    /// duration.
    /// </summary>
    private bool BufferHandler_Rand_Magnitude(bool bActive, float Param2 = 0f)
    {
        BufferItem magnitudeBuffer = GetBufferItem(EBufferType.EBT_MAGNITUDE);
        if (m_fInit_MagnitudeDur < 0)
        {
            m_fInit_MagnitudeDur = magnitudeBuffer.BufferDuration;
        }

        if (true == bActive)
        {
            int param1 = PlayerInfo.StartGameDataParam.iRandItemPara1;
            magnitudeBuffer.BufferDuration = param1 / 1000.0f;
            magnitudeBuffer.PlayEffects(ssPlayerVehicle.Instance, ssUtil.ZeroVect, null, EBufferTriggerType.Normal);
        }
        else
        {
            magnitudeBuffer.BufferDuration = m_fInit_MagnitudeDur;
            DeActiveBuffer(EBufferType.EBT_MAGNITUDE);
        }

        return bActive;
    }

    /// <summary>
    /// iRandItemPara1 is treated as a percent here, so 30 adds 0.3 of the tank. The recorded event
    /// amount is that ratio times tank capacity. Returns false, so it can fire every time.
    /// </summary>
    private bool BufferHandler_Rand_EmergentGas(bool bActive, float Param2 = 0f)
    {
        if (true == bActive)
        {
            int param1 = PlayerInfo.StartGameDataParam.iRandItemPara1;
            ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssPlayerVehicle.Instance.selfTransform.position);
            float fAddRatio = param1 / 100.0f;
            ssPlayerVehicle.Instance.AddGas(fAddRatio, false);
            // new added
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.EGAET_RANDITEM_NOS, fAddRatio * player.MaxFuelTankCapacity);
        }

        return false;
    }

    /// <summary>
    /// Param2 is passed to AddGas as the ratio unchanged and recorded as ratio times capacity.
    /// Returns false.
    /// </summary>
    private bool BufferHandler_EatGold_AddGas(bool bActive, float Param2 = 0f)
    {
        if (true == bActive)
        {
            ssPlayerVehicle.Instance.AddGas(Param2, false);
            // new added
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.EGAET_EATGOLD, Param2 * player.MaxFuelTankCapacity);
        }

        return false;
    }

    private bool BufferHandler_Eat_GasBucket_Item(bool bActive, float Param2 = 0f)
    {
        // Nothing happens when the game world is missing or the round has ended by the station
        // condition.
        if (true == bActive && null != ssGameWorld.Instance && !ssGameWorld.Instance.EndByStationCondition)
        {
            // The ratio stays 0 outside station mode or without a fast-burn config, yet the voice,
            // the UI notice and the record still happen.
            float fAddRatio = 0f;
            if (ssGameWorld.Instance.IsInStationMode && null != ssGameWorld.Instance.StationModeMgr)
            {
                // 加油道具的加油效率系数
                Protocol.LogicFastBurn logic = (Protocol.LogicFastBurn)ssGameWorld.Instance.StationModeMgr.GetLogicCfg(
                    Protocol.ENMSTATIONLOGICTYPE.ENMSTATIONLOGICTYPE_FAST_BURN);
                if (null != logic)
                {
                    // dwRefuelRatio is in thousandths; for example, 250 gives 0.25 of the tank.
                    // The recorded amount is ratio times capacity times 1000, truncated to int.
                    fAddRatio = (int)logic.dwRefuelRatio / 1000.0f;
                }
            }

            ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssPlayerVehicle.Instance.CachedTM.position);
            if (null != ssGameWorld.Instance && null != ssGameWorld.Instance.uiBufferAdded)
            {
                ssGameWorld.Instance.uiBufferAdded.OnAddBuffer(EBufferType.EBT_EMERGENT_GAS);
            }
            ssPlayerVehicle.Instance.AddGas(fAddRatio, true);
            GameDataStaticMgr.AddItemEffectInfo(
                EBufferType.EBT_GAS_BUCKET_ITEM, 
                0.0f, 
                (int)(fAddRatio * ssPlayerVehicle.Instance.MaxFuelTankCapacity * 1000.0f), 
                0, 
                0);
        }

        return false;
    }

    /// <summary>
    /// In station mode, picking up the item also fires turbo through the game world's manager,
    /// which may not be this one. The effect record is written in every mode.
    /// </summary>
    private bool BufferHandler_Nitrogen_Item(bool bActive, float Param2 = 0f)
    {
        if (true == bActive)
        {
            if (ssGameWorld.Instance.IsInStationMode)
            {
                ssPlayerVehicle.Instance.PickUpNo2InStationMode();
                ssGameWorld.Instance.BufferMgr.ActiveBuffer(EBufferType.EBT_TURBO);
            }

            GameDataStaticMgr.AddItemEffectInfo(
                EBufferType.EBT_NITROGEN_ITEM,
                0.0f,
                0,
                0,
                0);
        }

        return false;
    }

    /// <summary>
    /// Param2 is in thousandths; for example, 150 gives 0.15. The same amount is reported to the
    /// item record, the gas event and the racer, when a racer exists.
    /// </summary>
    private bool BufferHandler_RandomBuffer_AddGas(bool bActive, float Param2 = 0f)
    {
        if (true == bActive && null != ssGameWorld.Instance)
        {
            float fAddRatio = Param2 * 0.001f;
            ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssPlayerVehicle.Instance.CachedTM.position);
            if (null != ssGameWorld.Instance && null != ssGameWorld.Instance.uiBufferAdded)
            {
                ssGameWorld.Instance.uiBufferAdded.OnAddBuffer(EBufferType.EBT_RANDOMBUFFER_ADDGAS);
            }
            ssPlayerVehicle.Instance.AddGas(fAddRatio, false);
            GameDataStaticMgr.AddItemEffectInfo(
                EBufferType.EBT_RANDOMBUFFER_ADDGAS,
                0.0f,
                (int)(fAddRatio * ssPlayerVehicle.Instance.MaxFuelTankCapacity * 1000.0f),
                0,
                0);
            // new added
            GameDataStaticMgr.AddGasEvent(Protocol.ENMGAMEADDGASEVENTTYPE.EGAET_RANDOM_BUFFER, fAddRatio * player.MaxFuelTankCapacity);
            if (null != ssRacer.Instance)
            {
                ssRacer.Instance.AddRandomBufferAntiInfo(EBufferType.EBT_RANDOMBUFFER_ADDGAS, (int)(fAddRatio * ssPlayerVehicle.Instance.MaxFuelTankCapacity * 1000.0f));
            }
        }

        return false;
    }


    //show help for a buff the first time the player gets it
    private void BufferToHelp(EBufferType type)
    {
        // The key is the enum name. When the key is absent or stored as nonzero, nothing happens.
        string key = type.ToString();

        if (PlayerPrefs.HasKey(key) 
            && (PlayerPrefs.GetInt(type.ToString()) == 0)
            && (null != ssHelpManager.HelpRootCom) )
        {
        	ssHelpManager.HelpRootCom.HelpPause(key,null);
        }
    }

    /// <summary>
    /// Does nothing when the minimal-boost slot is empty or not a MiniBoostBuffer.
    /// </summary>
    public void StopComboCoolDown()
    {
        MiniBoostBuffer minibooster = GetBufferItem(EBufferType.EBT_MINIBOOST) as MiniBoostBuffer;
        if (null != minibooster)
        {
            minibooster.DisableCoolDown = true;
        }
    }

    /// <summary>
    /// Same lookup as StopComboCoolDown; the count is written only when the item exists.
    /// </summary>
    public void SetComboCount(int combo)
    {
        MiniBoostBuffer minibooster = GetBufferItem(EBufferType.EBT_MINIBOOST) as MiniBoostBuffer;
        if (null != minibooster)
        {
            minibooster.mComboChaCount = combo;
        }
    }

    /// <summary>
    /// Appends without removing duplicates; for example, 3 entries plus 2 gives 5, with the new
    /// entries at indices 3 and 4. Instances are created only in Init, so entries appended after
    /// Init get no instance.
    /// </summary>
    public void AddExtraBuffers(BufferItem[] extraBuffers)
    {
        int oldLength = BufferItems.Length;
        int extraLength = extraBuffers.Length;
        int newLength = oldLength + extraLength;
        Array.Resize<GameObject>(ref BufferItems, newLength);
        for (int i = 0; i < extraLength; ++i)
        {
            BufferItems[i + oldLength] = extraBuffers[i].gameObject;
        }
    }

    /// <summary>
    /// Runs inside Init before the vehicle items are appended, so item-race prefabs come earlier in
    /// BufferItems.
    /// </summary>
    void irInit()
    {
        if (irItemRaceManager.Instance)
        {
            AddExtraBuffers(irItemRaceManager.Instance.irBuffers);
        }
    }

    /// <summary>
    /// Runs each frame only while an item-race manager exists, and updates only the items that are
    /// irBaseSkillBuffer instances.
    /// </summary>
    void irUpdateCDTimes()
    {
        if (irItemRaceManager.Instance)
        {
            foreach (BufferItem item in realBufferItems)
            {
                if (null != item)
                {
                    irBaseSkillBuffer irBaseBuffer = item as irBaseSkillBuffer;
                    if (irBaseBuffer)
                    {
                        irBaseBuffer.UpdateCDTime();
                    }
                }
            }
        }
    }
}
