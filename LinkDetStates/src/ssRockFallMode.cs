/*
 * Runs the rock-fall phase of a run. PostInitTile turns the phase on when a track element asks for
 * it, and turns it off at the next element that does not. While the phase is active, Update adds
 * to the phase mileage and calls RockSetting.UpdateRocks, which spawns and recycles falling rocks
 * across four lanes, with at most MaxVisibleRock of them on screen. RockSetting owns the pooled
 * rocks built by Init, the list of free lanes and the visibleRock slots: RandomGenerateRock takes
 * a lane, and UpdateRocks gives the lane back once its rock is 80 units behind the player.
 * RockSetting reads its counters through the static instance set in Awake, so Awake must run
 * before any rock spawns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ssRockFallMode : CommonMethodInterface
{
	/// <summary>
	/// Each value is an index into rocks and also the child object name that Init and FindType look
	/// up.
	/// </summary>
	public enum RockChannel
	{
		Rock21 = 0,
		Rock10 = 1,
		Rock01 = 2,
		Rock12 = 3
	}
	
	/// <summary>
	/// Set in Awake and cleared by Destroy; RockSetting.IncRockNum depends on it being set.
	/// </summary>
	public static ssRockFallMode rockFallMode = null;

	private bool PrepareTerminateRockFallMode = false; // 是否准备终结碎石模式（用来播放最后动画）
		
	public RockSetting rockSetting = null;

	private IntCrypto _colliderRockCount = new IntCrypto(0);
	public int ColliderRockCount { get{ return _colliderRockCount.Value; } set{ _colliderRockCount.Value = value; } } // hit count in this fall mode
	private IntCrypto _npcColliderRockCount = new IntCrypto(0);
	public int npcColliderRockCount { get{ return _npcColliderRockCount.Value; } set{ _npcColliderRockCount.Value = value; } }
	private IntCrypto _dodgeRockCount = new IntCrypto(0);
	public int DodgeRockCount { get{ return _dodgeRockCount.Value; } set{ _dodgeRockCount.Value = value; } } // valid channel count in this fall mode
	private IntCrypto _totalGenerateRockCount = new IntCrypto(0);
	public int totalGenerateRockCount { get{ return _totalGenerateRockCount.Value; } set{ _totalGenerateRockCount.Value = value; } } // all the insert rock count in this fall mode, not include pre-made rock
    private FloatCrypto _rockMileage = new FloatCrypto(0.0f);
	
	public float RockMileageThisTime { get{ return _rockMileage.Value; } set{ _rockMileage.Value = value; } } // rock mileage in this fall mode
    private FloatCrypto lastRockMileage = new FloatCrypto(0.0f); // 上一次的碎石模式的起始位置，用来记录最小间距

    public static ssRockFallMode Instance
	{
		get{ return rockFallMode; }
	}
	
	public static void Destroy()
	{
		rockFallMode = null;
    }

    /// <summary>
    /// Records this phase's dodge and hit counts as new maxima when they are larger, then zeroes
    /// all four counters; it runs on both entry and exit. RockMileageThisTime is not reset here,
    /// only in Awake.
    /// </summary>
    private void ClearRocks()
    {
        if (GameDataStaticMgr.RockModeMaxDodgeCountOnce < DodgeRockCount)
        {
            GameDataStaticMgr.RockModeMaxDodgeCountOnce = DodgeRockCount;
        }
        if (GameDataStaticMgr.RockModeMaxHitCountOnce < ColliderRockCount)
        {
            GameDataStaticMgr.RockModeMaxHitCountOnce = ColliderRockCount;
        }
		ColliderRockCount = 0; 
		npcColliderRockCount = 0;
		DodgeRockCount = 0; 
		totalGenerateRockCount = 0; 
    }

	void Awake()
	{
		rockFallMode = this;

        // Init builds the rock pool and also forces InRockFallMode off.
        if (rockSetting != null)
        {
            rockSetting.Init();
        }

        RockMileageThisTime = 0.0f;
	}
	
	// Use this for initialization
	void Start ()  
	{
		
	}
	
	static Vector3 GetWorld2LocalPosition(Transform trans, Vector3 worldPos)
	{
        return trans.InverseTransformPoint(worldPos);
	}
	
	static Vector3 GetLocal2WorldPosition(Transform trans, Vector3 localPos)
	{
        return trans.TransformPoint(localPos);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(ssGameWorld.IsGameOver)
		{
			return;
		}
        // A termination in progress stops both mileage and rock updates.
        if (ssPlayerVehicle.InRockFallMode && !PrepareTerminateRockFallMode)
        {
			// Distance for this frame is frame time times forward speed, for example 0.02 s × 30 =
			// 0.6.
			float mileage = Time.deltaTime * player.Velocity.z;
			RockMileageThisTime += Time.deltaTime * player.Velocity.z;
			GameDataStaticMgr.AddRockInformation(Time.deltaTime, mileage, 0, 0, 0);
			
			// npcCoef falls linearly and is clamped at 0; starting from 1 at the default rate of
			// 0.2 per second, it reaches 0 after 5 seconds.
			rockSetting.npcCoef -= rockSetting.npcCountAttenuationCoef * Time.deltaTime;
			if(rockSetting.npcCoef < 0)
			{
				rockSetting.npcCoef = 0;
			}
            rockSetting.UpdateRocks(playerTrans, player);
			
			
        }
	}

    /// <summary>
    /// Called by name through Invoke 1.8 seconds after entry, so renaming it breaks that call.
    /// </summary>
    private void PlayRockAnim()
    {
        rockSetting.smoke.SetActiveRecursively(true);
        // The smoke is placed 250 units ahead along the player's local z. Its local x and y are
        // then replaced with fixed values, so only the z coming from the player position is kept.
        Vector3 pos = GetLocal2WorldPosition(playerTrans, new Vector3(0, 0, 250));
        rockSetting.smoke.transform.position = pos;
        pos = rockSetting.smoke.transform.localPosition;
        pos.x = 26.7f;
        pos.y = 30;
        rockSetting.smoke.transform.localPosition = pos;

        rockSetting.SnowRockAnimation.Play(rockSetting.rockFallEnterAnimation);
    }
	
	public void PostInitTile(GameObject Tile, ssTrackManager.TrackElement element)
    {
        // The phase cannot start while an award level is being entered or is active.
        if (element.bNeedRockFallMode && AwardLevelMgr.eCurState != AWARDLEVELSTATE.PreEnterAwardLevel
            && AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene)
        {
            if (!ssPlayerVehicle.InRockFallMode)
            {
                float curRunMileage = player.GetRunMileage();
                // A zero lastRockMileage means there has been no earlier phase, so the gap is
                // measured only from the second entry on. For example, a start at 1000 followed by
                // one at 1600 gives 600, stored as an int if it is below the current minimum.
                if (lastRockMileage.Value > 0.001f)
                {
                    float dis = curRunMileage - lastRockMileage.Value;
                    if (GameDataStaticMgr.RockModeMinDistance > dis)
                    {
                        GameDataStaticMgr.RockModeMinDistance = (int)dis;
                    }
                }
                player.StopGasConsume();
                lastRockMileage.Value = curRunMileage;

                GameDataStaticMgr.IncRockModeCount();

                // Turns the rock root to the vehicle's heading before the rocks are placed.
                rockSetting.rockRoot.transform.rotation = ssPlayerVehicle.Instance.selfTransform.rotation;
                ssPlayerVehicle.InRockFallMode = true;
                rockSetting.npcCoef = 1.0f;

                // FirstEnterRockModeTime drives the 3.5 s grace period in UpdateRocks, and
                // resetting lastRockGenerateTime makes spawn intervals count from entry.
                rockSetting.FirstEnterRockModeTime = Time.time;
                rockSetting.lastRockGenerateTime = Time.time;
                // Also recalculates the spawn intervals from RockModeTimes.
                rockSetting.SetRockRootPosition(playerTrans.position);

                GameWorld.SmoothToCameraC();

                Invoke("PlayRockAnim", 1.8f); // 播一个碎石的烟雾动画

                rockSetting.fallingSmoke.SetActiveRecursively(true);

                rockSetting.SnowRockAnimation.Play(rockSetting.rockFallEnterAnimation);

                ClearRocks();
                
                // 碎石当成计时器开始提示了
                MenuComponent<MenuInGame>.Instance.StartRockWarning(3f);
            }
            // in fire mode, the elements' will be set ooutside
            element.hasEnterRockFallMode = true; 
        } // terminate
        else if (ssPlayerVehicle.InRockFallMode && !PrepareTerminateRockFallMode)
        {
            // Length of this phase in seconds, kept as a maximum across phases.
            float maxRockTimeThisTime = Time.time - rockSetting.FirstEnterRockModeTime;
            if(GameDataStaticMgr.MaxSingleRockTime < maxRockTimeThisTime)
            {
                GameDataStaticMgr.MaxSingleRockTime = maxRockTimeThisTime;
            }

            PrepareTerminateRockFallMode = true;
            ssScoreMgr.Instance.AddScore(Protocol.ScoreType.DISTANCE, ssPlayerVehicle.Instance.Velocity.z, playerTrans.position, 0, ssRockFallMode.Instance.ColliderRockCount);

            ssAudioManager.PlaySfxOnce("Sounds/BOSS/perfect");
            ssAudioManager.PlayRockFallEffect(RockModeSoundEffect.PerfectEscape);
            player.ResumeGasConsume();

            rockSetting.SnowRockAnimation.Play(rockSetting.rockFallLeaveAnimation);
            GameWorld.SmoothBackToPreviouCamera(0, 2.0f);
            // Hides every rock, frees all four lanes and empties the visible slots.
            rockSetting.DisableRocks();

            ClearRocks();

            RealTerminateRockFallMode(); // 马上修改状态
            // Each finished phase raises RockModeTimes, which shortens the spawn intervals next
            // time.
            rockSetting.RockModeTimes ++;
        }
    }
	
    // terminate rock fall mode
    private void RealTerminateRockFallMode()
    {
        PrepareTerminateRockFallMode = false;
        ssPlayerVehicle.InRockFallMode = false;
	}

    // 碎石逃脱参数基类
    [Serializable]
	public class RockSetting
	{
		[HideInInspector]
		public Animation SnowRockAnimation = null;

		[HideInInspector] // 刚开始应该是隐藏的，但是需要播个动画刚出去
        public GameObject smoke = null;

        public GameObject fallingSmoke = null;

        public GameObject rockTemplate = null;
		
		[HideInInspector]
		public GameObject rockRoot = null;

        [HideInInspector]
		public Rock[] rocks = null;

        [HideInInspector]
        public List<Transform> staticRock = new List<Transform>();
		
		private IntCrypto rockModeTimes = new IntCrypto(0);
		[HideInInspector]
		public int RockModeTimes 
		{
			get{ return rockModeTimes.Value; } 
			// Read by SetRockRootPosition to shrink both spawn intervals.
			set{ rockModeTimes.Value = value; } // everytime complete it plus the time（生成的shi头数是渐增的, reached max number control by calling server）
        } 

        [HideInInspector]
		public float firstZ = 0; // record the packed up rock tile's record
		public string rockFallEnterAnimation = "EffectIn";
		public string rockFallLeaveAnimation = "EffectOut";
		
		public float npcCoef = 1.0f;
		
		public float npcCountAttenuationCoef = 0.2f; // >= 1 means not  因为没有感应到终点，所以增加了按时间的控制
		
		public float minRockGenerateInterval = 0.8f; // 生成shi头的最小间隔
		public float minRockGenIntervalDecRate = 0.2f; // 生成shi头的最小间隔减小率
		public float minminRockGenInterval= 0.4f; // 生成shi头的最小间隔减小的下限

		private FloatCrypto _curMinRockGenerateInterval = new FloatCrypto(0.0f);
		/// <summary>
		/// Set by SetRockRootPosition; UpdateRocks gives a chance to spawn once this much time has
		/// passed since the last rock.
		/// </summary>
		private float curMinRockGenerateInterval
		{
			get{ return _curMinRockGenerateInterval.Value; } 
			set{ _curMinRockGenerateInterval.Value = value; } // 实时计算生成shi头的最小间隔
		}
		
		public float maxRockGenerateInterval = 2; // 生成shi头的最大间隔
		public float maxRockGenIntervalDecRate = 0.2f; // 生成shi头的最大间隔的减小率
		public float maxminRockGenInterval = 1.2f; // 生成shi头的最大间隔减小的下限
		
		private FloatCrypto _cuMaxRockGenerateInterval = new FloatCrypto(0.0f);
		/// <summary>
		/// Set by SetRockRootPosition; once this much time passes with no rock, UpdateRocks spawns
		/// one unconditionally.
		/// </summary>
		private float curMaxRockGenerateInterval
		{
			get{ return _cuMaxRockGenerateInterval.Value; } 
			set{ _cuMaxRockGenerateInterval.Value = value; } // 实时计算生成shi头的最大间隔
		}
		
		/// <summary>
		/// With a cap of 3 and four lanes, a lane is always free while spawning stays under the
		/// cap.
		/// </summary>
		private IntCrypto MaxVisibleRock = new IntCrypto(3); // 碎石模式最大量控制的
		/// <summary>
		/// 4个指定位置的shi头的下坠
		/// </summary>
		
		[HideInInspector]
		public Rock[] visibleRock;

        [HideInInspector]
		public float FirstEnterRockModeTime;
        [HideInInspector]
		public float lastRockGenerateTime;
        [HideInInspector]
        public float lastRandTime;
		
		/// <summary>
		/// Lanes whose rock is idle; RandomGenerateRock takes one out and UpdateRocks or
		/// DisableRocks puts it back.
		/// </summary>
		private List<RockChannel> freeRockChannels = new List<RockChannel>();
		private IntCrypto _CurRockNum = new IntCrypto(0);
		private int CurRockNum { get{ return _CurRockNum.Value; } set{ _CurRockNum.Value = value; } }
		
		// 增加显示的shi头的数量，以及记录shi头信息
		private void AddRock(Rock rock)
		{	
			// 找到可用的shi头位置放进去
			for (int i = 0; i < MaxVisibleRock.Value; i++)
			{
				if(visibleRock[i] == null)
				{
					visibleRock[i] = rock;
					rock.rock.gameObject.SetActiveRecursively(true);
					break;
				}
			}
		}
		// 增加生成的shi头计数,同时显示指定位置的新出现的shi头
		public void IncRockNum(Rock rock)
		{
			// Increments both the live count used against the cap and the phase total.
			GameDataStaticMgr.AddRockInformation(0, 0, 1, 0, 0);
			CurRockNum ++;
			ssRockFallMode.Instance.totalGenerateRockCount ++;
			AddRock(rock);
		}
		public void DecRockNum()
		{
			CurRockNum --;
		}
        
		// 设置shi头的根节点坐标
		public void SetRockRootPosition(Vector3 vehicleWorldPos)
		{
            // For example, with RockModeTimes 2 the minimum is max(0.8 - 0.4, 0.4) = 0.4 and the
            // maximum is max(2 - 0.4, 1.2) = 1.6. With the defaults, the floors are reached after
            // 2 and 4 phases.
            curMinRockGenerateInterval = Mathf.Max(minRockGenerateInterval - RockModeTimes * minRockGenIntervalDecRate
                                            , minminRockGenInterval);
            curMaxRockGenerateInterval = Mathf.Max(maxRockGenerateInterval - RockModeTimes * maxRockGenIntervalDecRate
                                            , maxminRockGenInterval);
			if(rockRoot != null)
			{	
				Transform playerTransform = ssPlayerVehicle.Instance.selfTransform;
				rockRoot.transform.parent = ssGameWorld.Instance.Compass;
				rockRoot.transform.position = playerTransform.position;
				firstZ = playerTransform.localPosition.z;
			}
		}
		

        public Transform RandomGenerateRock(Transform playerTrans, ssPlayerVehicle player, float dist = 0)
		{
			// Returns null and spawns nothing when every lane is busy.
			if(freeRockChannels.Count <= 0)
			{
				return null;
			}
			int randomIndex = (int)freeRockChannels[UnityEngine.Random.Range(0, freeRockChannels.Count)];
			// Y cancels the player's local height. Z is speed + 65 - 10 × lane + 0..19 + dist; for
			// lane 3, speed 40, a random 5 and dist 0, that gives 40 + 65 - 30 + 5 = 80.
			rocks[randomIndex].rock.localPosition = new Vector3(0, -playerTrans.localPosition.y, ssPlayerVehicle.Instance.Velocity.z + 65 - randomIndex * 10 + UnityEngine.Random.Range(0, 20) + dist);
			rocks[randomIndex].rockScript.BCrashed = false;
			freeRockChannels.Remove((RockChannel)randomIndex);
			// The offset is in player space, so it is converted to a world point and overwrites
			// the localPosition just set.
			rocks[randomIndex].rock.position = GetLocal2WorldPosition(playerTrans, rocks[randomIndex].rock.localPosition);
			lastRockGenerateTime = Time.time;
			ssAudioManager.PlayRockFallEffect(RockModeSoundEffect.RockFall);
			IncRockNum(rocks[randomIndex]);
            return rocks[randomIndex].rock;
		}
		
		/// <summary>
		/// find the channel by name
		/// </summary>
		/// <returns>
		/// The type.
		/// </returns>
		/// <param name='name'>
		/// Name.
		/// </param>
		/// <param name='channel'>
		/// Channel.
		/// </param>
		private bool FindType(string name, out RockChannel channel)
		{
			// Matches a rock's object name against the four lane names; on no match it returns
			// false and Rock01 as a filler.
			for(int i = 0; i <= 3; i ++)
			{
				if(((RockChannel)i).ToString() == name)
				{
					channel = (RockChannel)i;
					return true;
				}
			}
			channel = RockChannel.Rock01;
			return false;
		}
		
		public void UpdateRocks(Transform playerTrans, ssPlayerVehicle vehicle)
		{
			if(CurRockNum < MaxVisibleRock.Value
				&& Time.time - FirstEnterRockModeTime > 3.5f) // 进入后给的3.5秒缓冲时间（boss动画发挥作用）
			{
				// Once the maximum interval has passed, a rock is forced regardless of the random
				// roll.
				if(Time.time - lastRockGenerateTime > curMaxRockGenerateInterval)
				{
                    RandomGenerateRock(playerTrans, vehicle);
                }
				else if(Time.time - lastRockGenerateTime > curMinRockGenerateInterval
					&& Time.time - lastRandTime > 0.1f) // 避免实时产生难度太大
				{
					// Range gives 0..99. Values above 30 (69%) spawn one rock, above 70 (29%)
					// spawn a second, and 99 (1%) spawns a third, while below the visible cap.
					// The extra rocks are pushed 20 and 50 further ahead.
					int curRand = UnityEngine.Random.Range(0, 100);
					if(curRand > 30)
					{
                        RandomGenerateRock(playerTrans, vehicle);
						if(curRand > 70 && CurRockNum < MaxVisibleRock.Value)
						{
                            RandomGenerateRock(playerTrans, vehicle, 20);
							if(curRand > 98 && CurRockNum < MaxVisibleRock.Value)
							{
                                RandomGenerateRock(playerTrans, vehicle, 50);
							}
						}
					}
					else
					{
						// lastRandTime is set only on a miss, so the next roll waits 0.1 s; a hit
						// resets lastRockGenerateTime instead.
						lastRandTime = Time.time;
					}
					
				}
			}
			
			// update visible rocks 计算是否被销毁，而且降速
			if(visibleRock != null)
			{
				for(int i = 0; i < MaxVisibleRock.Value; i ++)
				{
					if(visibleRock[i] != null)
					{
						// 判断是否下落到范围外，是则回收
						Vector3 localPos = GetWorld2LocalPosition(playerTrans, visibleRock[i].realRock.position);
						// Past 80 units behind the player the rock is recycled; its lane comes
						// back from its object name, because the slot does not store the index.
						if(localPos.z < -80)
						{
							visibleRock[i].rock.gameObject.SetActiveRecursively(false);
							RockChannel rockChannel;
							if(FindType(visibleRock[i].rock.name, out rockChannel) == true)
							{
								freeRockChannels.Add(rockChannel);
								DecRockNum();
							}
							else
							{
								ssLogger.LogErrorFinalDistribution("Wrong Type Find!!");
							}
							visibleRock[i] = null;
						}
						else if(localPos.z < -10)
						{
							// 经过我们时计算分数
							RockFallingEffect effect = visibleRock[i].rockScript;
							if(!effect.BCrashed)
							{
								ssAudioManager.PlayRockFallEffect(RockModeSoundEffect.RockPass);
								effect.AddRockScore();
							}
						}
					}
				}
			}
		}
		
		public void DisableRocks()
		{
            // Resets npcCoef to 1 so the next phase starts from the full value.
            npcCoef = 1.0f;
            smoke.SetActiveRecursively(false);
            fallingSmoke.SetActiveRecursively(false);

			// set all active false;
			freeRockChannels.Clear();
			for(int i = 0; i <= 3; i ++)
			{
				rocks[i].rock.gameObject.SetActiveRecursively(false);
				freeRockChannels.Add((RockChannel)i);
			}
			CurRockNum = 0;
			if(visibleRock != null)
			{
				for(int i = 0; i < visibleRock.Length; i ++)
				{
					visibleRock[i] = null;
				}
			}
		}

		/// <summary>
		/// rock is the lane transform that gets positioned, realRock is its "TransXY" child whose
		/// position is measured, and rockScript holds the crash flag and scoring.
		/// </summary>
		public class Rock
		{
			public Transform rock;
			public Transform realRock;
			public RockFallingEffect rockScript;
		}

        /// <summary>
        /// 预创建碎石
        /// </summary>
		public void Init()
		{
			// The template must contain children named after the four lanes, "BlockRock_0" to
			// "BlockRock_4", "Smoke" with an Animation and "Smoke03"; a missing one makes the
			// following lookups fail.
			ssPlayerVehicle.InRockFallMode = false;
			if(rockTemplate != null)
			{
				rockRoot = GameObject.Instantiate(rockTemplate) as GameObject;
				rocks = new Rock[4];
                for (int i = 0; i <= 3; i++)
				{ 
					rocks[i] = new Rock();
					rocks[i].rock = rockRoot.transform.FindChild(((RockChannel)i).ToString());
					rocks[i].rockScript = rocks[i].rock.GetComponentInChildren<RockFallingEffect>();
					rocks[i].realRock = rocks[i].rockScript.transform.FindChild("TransXY");
					rocks[i].rock.gameObject.SetActiveRecursively(false);
					
					freeRockChannels.Add((RockChannel)i);
				}

                for (int i = 0; i < 5; i ++)
                {
                    Transform transform = rockRoot.transform.FindChild("BlockRock_" + i);
                    transform.gameObject.SetActiveRecursively(false);
                    staticRock.Add(transform);
                }

                smoke = rockRoot.transform.Find("Smoke").gameObject;
                SnowRockAnimation = smoke.GetComponent<Animation>();
                smoke.SetActiveRecursively(false);

                fallingSmoke = rockRoot.transform.Find("Smoke03").gameObject;
                fallingSmoke.SetActiveRecursively(false);
				
				// One slot per rock allowed on screen, all empty until IncRockNum fills them.
				visibleRock = new Rock[MaxVisibleRock.Value];
			}
		}
	}
}
