/*
 * Runs one race scene. Awake collects the manager components on this GameObject and builds the
 * Compass root node, the player vehicle clone, the camera rigs and the in-game UI, then loads
 * mode-specific sounds and warms up objects. FillInfoAfterAwake waits one frame, applies the
 * skip-stage data and plays a mode-specific intro before RealStartTimelineCountDown. From there,
 * Invoke timers move m_GameTimeLineState through COUNT_DOWN, ASK_NO2 and PLAY, and running out of
 * gas moves it through ASK_GAS, ghost rider, friend relay and AFTER_ASK_GAS. Update drives the
 * skip animation, the bonus-task label, game-over timing and boss or item-race distance. Camera
 * switches share one reference-counted smooth camera, and UpdateCompass re-centres everything
 * parented under Compass.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Implements ssIWarmupIngameGoCollector, so WarmupInGameGameObjects can gather this world's own
/// warmup objects through the same GetWarmupGameObjects call it makes on prefabs listed in the
/// preload file.
/// </summary>
public class ssGameWorld : MonoBehaviour, ssIWarmupIngameGoCollector
{
	/// <summary>
	/// In desert boss mode FinshBossStartAnim is invoked after 4 s and RealStartTimelineCountDown
	/// after 6 s. The boss therefore gets 4 - 1.5 = 2.5 s to run away, and the camera blends back
	/// before the countdown starts.
	/// </summary>
	public const float BOSS_START_ANIMATION_TIME = 4;	// 4 seconds
	public const float BOSS_START_REALSTART_TIME = 6;	// 6 seconds
	/// <summary>
	/// While true, isGameOverCondition_1 in Update is false, so running out of gas does not start
	/// the game-over timer.
	/// </summary>
	public bool BuyTrophy;
	private GameTimelineState _GameTimeLineState;
	/// <summary>
	/// Resolves through ssGame.Instance and returns null when no ssGame exists. Static helpers such
	/// as Clone, World2Compass and LoadAndPrePlaySounds dereference it without a check, so they
	/// need a live ssGame.
	/// </summary>
	public static ssGameWorld Instance
	{
		get
		{
			if (null == ssGame.Instance)
			{
				return null;
			}
			return ssGame.Instance.GameWorld;
		}
	}
	/// <summary>
	/// The setter calls ssGame.Instance.CheckPauseState before storing the value. During that check
	/// the getter still returns the previous state, and every timeline change in this class passes
	/// through here.
	/// </summary>
	public GameTimelineState m_GameTimeLineState
	{
		get
		{
			return _GameTimeLineState;
		}
		set
		{
			ssGame.Instance.CheckPauseState(value);
			_GameTimeLineState = value;
		}
	}
	/// <summary>
	/// Awake fills these with GetComponent on this same GameObject. BufferMgrInstance and
	/// PlayerVehicleInstance are the exceptions: they come from the cloned player vehicle and
	/// SetPlayerVehicle replaces both.
	/// </summary>
	ssTrackManager TrackMgrInstance;
	ssNPCVehicleManager NPCVehicleMgrInstance;
	ssPickupItemManager PickupItemMgrInstance;
	ssBufferMgr BufferMgrInstance;
	ssScoreMgr ScoreMgrInstance;
	ssBossManager BossMgrInstance;
	ssHelpManager HelpMgrInstance;
	ssPlayerVehicle PlayerVehicleInstance;

	public dfGameObjResources EnemyMechaRes;
	public dfGameObjResources EnemyMechaBossRes;
	[HideInInspector]
	public dfEventManager EventManager;
	public dfItemManager dfItemManager;
	public StationModeManager StationModeMgr;
	public int Debug_StationID;
	public int Debug_StationStarLevel;
	public string Debug_StationTrackName;
	public bool m_IsUsedNO2;
	public float Debug_StartDistance;
	public float Debug_ChaBox_Great_X = 4.5f;
	public float Debug_ChaBox_Great_Y = 1.2f;
	public float Debug_ChaBox_Great_Z = 8f;
	public float Debug_ChaBox_Perfect_X = 3.8f;
	public float Debug_ChaBox_Perfect_Y = 1.2f;
	public float Debug_ChaBox_Perfect_Z = 5.8f;
	public bool HasCorner = true;
    
	/// <summary>
	/// Filled lazily by uiBufferAdded from the in-game UI object. It is looked up again whenever
	/// the weak reference becomes invalid, for example after the UI is rebuilt.
	/// </summary>
	ssWeakRef<BufferAdded> _uiBufferAdded = new ssWeakRef<BufferAdded>(null);

	public delegate void NotifyInGameUI();
	public delegate void NotifyInGameUIAmount(float fillAmount);
	/// <summary>
	/// These are static, so subscribers outlive a scene unless cleared. ClearLogicBeforClearAudio
	/// sets NotifyStartConsumeGas, NotifyStopConsumeGas and NotifyStartFillOilBar back to null on
	/// destroy.
	/// </summary>
	public static NotifyInGameUI NotifyStartConsumeGas = null;
	public static NotifyInGameUI NotifyStopConsumeGas = null;
	public static NotifyInGameUI NotifyStartFrozenGas = null;
	public static NotifyInGameUI NotifyStopFrozenGas = null;
	public static NotifyInGameUIAmount NotifyStartFillOilBar = null;

	/// <summary>
	/// NONE and STEP1_CAMERA_ANIMATION_BEFORE_GAME_START share value 0 with COUNT_DOWN. Any
	/// comparison against COUNT_DOWN, such as the distance gate in Update, also matches them.
	/// </summary>
	public enum GameTimelineState
	{
		COUNT_DOWN = 0,
		ASK_NO2 = 1,
		PLAY = 2,
		ASK_GAS = 3,
		GHOST_RIDER = 4,
		FRIEND_RELAY = 5,
		AFTER_ASK_GAS = 6,
		GAME_REFRESHTOKEN = 7,
		BEFORE_ASK_GAS = 8,
		NONE = COUNT_DOWN,
		STEP1_CAMERA_ANIMATION_BEFORE_GAME_START = COUNT_DOWN,
	};
		
	/// <summary>
	/// Static and wrapped in IntCrypto, so the value survives scene loads, unlike the per-scene
	/// eSceneModeType. It starts as THEME_TRACK until some caller sets gameMode.
	/// </summary>
	static IntCrypto _gameMode = new IntCrypto((int)GameMode.GAMEMODE_THEME_TRACK);
	public enum GameMode
	{
		GAMEMODE_NORMAL = 0,
		GAMEMODE_COMBO_OIL = 1,
		GAMEMODE_BOSS = 2,
		GAMEMODE_STATION = 3,
		GAMEMODE_RELAY = 4,
		GAMEMODE_MOST_WANTED = 5,
		GAMEMODE_ITEM_RACE = 6,
		GAMEMODE_THEME_TRACK = 7,
	};
	//The game mode which is used to decide the score rule
	public GameMode eSceneModeType = GameMode.GAMEMODE_COMBO_OIL;
	//Cross-Scene type
	public static GameMode gameMode
	{
		// Casts the decrypted int back to the enum. A stored value outside 0..7 would come back as
		// an unnamed GameMode value.
		get { return (GameMode)_gameMode.Value; }
		set { _gameMode.Value = (int)value; }
	}
	public ssTrackManager TrackMgr
	{
		get { return TrackMgrInstance; }
	}
	public ssNPCVehicleManager NPCVehicleMgr
	{
		get { return NPCVehicleMgrInstance; }
	}
	public ssPickupItemManager PickupItemMgr
	{
		get { return PickupItemMgrInstance; }
	}
	public ssBufferMgr BufferMgr
	{
		get { return BufferMgrInstance; }
	}
	public ssScoreMgr ScoreMgr
	{
		get { return ScoreMgrInstance; }
	}
	public ssBossManager BossMgr
	{
		get { return BossMgrInstance; }
	}
	public ssHelpManager HelpMgr
	{
		get { return HelpMgrInstance; }
	}
	public ssPlayerVehicle PlayerVehicle
	{
		get { return PlayerVehicleInstance; }
		set { PlayerVehicleInstance = value; }
	}
	/// <summary>
	/// Reads ssGame.UICamera directly on every call. It does not return the _uiCamera field that
	/// Awake fills and the end-menu coroutines clear.
	/// </summary>
	public Camera uiCamera
	{
		get { return ssGame.UICamera; }
	}
	public Camera CurCamera
	{
		get { return _CurCamera; }
		set { _CurCamera = value; }
	}
	public Camera CameraA
	{
		get { return _CameraA; }
	}
	
	// Add Func 
	// ComboEnergy 判断当前数据状态是否是使用ComboEnergy
	public static bool EnableComboEnergyMode
	{
		// Car type 2 turns combo energy off before the mode is checked. The four listed modes then
		// need bHasComboModeCfg > 0, station mode needs enable option 1 in its station config, and
		// every other mode gets false. With no start data, the four modes and station mode also
		// give false.
		get
		{
			if (ssPlayerInfo.Instance != null && ssPlayerInfo.Instance.StartGameDataParam != null)
			{
				if (ssPlayerInfo.Instance.StartGameDataParam.stVehicleParam.bCarType == 2)
				{
					return false;
				}
			}

			// 以下模式都给出ComboEnergy
			if (gameMode == GameMode.GAMEMODE_COMBO_OIL
				|| gameMode == GameMode.GAMEMODE_BOSS
				|| gameMode == GameMode.GAMEMODE_RELAY
				|| gameMode == GameMode.GAMEMODE_THEME_TRACK)
			{
				// 判断是否有ComboEnergy配置 如果有则为真
				if (ssPlayerInfo.Instance != null
					&& ssPlayerInfo.Instance.StartGameDataParam != null
					&& ssPlayerInfo.Instance.StartGameDataParam.bHasComboModeCfg > 0)
				{
					return true;
				}

				return false;
			}
			else if (gameMode == GameMode.GAMEMODE_STATION)
			{
				// Stays false unless both the station flag and the station start parameter block
				// are present. A station game without start data therefore runs without combo
				// energy.
				bool hasComboEnergy = false;
				if (ssPlayerInfo.Instance != null && ssPlayerInfo.Instance.StartGameDataParam != null &&
					ssPlayerInfo.Instance.StartGameDataParam.bHasStationStartParam > 0 && ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam != null)
				{
					Protocol.SingleStationGameCfg singleStationCfg = ssPlayerInfo.Instance.StartGameDataParam.stStationStartParam.stSingleStationCfg;
					hasComboEnergy = ssUtil.HasEnableFlag(singleStationCfg.dwEnableOpts, 1);
				}
				return hasComboEnergy;
			}
			
			return false;
		}
	}

	public static bool EnableTransformEnergy
	{
		get
		{
			// Needs the same car type 2 that makes EnableComboEnergyMode return false. When start
			// data exists, the two energy modes cannot both be on.
			if (ssPlayerInfo.Instance != null && ssPlayerInfo.Instance.StartGameDataParam != null
				&& ssPlayerInfo.Instance.StartGameDataParam.bHasTCarParam > 0
				&& ssPlayerInfo.Instance.StartGameDataParam.stVehicleParam.bCarType == 2)
			{
				return true;
			}
			return false;
		}
	}

	public static bool EnableComboLevel
	{
		get
		{
			bool hasComboLevel = false;
			if (ssPlayerInfo.Instance != null && ssPlayerInfo.Instance.StartGameDataParam != null)
			{
				// Reads enable flag index 0 of dwFuncFlag. It returns false when there is no
				// player info or no start data.
				hasComboLevel = ssUtil.HasEnableFlag(ssPlayerInfo.Instance.StartGameDataParam.dwFuncFlag, 0);
			}
			return hasComboLevel;
		}
	}

	// 碰撞加速是否丢失油加分
	public static bool EnableCollisionLoseGas
	{
		get
		{
			// Relies on Unity's bool conversion of Instance, so the property is false when no
			// world exists. Otherwise only relay mode turns it on.
			if (Instance && Instance.IsInRelayMode)
			{
				return true;
			}

			return false;
		}
	}
	
	public static bool EnableNPCDetalSpeed
	{
		get
		{
			// Checks only the static cross-scene gameMode, never the scene's eSceneModeType.
			if (gameMode == GameMode.GAMEMODE_COMBO_OIL
				|| gameMode == GameMode.GAMEMODE_NORMAL)
			{
				return true;
			}

			return false;
		}
	}
	
	/// <summary>
	/// Each IsInXxxMode property accepts the scene's inspector value first. Relay, desert boss and
	/// theme track then fall back to ssPlayerInfo.m_RaceMode, while item race, most wanted and
	/// station fall back to the static gameMode.
	/// </summary>
	public bool IsInRelayMode		// for SS-2360 using friend to revive.
	{
		get
		{
			if (eSceneModeType == GameMode.GAMEMODE_RELAY)
			{
				return true;
			}
			return ssPlayerInfo.m_RaceMode == Protocol.GameMode.TOGETHER_RACE;
		}
	}
	
	public bool IsInIRMode		// for OneShot itemRace Mode..
	{
		get
		{
			if (eSceneModeType == GameMode.GAMEMODE_ITEM_RACE)
			{
				return true;
			}
			return GameMode.GAMEMODE_ITEM_RACE == gameMode;
		}
	}
	
	public bool IsInMWMode		// for ss-2536: 增加MW模式[需包含：积分、依次喷油、获得宝物]
	{
		get
		{
			if (eSceneModeType == GameMode.GAMEMODE_MOST_WANTED)
			{
				return true;
			}
			
			return GameMode.GAMEMODE_MOST_WANTED == gameMode;
		}
	}
	
	public bool IsInDFBossMode		// for SS-2547 [3.03]: 射击秀模式优化——boss射得更爽
	{
		get
		{
			if (eSceneModeType == GameMode.GAMEMODE_BOSS)
			{
				return true;
			}
			return (ssPlayerInfo.m_RaceMode == Protocol.GameMode.DESERT_FLIGHT_BOSS);
		}
	}
	
	public bool IsInStationMode		// for SS-2563 加油站boss模式
	{
		get
		{
			if (eSceneModeType == GameMode.GAMEMODE_STATION)
			{
				return true;
			}
			return (GameMode.GAMEMODE_STATION == gameMode);
		}
	}
	
	/// <summary>
	/// StationModeMgr exists only when Awake saw station mode, so the null check keeps these two
	/// properties false in other modes.
	/// </summary>
	public bool IsInStationShootingMode
	{
		get { return IsInStationMode && StationModeMgr != null && StationModeMgr.IsCurStationShooting; }
	}
	
	public bool IsInStationBossMode
	{
		get { return IsInStationMode && StationModeMgr != null && StationModeMgr.IsCurStationBoss; }
	}
	
	// use in ssPlayerVehicle
	public bool IsInShootingMode
	{
		// Shooting covers desert boss and station shooting stages. IsInBossMode below covers
		// desert boss and station boss stages, so desert boss counts as both.
		get { return IsInDFBossMode || IsInStationShootingMode; }
	}
	
	public bool IsInBossMode
	{
		get { return IsInDFBossMode || IsInStationBossMode; }
	}
	
	// 以下临时方法和字段：因为IR活动模式没有指定退出的关卡模式 所以设置一个静态条件，表示出引导场景。
	BoolCrypto _EndByStationCondition = new BoolCrypto(false);
	/// <summary>
	/// Awake resets this to false. Once something sets it, the next Update ends the game even if
	/// the player still has gas, provided IsGameOver is not already set.
	/// </summary>
	public bool EndByStationCondition
	{
		get { return _EndByStationCondition.Value; }
		set { _EndByStationCondition.Value = value; }
	}
	
	public bool IsInThemeTrackMode		// for ss-3051 [TheamTrack]主题赛跑道
	{
		get
		{
			if (eSceneModeType == GameMode.GAMEMODE_THEME_TRACK)
			{
				return true;
			}
			return ssPlayerInfo.m_RaceMode == Protocol.GameMode.THEME_TRACK;
		}
	}
	
	// The add Func for triggle sceen effetc...
	public float SpeedCameraEffectToggleSpeed = 300.0f;
	public float minSpeedCameraEffectInterval = 0.5f;
	/// <summary>
	/// Scales the input by 0.3 onto the boost effect's local x. For example, x = 10 gives a local x
	/// of 3. cameraABoostEffect is only assigned in InitCamera, so this needs Awake to have run.
	/// </summary>
	public void ModifyCameraEffectPos(float x)
	{
		Vector3 pos = cameraABoostEffect.transform.localPosition;
		pos.x = x * 0.3f;
		cameraABoostEffect.transform.localPosition = pos;
	}
	/// <summary>
	/// The big-boost renderer is enabled only when bActive and bBoost are both true and CameraA is
	/// not the current camera. Every other combination disables it, even though the effect object
	/// hangs under CameraA.
	/// </summary>
	public void ActiveCameraBoostEffect(bool bActive ,bool bBoost = false)
	{
		if (bActive)
		{
			if (!IsUsingCameraA)
			{
				var childmodel = cameraABoostEffect.GetComponent<MeshRenderer>();
				if (bBoost)
				{ childmodel.enabled = true; }
				else
				{ childmodel.enabled = false; }
			}
			else
			{
				var childmodel = cameraABoostEffect.GetComponent<MeshRenderer>();
				childmodel.enabled = false;
			}
		}
		else
		{
			var childmodel = cameraABoostEffect.GetComponent<MeshRenderer>();
			childmodel.enabled = false;
		}
	}
	
	// Main Camera references
	Camera _uiCamera;
	/// <summary>
	/// _CurCamera is the camera currently rendering the race. SwitchMainCamera, the intro code and
	/// the smooth-switch code all disable the old one before enabling a new one.
	/// </summary>
	Camera _CurCamera;
	/// <summary>
	/// All Available Cameras
	/// </summary>
	Camera _CameraA;
	GameObject cameraABoostEffect;
	GameObject normalSpeedCameraEffect;

	Camera _CameraB;
	Camera _CameraC;
	/// <summary>
	/// Keyed by the rig name with "(Clone)" removed. SmoothToCameraBoss builds keys like
	/// "BossCamera_03" to look cameras up.
	/// </summary>
	Dictionary<string, Camera> _CameraBoss;
	
	ssMainCamera MainCameraInstance;

	GameObject GameUIObject;
	GameObject CompassObject;
	GameObject CompassObjectBossMode;
	GameObjectPool gameObjectPool;

	/// <summary>
	/// Index 0, 1 and 2 become CameraA, CameraB and CameraC, and every template from index 3 onward
	/// becomes a boss view. Each template must contain a child named "Camera".
	/// </summary>
	public GameObject[] MainCameraTemplates;
	//Main Camera Initialized when level begin
	protected GameObject[] MainCameraArray;

	public Camera CameraB
	{
		get { return _CameraB; }
	}
	public Camera CameraC
	{
		get { return _CameraC; }
	}
	public Dictionary<string, Camera> CameraBoss
	{
		get { return _CameraBoss; }
	}
	public bool IsUsingCameraA
	{
		get { return _CameraA == CurCamera; }
	}
	public ssMainCamera MainCamera
	{
		get { return MainCameraInstance; }
	}
	public GameObject GameUI
	{
		get { return GameUIObject; }
	}
	public Transform Compass
	{
		get { return CompassObject.transform; }
	}
	public Transform CompassBossMode
	{
		get
		{
			if (CompassObjectBossMode != null)
			{
				return CompassObjectBossMode.transform;
			}
			return null;
		}
	}
	
	/// <summary>
	/// The fog setters only store targets. UpdateFog blends RenderSettings toward these values each
	/// step.
	/// </summary>
	protected float _FadeInSpeed = 0f;
	protected Color _FogColor = new Color(0.8f, 0.8f, 0.8f, 1f);
	protected float _FogDensity = 0.003f;
	protected float _FogStartDistance = 200f;
	protected float _FogEndDistance = 500f;
	
	protected FloatCrypto _TrackHeight = new FloatCrypto(0f);
	
	public float MaxGameOverTime = 2.0f;
	float _gameStartTime = 0f;
	public float FadeInSpeed
	{
		set { _FadeInSpeed = value; }
	}
	public Color FogColor
	{
		set { _FogColor = value; }
	}
	public float FogDensity
	{
		set { _FogDensity = value; }
	}
	public float FogStartDistance
	{
		set { _FogStartDistance = value; }
	}
	public float FogEndDistance
	{
		set { _FogEndDistance = value; }
	}
	public float TrackHeight
	{
		get
		{
			return _TrackHeight.Value;
		}
	}
	public float GameStartTime
	{
		get
		{
			return _gameStartTime;
		}
	}
	
	/// <summary>
	/// Static, so it is shared across scenes. Awake clears it, the tutorial dialog sets it to pause
	/// game-over checks, and Update sets it once GameOver has run.
	/// </summary>
	public static bool IsGameOver { get; set; }
	float mGameOverTime;
	
	// 冲击模式下
	FloatCrypto _fCurDistance = new FloatCrypto(0);
	public float fCurDistance
	{
		set { _fCurDistance.Value = value; }
		get { return _fCurDistance.Value; }
	}
	
	/// <summary>
	/// A nesting counter, not a flag. Every StopIncreaseDistance needs a ContinueIncreaseDistance,
	/// and ForceIncreaseDistance drops all pending stops at once. For example, Stop, Stop, Continue
	/// leaves 1, so distance stays frozen.
	/// </summary>
	public IntCrypto dwStopIncreaseDistanceEventNum = new IntCrypto(0);
	public bool bStopIncreaseDistance
	{
		set
		{

		}
		get { return (dwStopIncreaseDistanceEventNum.Value > 0); }
	}
	/// <summary>
	/// Freezes the boss-mode distance accumulation in Update until the matching Continue call, or a
	/// Force call.
	/// </summary>
	public void StopIncreaseDistance()
	{
		dwStopIncreaseDistanceEventNum.Value++;
	}

	public void ContinueIncreaseDistance()
	{
		if (dwStopIncreaseDistanceEventNum.Value > 0)
		{
			dwStopIncreaseDistanceEventNum.Value--;
		}
	}

	public void ForceIncreaseDistance()
	{
		if (dwStopIncreaseDistanceEventNum.Value > 0)
		{
			dwStopIncreaseDistanceEventNum.Value = 0;
		}
	}
	
	/// <summary>
	///*********************Init main camera when scene load
	/// </summary>
	void InitCamera()
	{
		// Each rig is cloned under Compass by Duplicate. Occlusion culling and the child camera
		// are switched off, so no rig renders until SwitchMainCamera or a smooth switch enables
		// one.
		MainCameraArray = new GameObject[MainCameraTemplates.Length];
		for (int i = 0; i < MainCameraTemplates.Length; ++i)
		{
			MainCameraArray[i] = Duplicate(MainCameraTemplates[i]);
			MainCameraArray[i].GetComponentInChildren<Camera>().useOcclusionCulling = false;
			MainCameraArray[i].transform.Find("Camera").camera.enabled = false;
		}

		if (MainCameraArray.Length > 0)
		{
			_CameraA = MainCameraArray[0].transform.Find("Camera").camera;
		}
		if (MainCameraArray.Length > 1)
		{
			_CameraB = MainCameraArray[1].transform.Find("Camera").camera;
		}
		if (MainCameraArray.Length > 2)
		{
			_CameraC = MainCameraArray[2].transform.Find("Camera").camera;
		}

		// Boss views are the rigs past index 2. For example, 5 templates give 2 boss views from
		// indices 3 and 4, while fewer than 4 templates give none. Two boss templates with the
		// same name would make Dictionary.Add throw.
		int bossViewCount = MainCameraArray.Length - 3;
		_CameraBoss = new Dictionary<string, Camera>();
		for (int i = 0; i < bossViewCount; i++)
		{
			GameObject lookObject = MainCameraArray[i + 3];
			if (lookObject)
			{
				string bossViewName = lookObject.name.Replace("(Clone)", string.Empty);
				_CameraBoss.Add(bossViewName, lookObject.transform.Find("Camera").camera);
			}
		}
		
		// CameraA, the first template, must contain children "SceenLineBigBoost" and
		// "SceenLineSpeed". Both start inactive.
		cameraABoostEffect = (_CameraA.transform.Find("SceenLineBigBoost")).gameObject;
		cameraABoostEffect.SetActiveRecursively(false);

		normalSpeedCameraEffect = (_CameraA.transform.Find("SceenLineSpeed")).gameObject;
		normalSpeedCameraEffect.SetActiveRecursively(false);
		// Runs last so the quality layer-culling settings can reach the cameras created above.
		ssGFXQuality.Instance.ApplyLayerCullingSetting();
	}
	
	public GameObjectPool GameObjPool { get { return gameObjectPool; } }
	
	ssWeakRef<TalkBubble> _uiTalkBubble = new ssWeakRef<TalkBubble>(null);

	/// <summary>
	/// Fetches BufferAdded from the UI object only when the cached reference is invalid and the UI
	/// exists. Otherwise it returns the cached target, which may be null.
	/// </summary>
	public BufferAdded uiBufferAdded
	{
		get
		{
			if (!_uiBufferAdded.IsValid && GameUIObject)
			{
				_uiBufferAdded.Target = GameUIObject.GetComponent<BufferAdded>();
			}
			return _uiBufferAdded.Target;
		}
	}

	public TalkBubble uiTalkBubble
	{
		get
		{
			if (!_uiTalkBubble.IsValid && GameUIObject)
			{
				_uiTalkBubble.Target = GameUIObject.GetComponent<TalkBubble>();
			}
			return _uiTalkBubble.Target;
		}
	}

	/// <summary>
	/// Counts the non-boss rigs as all rigs minus the dictionary size, clamped at 0. For example, 5
	/// rigs with 2 boss views give 3.
	/// </summary>
	public int MainCameraNum
	{
		get
		{
			int cameraNum = MainCameraArray != null ? MainCameraArray.Length : 0;
			cameraNum -= _CameraBoss != null ? _CameraBoss.Count : 0;
			return Mathf.Max(0, cameraNum);
		}
	}

	/// <summary>
	/// The order matters: managers must exist before pool allocation, Compass before any Duplicate,
	/// and the UI before InitCamera. CollisionEngine.Initialize comes first and is freed again in
	/// GameOver. GameDataStaticMgr.Destroy drops stats left from a previous round.
	/// </summary>
	void Awake()
	{
		// 为避免ss_game首场战斗关卡内战车加速不加推背效果，所以把CollisionEngine。Initalize()写在SSGameWorld的 void Awake()中
		CollisionEngine.Initialize();

		// some init stuff, nt good to put here.
		// 本当场战斗只teach一次体
		if (!ssGame.bTutorial)
		{ ssUtil.isRunonce = true; }
		
		// 自动玩儿截图刷新后值无法清楚 在这儿重新
		GameDataStaticMgr.Destroy();
		
		// This path runs when the scene was started without an ssGame. It creates one in in-game
		// mode and loads the character, shared and mode-specific sounds synchronously, like
		// LoadAndPrePlaySounds.
		if (!ssGame.Instance)
		{ 
			GameObject gameObj = new GameObject("ssGame");
			ssGame ins = gameObj.AddComponent<ssGame>();
			ins.InGameMode = true; 
			
			ssAudioManager.Instance.LoadCharacterAudioSync(ssPlayerInfo.CurRacerID);
			
			// ----------> 游戏音效处理		
			// 常驻音效
			ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundList");
			
			// 沙漠模式的特有音效
			if (Instance.IsInDFBossMode || Instance.IsInStationShootingMode)
			{
				ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListDF");
			}
			
			// Item Race 的特有音效
			else if (Instance.IsInIRMode)
			{
				ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListIR");
			}
			
			// 极速模式的特有音效
			else if (Instance.IsInThemeTrackMode)
			{
				ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListTR");
			}

			ssAudioManager.Instance.InitPlayOnlyOnceSoundType();
		}
		
		// Cleared here because the static value may still be true from the previous race.
		IsGameOver = false;
		
		// mini build
		MiniBoostBuffer.Init();
		
		// These managers are sibling components, so they must sit on the same GameObject as this
		// world.
		TrackMgrInstance = GetComponent<ssTrackManager>();
		NPCVehicleMgrInstance = GetComponent<ssNPCVehicleManager>();
		PickupItemMgrInstance = GetComponent<ssPickupItemManager>();
		ScoreMgrInstance = GetComponent<ssScoreMgr>();
		BossMgrInstance = GetComponent<ssBossManager>();
		HelpMgrInstance = GetComponent<ssHelpManager>();
		gameObjectPool = GetComponent<GameObjectPool>();
		
		// Theme track configuration is prepared before the object pool initialises and before any
		// track content is allocated.
		if (IsInThemeTrackMode && TrackMgrInstance)
		{
			TrackMgrInstance.InitThemeTrackConfig();
		}
		
		// The pool must be initialised before the Compass, CompassBossMode and FollowPlayerMode
		// nodes are allocated. Both helper nodes go under Compass so UpdateCompass can move them
		// together.
		gameObjectPool.Init();
		CompassObject = gameObjectPool.Allocate("Compass");
		CompassObjectBossMode = gameObjectPool.Allocate("CompassBossMode");
		CompassObjectBossMode.transform.parent = Compass;
		PlayerFollowNode = gameObjectPool.Allocate("FollowPlayerMode");
		followPlayerTrans = PlayerFollowNode.transform;
		followPlayerTrans.parent = Compass;
		
		// Duplicate parents the clone under Compass, which is why the compass allocation above
		// must come first.
		GameObject playerObj = Duplicate(ssPlayerProfile.Instance.GetVehiclePrefab(ssPlayerInfo.CurVehicleID, true));
		PlayerVehicleInstance = playerObj.GetComponent<ssPlayerVehicle>();
		
		// The player level is the sum of the first three enhance levels. For example, 3 + 2 + 4
		// gives playerLvl 9. This needs EnhanceLvl to hold at least three entries and is skipped
		// in the tutorial.
		if (!ssGame.bTutorial &&ssVehicleData.m_VehicleList.ContainsKey(ssPlayerInfo.CurVehicleID))
		{	
			ssVehicleInfo info = ssVehicleData.m_VehicleList[ssPlayerInfo.CurVehicleID];
			int enHanceLvlLen = info.EnhanceLvl[0].Value;
			int enHanceLvlHight = info.EnhanceLvl[1].Value;
			int enHanceLvlEss = info.EnhanceLvl[2].Value;
			ScoreMgr.playerLvl = enHanceLvlLen + enHanceLvlHight + enHanceLvlEss;
		}
		
		// The buffer manager belongs to the player vehicle object, not to this world.
		BufferMgrInstance = playerObj.GetComponent<ssBufferMgr>();
		
		_uiCamera = ssGame.UICamera;
		
		// Both run after PlayerVehicleInstance and the managers are set.
		BossMgr.Reset();
		ssRacer.CreateRacer();

		RemindStatus();

		// The coroutine yields one frame first, so the skip data and the intro run after every
		// Awake and Start in the scene.
		StartCoroutine(FillInfoAfterAwake());

		// 默认是false, 引导关，IR模式开启此条件表示为true
		EndByStationCondition = false;
		
        // Only station mode gets a StationModeManager. Update and the station properties rely on
        // this condition matching.
        if (IsInStationMode)
        {
			StationModeMgr = new StationModeManager();
			StationModeMgr.Initialize();
        }
		
        // Update calls EventManager.Update under the same IsInBossMode condition, so the two must
        // stay in step.
        if (IsInBossMode)
        {
            EventManager.Initialize();
        }
		
		// An existing "ViewInGame" object in the scene is reused. Otherwise the prefab is loaded
		// at y = -100, using the item-race variant in IR mode. The tutorial dialog later looks for
		// the "(Clone)" name that instantiation produces.
		GameUIObject = GameObject.Find("ViewInGame");
		if (GameUIObject == null)
		{
			string uiPath = "UI/Normal/ViewInGame";
			if (IsInIRMode)
			{
				uiPath = "UI/Normal/ViewInGameIR";
			}
			GameUIObject = Instantiate(Resources.Load(uiPath), new Vector3(0.0f, -100.0f, 0.0f), Quaternion.identity) as GameObject;
		}

		// InitCamera needs Compass, since the rigs are parented there. SetMainCamCullingMask below
		// needs the rigs.
		InitCamera();
		
		// 速度切圆顶
		if (IsInThemeTrackMode)
		{
			// Adds the "PreRenderTrack" layer to every rig camera in theme track mode.
			SetMainCamCullingMask("PreRenderTrack", true);
		}

		// 包的warmup
		Shader.WarmupAllShaders();
		// Collects boss resources, preLoadList entries and preload-file collectors, then warms
		// them up. See WarmupInGameGameObjects.
		WarmupInGameGameObjects();
		
		// 接力赛 warmup
		if (IsInRelayMode)
		{
			RelayModeManager.OnSsGameWorldAwark();
		}
	}
	
	/// <summary>
	/// Ends by starting the countdown directly, or by scheduling it through an intro animation. The
	/// branch depends on the mode, in the order desert boss, relay, item race, then default.
	/// </summary>
	public IEnumerator FillInfoAfterAwake()
	{
		// The one-frame wait lets every other component finish Awake and Start before the player's
		// gas and track are touched.
		yield return null;
		Protocol.SkipStageInfo info = null;
		Protocol.StartGameData gameData = ssPlayerInfo.Instance.StartGameDataParam;
		if (gameData != null)
		{
			info = gameData.stSkipStageInfo;
		}
		
		// 引导关 没有开始游戏的数据档
		else
		{
			// Without start data, as in the tutorial, this fallback has a skip count of 0.
			// SetSkipGasStation then only adds gas with a ratio of 0 × 0.001 + 1 = 1 and clears
			// stSkipGasStationInfo.
			info = new Protocol.SkipStageInfo();
			info.construct();
			info.dwExtraGasRatio = 0;
			info.dwInitGold = 500;
			info.dwInitScore = 1000000;
			info.dwSkipStageNum = 0;
			info.bTrackIdx = 1;
			info.wShowTime = 9000;
		}
		
		if (info != null)
		{// if has skip valus  SetSkipGasStation
		   SetSkipGasStation (info);
		}
		
        // While timeScale is 0, Invoke timers and WaitForSeconds stop advancing. Any countdown
        // scheduled below waits until something raises timeScale again.
        if (IsInStationMode)
		{
            Time.timeScale = 0;
		}

		// for ss-2660 [引导3.09新手引导修改]：1. 设置一个开场对话框（引导）；2.
		if (ssGame.bTutorial)
		{
			// The tutorial opens a two-step dialog chain: this bubble's onFinished calls
			// TutorialDlg1Over, which shows the second bubble, which then calls TutorialDlg2Over.
			GameObject mTalkBubble = Resources.Load("UI/Normal/Tutorial/Talkframe/BrianTalk") as GameObject;
			GameObject mTalkBubbleInstance = Instantiate(mTalkBubble, new Vector3(1f, 1f, 1f), Quaternion.identity) as GameObject;
			GameObject pare = GameObject.Find("ViewInGame(Clone)");
			mTalkBubbleInstance.transform.parent = pare.transform;
			mTalkBubbleInstance.transform.localScale = new Vector3(1, 1, 1);
			mTalkBubbleInstance.transform.localPosition = new Vector3(0, 0, -80);
			
			MenuTalks scrii = mTalkBubbleInstance.GetComponent<MenuTalks>();
			scrii.m_Right.SetActiveRecursively(false);
			scrii.m_LeftContent.text = Localization.instance.Get("talk_1");
			scrii.m_LeftContent.gameObject.AddComponent<TypewriterEffect>();
			
			DlgOnMoveNext scrClick = mTalkBubbleInstance.GetComponent<DlgOnMoveNext>();
			scrClick.onFinished = TutorialDlg1Over;
			
			// Freezes time and sets IsGameOver so Update's game-over and task checks stay idle
			// while the dialog is open. TutorialDlg2Over undoes both.
			Time.timeScale = 0;
			ssGame.bToturialTalk = true;
			IsGameOver = true;
			GameObject AntiColliderr;
			if (AntiColliderr = GameObject.Find("AntiCollider"))
			{
				AntiColliderr.SetActiveRecursively(false);
			}
		}
		
		if (IsInDFBossMode)
		{
			// SS-3020 [3.5.0]：新增开场动画
			bInBossStartAnim = true;
			GenerateStartAnimBoss();
			// The countdown is scheduled before the animation end, but it fires later: 6 s against
			// 4 s. Both timers use scaled time.
			Invoke("RealStartTimelineCountDown", BOSS_START_REALSTART_TIME);
			Invoke("FinshBossStartAnim", BOSS_START_ANIMATION_TIME);
			
			// If the intro boss spawned with its own camera, that camera replaces the current one
			// and the change-view button is hidden until OnLerpToCameraBeforeStartGameFinish shows
			// it again.
			if (m_StartAnimBossMecha)
			{
				Camera startGameBossCamera = m_StartAnimBossMecha.SpawnSpeCamera;
				if (startGameBossCamera)
				{
					if (CurCamera)
					{
						CurCamera.enabled = false;
					}
					
					CurCamera = startGameBossCamera;
					CurCamera.enabled = true;
					
					if (MenuComponent<MenuInGame>.HasInstance)
					{
						MenuComponent<MenuInGame>.Instance.HideChangeView();
					}
				}
			}
		}
		else if (IsInRelayMode)
		{
			// If RelayModeStartAnimPool is unset, both times stay 0, so FinshStartAnim and the
			// countdown both run on the next invoke check.
			bInStartAnim = true;
			float fRealStartTime = 0f;
			float fStartAnimTime = 0f;
			GenerateStartAnimRelay(ref fStartAnimTime, ref fRealStartTime);
			// In relay mode the countdown starts at the animation's real start time, and the intro
			// camera is released once the start animation's own time is up.
			Invoke("FinshStartAnim", fStartAnimTime);
			Invoke("RealStartTimelineCountDown", fRealStartTime);
		}
		else if (IsInIRMode)
		{
			// 解决切跑道重置遮挡底面的问题，不切跑道的话需要重置一下
			SwitchMainCamera(false);

			// 启动开始相机
			StartCoroutine(irItemRaceManager.Instance.OnLoadComplete());
		}
		else
		{
			// 生成相机底面
			SwitchMainCamera(false);
			// Gives the camera switched on just above a short delay before the countdown begins.
			yield return new WaitForSeconds(0.1f);
			RealStartTimelineCountDown();		// comp main func in scene.
		}
	}
	
	/// <summary>
	/// Second tutorial step. It builds the right-hand bubble under the same "ViewInGame(Clone)"
	/// parent and chains to TutorialDlg2Over.
	/// </summary>
	private void TutorialDlg1Over()
	{
		GameObject mTalkBubble = Resources.Load("UI/Normal/Tutorial/Talkframe/AlinaTalkRight") as GameObject;
		GameObject mTalkBubbleInstance = Instantiate(mTalkBubble, new Vector3(1f, 1f, 1f), Quaternion.identity) as GameObject;
		GameObject pare = GameObject.Find("ViewInGame(Clone)");
		mTalkBubbleInstance.transform.parent = pare.transform;
		mTalkBubbleInstance.transform.localScale = new Vector3(1, 1, 1);
		mTalkBubbleInstance.transform.localPosition = new Vector3(0, 0, -80);
		
		MenuTalks scrii = mTalkBubbleInstance.GetComponent<MenuTalks>();
		scrii.m_RightName.text = Localization.instance.Get("Kim");
		scrii.m_RightContent.text = Localization.instance.Get("talk_2");
		scrii.m_RightContent.gameObject.AddComponent<TypewriterEffect>();
		
		DlgOnMoveNext scrClick = mTalkBubbleInstance.GetComponent<DlgOnMoveNext>();
		scrClick.onFinished = TutorialDlg2Over;
	}
	
	/// <summary>
	/// Ends the tutorial dialog by restoring normal time and letting Update check for game over
	/// again.
	/// </summary>
	private void TutorialDlg2Over()
	{
		Time.timeScale = 1;
		ssGame.bToturialTalk = false;
		IsGameOver = false;
	}
	
	/// <summary>
	/// True only when start data reports at least one skipped stage and the race mode is neither
	/// DESERT_FLIGHT_BOSS nor SKIP_LEVEL. Start, RealStartTimelineCountDown and TimelineAskNO2 all
	/// branch on it.
	/// </summary>
	public static bool GotSkipInfoCard()
	{
		Protocol.StartGameData gameData = ssPlayerInfo.Instance.StartGameDataParam;
		if (gameData != null && gameData.stSkipStageInfo.dwSkipStageNum > 0)
		{
			if (ssPlayerInfo.m_RaceMode != Protocol.GameMode.DESERT_FLIGHT_BOSS
				&& ssPlayerInfo.m_RaceMode != Protocol.GameMode.SKIP_LEVEL)	// 考虑到加油站不能使用, 加上这样的判断；
			{
				return true;
			}
		}
		
		return false;
	}

// 设置经过加油站属性
	public void SetSkipGasStation(Protocol.SkipStageInfo skipInfo)
	{
		// Gas is scaled by 0.001 and offset by 1. For example, dwExtraGasRatio 250 gives
		// AddGas(1.25) and 0 gives 1. This runs even when no stages are skipped.
		PlayerVehicleInstance.AddGas(skipInfo.dwExtraGasRatio * 0.001f + 1, false);
		int skipStageNum = (int)skipInfo.dwSkipStageNum;
		if (skipStageNum > 0 && !IsInDFBossMode)
		{
			bIsInSkipGasStationAnim = true;
			// wShowTime is divided by 1000 to give seconds. For example, 9000 gives 9 seconds for
			// both the total and the remaining skip time.
			fTotleSkipGasStationTime = skipInfo.wShowTime / 1000;
			fSkipGasStationTime = skipInfo.wShowTime / 1000;	// 秒
			stSkipGasStationInfo = skipInfo;
			int trackIndex = (int)skipInfo.bTrackIdx;
			// Adds 3 to gasStationBlockCount for the duration of the skip. ExitSkipGastionAnim
			// subtracts the same 3.
			TrackMgrInstance.StartSkipTrackIndex(trackIndex);
			PickupItemMgrInstance.gasStationCfg.mGasStageIndex =  (int)stSkipGasStationInfo.dwSkipStageNum;
			PickupItemMgrInstance.gasStationBlockCount += 3;
		}
		else
		{
			stSkipGasStationInfo = null;
		}		
	}

	/// <summary>
	/// Enters the skip gastion anim.
	/// </summary>
	private void EnterSkipGastionAnim()
	{
		// Called from the skip branch of RealStartTimelineCountDown. It starts acceleration,
		// pauses gas use and runs the big-boost buffer for the whole show time. Desert boss mode
		// does nothing here.
		if (!IsInDFBossMode)
		{
			PlayerVehicle.bBeginAccel = true;
			bIsInSkipGasStationAnim = true;
			PlayerVehicle.StopGasConsume();
			PlayerVehicle.EnterSkipGastionAnimSpeed();
			BufferMgrInstance.ActiveBuffer(EBufferType.EBT_BIGBOOST, true,false,fTotleSkipGasStationTime,false);
		}
	}
	/// <summary>
	/// Exits the skip gastion anim.
	/// </summary>
	private void ExitSkipGastionAnim()
	{
		// Reverses EnterSkipGastionAnim, then rebuilds the stats from scratch. The score and gold
		// are set exactly to the skip targets because the per-frame ratio in _UpdateSkipGasStation
		// may stop short of 1.
		PlayerVehicle.ExitSkipGastionAnimSpeed();
		TrackMgrInstance.EndSkipTrackIndex();
		ssPlayerVehicle.Instance.ResumeGasConsume();
		BufferMgrInstance.DeActiveBuffer(EBufferType.EBT_BIGBOOST);
		// ClearData followed by InitGameDataStaticMgr resets the countdown-end timestamps to this
		// moment, so later timing counts from the end of the skip.
		GameDataStaticMgr.ClearData();
		InitGameDataStaticMgr();
		
		// SS-2229
		GameDataStaticMgr.Score = stSkipGasStationInfo.dwInitScore;
		GameDataStaticMgr.TotalCoinCount = (int)stSkipGasStationInfo.dwInitGold;

		// Undoes the +3 from SetSkipGasStation before the normal station flow resumes.
		PickupItemMgrInstance.gasStationBlockCount -= 3;
		
		// 问效果 因为在效果期间道具不会请求
		TimelineAskNO2();
		
		// Cleared last, after TimelineAskNO2 has scheduled PLAY, so Update stops calling
		// _UpdateSkipGasStation from the next frame.
		bIsInSkipGasStationAnim = false;
	}
	
	protected BoolCrypto _bIsInSkipGasStationAnim = new BoolCrypto(false);
	public bool bIsInSkipGasStationAnim
	{
		set
		{
			_bIsInSkipGasStationAnim.Value = value;
		}
		get
		{
			return _bIsInSkipGasStationAnim.Value;
		}
	}
	float fSkipGasStationTime = 0.0f;
	float fTotleSkipGasStationTime = 0.0f;
	/// <summary>
	/// Protocol 通知往哪儿跳
	/// </summary>
	public Protocol.SkipStageInfo stSkipGasStationInfo;
	/// <summary>
	/// Updates the skip gas station.
	/// </summary>
	private void _UpdateSkipGasStation()
	{
		// Each frame interpolates score and gold toward the skip targets and advances one gas
		// station per equal time slice. When the time runs out, the next call exits the animation.
		if (bIsInSkipGasStationAnim)
		{
			if (fSkipGasStationTime > 0)
			{
				fSkipGasStationTime -= Time.deltaTime;
				
				// 快结束时降低被商店挡住的可能性。
				if (fSkipGasStationTime < 2)
				{
					// Once under 2 s remain, the skip speed is released on every frame until the
					// end.
					PlayerVehicle.ExitSkipGastionAnimSpeed();
				}
				
				// 跳关过程中
				float t = fTotleSkipGasStationTime - fSkipGasStationTime;	// 已经度过的时间
				// For example, with a 9 s total and 3 s remaining, t = 6 and the ratio is 0.667,
				// so the score shows two thirds of dwInitScore.
				float fRatio = Mathf.Clamp01(t / fTotleSkipGasStationTime);
				GameDataStaticMgr.Score = (long)(stSkipGasStationInfo.dwInitScore * fRatio);
				GameDataStaticMgr.TotalCoinCount = (int)(stSkipGasStationInfo.dwInitGold * fRatio);
				
				// 跳关过程中每关平均时间
				int oldPassedStation = ssPlayerVehicle.Instance.PassedGasStationCount;		// 以前跳到的站;
				float stationDistance = ssPickupItemManager.Instance.GetStationDistance(oldPassedStation + 1);
				// Each skipped station gets an equal slice. For example, 9 s over 3 stations gives
				// fPerTime 3. At t = 4.5, tastNum is 1 and ratio2Next is 0.5.
				float fPerTime = fTotleSkipGasStationTime / (float)stSkipGasStationInfo.dwSkipStageNum;
				// tastNum counts completed slices. When it passes the stations already counted,
				// one station is added per frame until the two match.
				int tastNum = (int)(t / fPerTime);
				// 跳到下一个GasStation的百分比
				float ratio2Next = (t - fPerTime * tastNum) / fPerTime;
				
				// A station-up also adds that station's checkpoint tile count to
				// gasStationBlockCount and raises the score level by 1. Otherwise, mileage toward
				// the next station follows ratio2Next.
				if (tastNum > oldPassedStation)
				{
					PlayerVehicleInstance.GasStationUP();
					if (ssPlayerInfo.Instance != null)
					{
						if (ssPlayerInfo.Instance.StartGameDataParam != null)
						{
							Protocol.SpecialGameCfg specialGameCfg = ssPlayerInfo.Instance.StartGameDataParam.stSpecialGameInfo;
							// szCheckPointTile is indexed by the stations passed before this step,
							// so only the first bCheckPointTileNum stations add blocks.
							if (oldPassedStation < specialGameCfg.bCheckPointTileNum)
							{
								// 跳关结束后要把 gasStationBlockCount减去之前跳关的加的数目
								PickupItemMgrInstance.gasStationBlockCount +=
									specialGameCfg.szCheckPointTile[oldPassedStation];
							}
						}
						else
						{
							ssLogger.LogErrorFinalDistribution("SpecialGameCfg = null!!");
						}
					}
					
					ssScoreMgr.Instance.Level = ssScoreMgr.Instance.Level + 1;		// 分数
				}
				else
				{
					// For example, a station distance of 800 at ratio2Next 0.5 sets the current
					// mileage to 400.
					float flastStationDistance = stationDistance * ratio2Next;
					ssPlayerVehicle.Instance.SetCurGasStationMileage(flastStationDistance);
				}
			}
			else
			{
				// Reached on the first frame after the remaining time drops to 0 or below.
				ExitSkipGastionAnim();
			}
		}
	}

	/// <summary>
	/// Clears the static emergent-gas flag from the previous race. With a skip card, the skip-level
	/// animation is hidden after 6 s.
	/// </summary>
	void Start()
	{
		ssEmergentGasData.InBuyEmergentGasStatus = false;
		if (GotSkipInfoCard())
		{
			Invoke("HideSkipLevelAnim", 6);
		}
	}
	
	private void HideSkipLevelAnim()
	{
		if (MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.ShowHideSkipLevelAnim(false);
		}
	}
	
	/// <summary>
	/// 倒计时
	/// </summary>
	public void TimelineCountDown()
	{

	}

	/// <summary>
	/// Boss config id looked up by GenerateStartAnimBoss. If no config is found, no intro boss is
	/// spawned.
	/// </summary>
	public static uint START_ANIM_BOSS_ID = 60020;
	/// <summary>
	/// Pool for the relay intro prefab. Without it, GenerateStartAnimRelay does nothing and both
	/// relay intro times stay 0.
	/// </summary>
	public ssObjectPool RelayModeStartAnimPool;
	[HideInInspector]
	public bool bInStartAnim;
	[HideInInspector]
	public bool bInBossStartAnim;
	StartAnimConfig m_StartAnim;
	dfEnemyBoss m_StartAnimBossMecha;
	/// <summary>
	/// Delay before the speed-up shake in the normal countdown and in OnRaceBegin.
	/// </summary>
	public float StartCameraShakeTime = 2f;

	/// <summary>
	/// Generates the start anim relay.
	/// </summary>
	/// <param name="fStartAnimTime">F start anim time.</param>
	private void GenerateStartAnimRelay(ref float fStartAnimTime, ref float fRealStartTime)
	{
		// The intro object is placed 100 units ahead of the player, on x = 0 at NPC spawn height,
		// under CompassBossMode. Its StartAnimTime and RealStartTime are passed back to
		// FillInfoAfterAwake.
		Vector3 bossStartPos;
		bossStartPos.x = 0f;
		bossStartPos.y = ssTrackManager.Instance.NPCSpawnHeight;
		bossStartPos.z = ssPlayerVehicle.Instance.Position.z + 100;
		
		if (null != RelayModeStartAnimPool)
		{
			// AllocEx places the object relative to CompassBossMode, so it follows UpdateCompass
			// along with the boss-mode node.
			m_StartAnim = RelayModeStartAnimPool.AllocEx<StartAnimConfig>(bossStartPos, Quaternion.identity, Vector3.one, Instance.CompassBossMode);
			fStartAnimTime = m_StartAnim.StartAnimTime;
			fRealStartTime = m_StartAnim.RealStartTime;


			if (m_StartAnim.StartCamera)
			{
				if (CurCamera)
				{
					CurCamera.enabled = false;
				}

				CurCamera = m_StartAnim.StartCamera;
				CurCamera.enabled = true;
				
				if (MenuComponent<MenuInGame>.HasInstance)
				{
					MenuComponent<MenuInGame>.Instance.HideChangeView();
				}
			}

			// Slots "Car_1" to "Car_4" are shown only up to TotalRelayCarNum. For example, with 3
			// relay cars Car_4 is hidden and Car_1..Car_3 get the models for relay indices 0..2.
			uint relayCarNum = RelayModeManager.TotalRelayCarNum;
			for (int index = 1; index <= 4; ++index)
			{
				Transform nPCAnim_car = m_StartAnim.transform.Find("Car_" + index);
				if (nPCAnim_car)
				{
					if (index <= relayCarNum)
					{
						uint carId = RelayModeManager.GetRelayCarIDByIndex(index - 1);
						nPCAnim_car.gameObject.SetActiveRecursively(true);
						
						// 载入预制
						SSRes.VehicleParam param = ssPlayerProfile.Instance.GetVehicleParam(carId);
						// Loads the NPC model from "PlayerNPC/" plus the vehicle's resource name.
						// Its ssNPCVehicle is disabled, so the clone is only a prop in the intro.
						string playerVehiclePath = "PlayerNPC/" + StringUtility.UTF8BytesToString(ref param.szResName);
						GameObject playerVehiclePrefab = Resources.Load(playerVehiclePath) as GameObject;
						if (playerVehiclePrefab)
						{
							// 克隆出来  并修改
							GameObject nPCObj = Clone(playerVehiclePrefab, nPCAnim_car);
							if (null != nPCObj)
							{
								ssNPCVehicle nPCVehicle = nPCObj.GetComponent<ssNPCVehicle>();
								nPCVehicle.enabled = false;
							}
						}
					}
					else
					{
						// Unused slots are deactivated recursively so they do not show in the
						// intro.
						nPCAnim_car.gameObject.SetActiveRecursively(false);
						
					}
				}
			}

			// we cannot set the vehicle not visible immediately for it 
			// could cause several unity objects improperly destoryed.
			StartCoroutine(HidePlayerVehicle(0.2f));
		}
	}

	protected IEnumerator HidePlayerVehicle(float delayTime)
	{
		// Runs 0.2 s after the intro is built and hides the real player vehicle for the rest of
		// the intro.
		yield return new WaitForSeconds(delayTime);
		ssPlayerVehicle.Instance.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Generates the start anim boss.
	/// </summary>
	private void GenerateStartAnimBoss()
	{
		// Without a config, the intro only switches to the main camera. m_StartAnimBossMecha stays
		// null, so no boss camera is used and FinshBossStartAnim skips the roar and run-away.
		SSRes.FlightModeBoss bcfg = ssPlayerProfile.Instance.GetBossConfig(START_ANIM_BOSS_ID);
		if (bcfg == null)
		{
			SwitchMainCamera(false);
			return;
		}
		
		
		Vector3 bossStartPos;
		// NGUITools.RandomRange is inclusive, so the boss starts at x = -5, 0 or 5, 50 units ahead
		// of the player.
		bossStartPos.x = NGUITools.RandomRange(-1, 1) * 5;
		bossStartPos.y = ssTrackManager.Instance.NPCSpawnHeight;
		bossStartPos.z = ssPlayerVehicle.Instance.Position.z + 50;
		
		ssObjectPool bossPool = null;
		if (Instance.EnemyMechaBossRes != null)
		{
			bossPool = Instance.EnemyMechaBossRes.GenerateGameObjPool((int)bcfg.dwResID);
			if (bossPool != null)
			{
				m_StartAnimBossMecha = bossPool.AllocEx<dfEnemyBoss>(bossStartPos, Quaternion.identity, Vector3.one, Instance.CompassBossMode);
				m_StartAnimBossMecha.InitByCfg(bcfg, null);
				m_StartAnimBossMecha.InitBossState(dfEnemyBoss.BossType.EBT_StartGame);
				
				// The boss-entry head tip appears 2 s in and lasts BOSS_START_ANIMATION_TIME.
				Invoke("ShowStartBossBattleLeftHead", 2.0f);
			}
		}
	}
	
	private void ShowStartBossBattleLeftHead()
	{
		if (MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.ShowBossBattleLeftHead(MenuInGame.BossBattleLeftHeadTipsType.Enter, BOSS_START_ANIMATION_TIME);
		}
	}
	
	/// <summary>
	/// 4秒完成
	/// </summary>
	private void FinshBossStartAnim()
	{
		// The flag makes this run once, even if invoked again. It is set in FillInfoAfterAwake,
		// and Update does not count distance while it is true.
		if (bInBossStartAnim)
		{
			if (m_StartAnimBossMecha)
			{
				// 供个嚎叫....
				if (ssAudioManager.Instance != null)
				{
					ssAudioManager.Instance.playEffect(SoundEffectType.Mech_voice,m_StartAnimBossMecha.CachedTM.position);
				}
				// Run-away time is 4 - 1.5 = 2.5 s.
				m_StartAnimBossMecha.StartRunAway(BOSS_START_ANIMATION_TIME - 1.5f);
			}
			bInBossStartAnim = false;
			StartCoroutine(FinishStartGameBossCamera());
		}
	}
	
	private void FinishStartAninGameCamera()
	{
		// Snaps straight back to the main rig, then shows the change-view button with no delay.
		SwitchMainCamera(false);
		StartCoroutine(OnLerpToCameraBeforeStartGameFinish(0f));
	}
	
	private IEnumerator FinishStartGameBossCamera()	// 延迟
	{
		// Waits 0.8 s after the boss leaves, then blends over 1 s. It uses the lerp curve from an
		// ssCameraCurveContainer on the intro camera if one exists.
		yield return new WaitForSeconds(0.8f);
		
		float cameraLerpTime = 1f;
	 	// _CurCamera here is still the intro camera set in FillInfoAfterAwake, which may carry the
	 	// curve.
	 	ssCameraCurveContainer curve = _CurCamera.gameObject.GetComponent<ssCameraCurveContainer>();
		AnimationCurve lerpCurve = null;
		if (curve)
		{
			lerpCurve = curve.lerpCurve;
		}
		SwitchMainCamera(true, cameraLerpTime, lerpCurve);		
		
		StartCoroutine(OnLerpToCameraBeforeStartGameFinish(cameraLerpTime));
	}
	
	private IEnumerator OnLerpToCameraBeforeStartGameFinish(float _delay)
	{
		yield return new WaitForSeconds(_delay);
		
		if (MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.ShowChangeView();
		}
		// The intro's SmoothSwitch2Camera raised the reference count without a matching back call.
		// Resetting it to 0 keeps later SmoothBackToCameraImpl calls from returning early.
		smoothCameraReference = 0;
	}
	
	private void FinshStartAnim()
	{
		// The flag guards against a second run. After recycling the intro, the player vehicle is
		// reset and the camera returns to the main rig.
		if (bInStartAnim)
		{
			if (null != m_StartAnim)
			{
				// clear memory
				m_StartAnim.Recycle();
			}
			
			bInStartAnim = false;
			ssPlayerVehicle.Instance.ResetActivity();
			ssPlayerVehicle.Instance.StopPlayerVehicleFrontHit();
			FinishStartAninGameCamera();
			
			if (IsInRelayMode)
			{
				RelayModeManager.ShowRelayCarMenuAnim();
			}
		}
	}
	
	public void OnRaceBegin()
	{
		// Unlike the normal countdown, desert boss mode asks for NO2 and starts accelerating at
		// once, leaving only the shake delayed.
		Invoke("PlaySpeedupCam", StartCameraShakeTime);
		TimelineAskNO2();
		BeginAccel();
	}
	
	/// <summary>
	/// Cuts the down.
	/// </summary>
	public void RealStartTimelineCountDown()
	{
		// Guest players get a fixed tank capacity of 12.
		if (ssPlayerVehicle.Instance != null && ssGame.m_IsGuest)
		{
			ssPlayerVehicle.Instance.MaxFuelTankCapacity = 12f;
		}
		
		// Start battle stop prepare-music
		ssAudioManager.StopBGM();
		
		// Going through the property calls ssGame.CheckPauseState. The timeline then stays in
		// COUNT_DOWN until TimelineAskNO2 or TimelinePlay changes it.
		m_GameTimeLineState = GameTimelineState.COUNT_DOWN;
		if (null != PlayerVehicle)
		{
			// 点击开始的时候引擎发声
			PlayerVehicle.RealStartGame();
		}
		if (IsInDFBossMode)
		{
			OnRaceBegin();
		}
		else if (GotSkipInfoCard())
		{
			// The skip branch shakes after 1 s and starts music now. TimelineAskNO2 is deferred
			// until ExitSkipGastionAnim.
			Invoke("PlaySpeedupCam", 1.0f);
			PlayBackGroundMusic();
			EnterSkipGastionAnim();
		}
		else
		{
			// ------- SS-2372 -------
			 if (!ssGame.bTutorial)	// 教学关没有speedup
			 {
				// Normal timing from here: shake at 2 s, acceleration at 3 s, NO2 prompt at 4 s
				// and PLAY 3 s later at 7 s. The tutorial schedules none of these.
				Invoke("PlaySpeedupCam", StartCameraShakeTime);
				Invoke("TimelineAskNO2", 4.0f);
				Invoke("BeginAccel", 3.0f);
			 }
			
			if (MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.ShowCountDown4S();
			}
			ssAudioManager.PlaySfxOnce("Sounds/UI/COUNT_DOWN");		// 倒计时期间的声音
		}
		// Recorded after every branch, so GameStartTime marks the countdown start in all modes.
		_gameStartTime = Time.time;
	}
	
	public void PlaySpeedupCam()
	{
		// Uses the "Speedup_Start" clip at weight 0.4, with "None" at 0.6, on every rig that has
		// it.
		PlayCamShake(true, "Speedup_Start", 0.4f);
	}
	
	public static IEnumerator PreLoading()
	{
		// Loads the sounds synchronously and then yields once, so a caller running this as a
		// coroutine resumes the next frame.
		ssLogger.Log("PreLoading");
		LoadAndPrePlaySounds();
		yield return null;
	}
	
	public static void LoadAndPrePlaySounds()
	{
		// The mode checks go through Instance, so the world must already exist. Only one
		// mode-specific list is loaded, with desert or station shooting first, then item race,
		// then theme track.
		ssLogger.Log("LoadAndPrePlaySounds begin");
		
		// 常驻音效
		ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundList");
		
		// 沙漠模式的特有音效
		if (Instance.IsInDFBossMode || Instance.IsInStationShootingMode)
		{
			ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListDF");
		}
		
		// Item Race 的特有音效
		else if (Instance.IsInIRMode)
		{
			ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListIR");
		}
		
		// 极速模式的特有音效
		else if (Instance.IsInThemeTrackMode)
		{
			ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListTR");
		}
		
		ssAudioManager.Instance.InitPlayOnlyOnceSoundType();
		ssAudioManager.Instance.LoadCharacterAudioSync(ssPlayerInfo.CurRacerID);
		ssLogger.Log("LoadAndPrePlaySounds end");
	}

	public void BeginAccel()
	{
		// Each call adds another GameDataStaticMgr component and stamps the countdown end at this
		// moment.
		InitGameDataStaticMgr();
		if (!ssGame.bTutorial)
		{
			PlayerVehicle.bBeginAccel = true;
		}
		// In station boss stages the boss event starts together with acceleration.
		if (IsInStationBossMode)
		{
			StationModeMgr.StartBossEvent();
		}
	}
	
	private void InitGameDataStaticMgr()
	{
		// Stores both the game-time and the real-time millisecond marks since level start, so
		// later stats can measure from the end of the countdown.
		gameObject.AddComponent<GameDataStaticMgr>();
		GameDataStaticMgr.CountDownEndTime = GameDataStaticMgr.SinceLevelStartMilliSeconds;
		GameDataStaticMgr.RealCountDownEndTime = GameDataStaticMgr.SinceLevelStartRealMilliSeconds;
	}
	
	private void TimelineAskNO2()
	{
		// Music starts even in station mode. That branch goes to PLAY at once and returns without
		// the 3 s PLAY invoke at the end.
		PlayBackGroundMusic();
		if (IsInStationMode)
		{
			TimelinePlay();
			return;
		}
		else
		{
			ssPlayerInfo info = ssPlayerInfo.Instance;
			uint randItemID = 0;
			
			// 赋值
			if (info.StartGameDataParam != null)
			{
				randItemID = info.StartGameDataParam.dwRandItemID;
			}
			
			// A random start item is applied at most once per game, through m_bRandItemActed.
			// Super nitro replaces the NO2 prompt. Magnitude stop does not: its buffer starts and
			// the prompt is still shown unless a skip card is active.
			bool isSuperNitro = (randItemID == (uint)RandomItemCFG.eRandomItemEffectID.SuperNitro);
			bool bMagnitudeStop = (randItemID == (uint)RandomItemCFG.eRandomItemEffectID.MagnitudeStop);
			
			if (bMagnitudeStop && !info.m_bRandItemActed)
			{
				ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RAND_ITEM_MAGNITUDE, true);
				info.m_bRandItemActed = true;
			}
			
			// The else-if means a skip card suppresses the ASK_NO2 prompt while still scheduling
			// PLAY 3 s later.
			if (isSuperNitro && !info.m_bRandItemActed)
			{
				ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RAND_ITEM_SUPER_NITRO, true);
				info.m_bRandItemActed = true;
			}
			else if (!GotSkipInfoCard())
			{
				m_GameTimeLineState = GameTimelineState.ASK_NO2;
				MenuComponent<MenuInGame>.Refresh();
			}
		}
		
		// Reached on every non-station path, so PLAY follows 3 s after the prompt, or after the
		// rand-item buffer.
		Invoke("TimelinePlay", 3.0f);
	}
	public void PlayBackGroundMusic()
	{
		// Desert boss mode gets war music. Every other mode, station included, gets the
		// endless-race music.
		if (IsInDFBossMode) 
		{
			ssAudioManager.PlayBGM(BGStatus.BGS_GAME_WarMode, true);
		}
		else 
		{
			ssAudioManager.PlayBGM(BGStatus.BGS_GAME_INFINITE, true);
		}
	}
	
	
	private void TimelinePlay()
	{
		// Refresh lets the in-game menu react to the new state.
		m_GameTimeLineState = GameTimelineState.PLAY;
		MenuComponent<MenuInGame>.Refresh();
	}
	
	public void TimelineAskGas()
	{
		// Guests never see the out-of-gas flow. Game over is then left to Update's timer.
		if (ssGame.m_IsGuest)
		{
			return;
		}
		ssPlayerInfo info = ssPlayerInfo.Instance;
		uint randItemID = 0;
		
		// 赋值
		if (info.StartGameDataParam != null)
		{
			randItemID = info.StartGameDataParam.dwRandItemID;
		}
		
		bool isRandomGas = (randItemID == (uint)RandomItemCFG.eRandomItemEffectID.RandomGas);
		
		// A random-gas start item answers the first out-of-gas prompt with an emergent-gas buffer
		// instead of the ASK_GAS flow.
		if (isRandomGas && !info.m_bRandItemActed)
		{
			ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RAND_ITEM_EMERGENT_GAS, true);
			info.m_bRandItemActed = true;
		}
		else
		{
			m_GameTimeLineState = GameTimelineState.ASK_GAS;
			MenuComponent<MenuInGame>.Refresh();
			MenuComponent<MenuInGame>.Instance.emergentGas.OnCountDown();
			// If no gas purchase or invite is in progress, the ghost-rider step runs at once.
			// Otherwise it waits 6 s so the purchase can finish.
			bool isCanUseInvite = (!ssEmergentGasData.InBuyEmergentGasStatus
								  && !ssEmergentGasData.InEmergentGasProgress
								  && !ssEmergentGasData.InInviteFriendsForGasProgress);
			if (isCanUseInvite)
			{
				TimeLineGhostRider();
			}
			else
			{
				// This reuses the same 6 s that Update allows before game over while emergent gas
				// is in progress.
				Invoke("TimeLineGhostRider", 6f);
			}

			// The NPC-to-oil skill and the monster trunk are disabled while the gas prompt is up.
			MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_Npc2Oil(false);
			if (ssRacer.Instance != null)
			{
				ssRacer.Instance.SetMonsterTrunkEnableState(false);
			}
		}
	}
	
	public void TimeLineGhostRider()
	{
		// The fallback chain is: end any NPC possession, resume play if gas came back, otherwise
		// try the ghost rider, otherwise try the friend relay.
		if (PlayerVehicleInstance)
		{
			// Possession ends first, so HasGas and StartGhostRider look at the player's own
			// vehicle.
			if (PlayerVehicleInstance.PossessData.bPossessNPC)
			{
				PlayerVehicleInstance.StopPossess(false);
			}
			
			if (PlayerVehicleInstance.HasGas)
			{
				TimePointCloseAskGas();
			}
			else if (PlayerVehicleInstance.StartGhostRider())
			{
				MenuComponent<MenuInGame>.Instance.RefreshGasStatus();
			}
			else
			{
				TimeLineFriendRelay();
			}
		}
	}
	
	/// <summary>
	/// Times the line friend relay.
	/// </summary>
	public void TimeLineFriendRelay()
	{
		if (PlayerVehicleInstance)
		{
			if (PlayerVehicleInstance.PossessData.bPossessNPC)
			{
				PlayerVehicleInstance.StopPossess(false);
			}
			
			// Short-circuit order matters: StartFriendRelay is only attempted when the player has
			// no gas. A failed start goes to TimePointCloseAskGas.
			if (PlayerVehicleInstance.HasGas || 
				!PlayerVehicleInstance.StartFriendRelay())
			{
				TimePointCloseAskGas();
			}
			else
			{
				MenuComponent<MenuInGame>.Instance.RefreshGasStatus();
			}
		}
	}
	
	/// <summary>
	/// Times the point closemode.
	/// </summary>
	public void TimePointCloseAskGas()
	{
		// The state passes through AFTER_ASK_GAS, and through CheckPauseState, even when it ends
		// in PLAY. Without gas it stays AFTER_ASK_GAS while the explosion coroutine runs.
		m_GameTimeLineState = GameTimelineState.AFTER_ASK_GAS;
		if (PlayerVehicleInstance.HasGas)
		{
			m_GameTimeLineState = GameTimelineState.PLAY;
		}
		else
		{
			// 如果爆炸动画还没有播完则继续播放
			StartCoroutine(PlayerVehicleInstance.CarExplodsion());
		}
		MenuComponent<MenuInGame>.Refresh();
	}
	
	private IEnumerator LoadEndMenuCoroutine()
	{
		// Tears down the in-game UI, pending invokes, NPC statics, audio, help manager and pooled
		// objects before unloading assets. After that the end UI is instantiated.
		NPCPossess.Reset();
		this._uiCamera = null;
		ViewInGame.Instance.ForceClear();
		GameUIObject.transform.parent = null;
		NGUITools.Destroy(GameUIObject);
		GameUIObject = null;
		CancelInvoke();

		ssNPCVehicle.DestroyStaticElement();
		
		ssAudioManager.StopBGM();
		ssAudioManager.StopAllSoundSfx();
		CoroutineManager.Clear();
		NGUITools.Destroy(HelpMgrInstance);

		gameObjectPool.ForceClear();
		// Waiting for UnloadUnusedAssets lets the memory of the destroyed race objects be freed
		// before the end view loads.
		yield return Resources.UnloadUnusedAssets();
		
		GameUIObject = Instantiate(Resources.Load("UI/Normal/ViewGameEnd"), new Vector3(10f, -100.0f, 0.0f), Quaternion.identity) as GameObject;

		// Guests and item-race games go straight to the end menu without any dialog.
		if (ssGame.m_IsGuest || IsInIRMode)
		{
			ShowEndMenu();
		}
		else
		{
			// The stage counts as passed if the end result has any one of the listed flags: within
			// the time-coefficient limit, a new record, or a gained star.
			bool bPassed = ssUtil.HasCertainInfo(ssGameData.m_SingleEndGameResult.dwFlag, Protocol.ENMENDGAMEFLAG.ENMENDGAMEFLAG_WITHIN_TIMECOEFFICIENT_LIMIT | Protocol.ENMENDGAMEFLAG.ENMENDGAMEFLAG_RECORD_NEW | Protocol.ENMENDGAMEFLAG.ENMENDGAMEFLAG_GAINED_STAR);
			ssBaseLevelData		baseLevelData = LevelDataFactory.Instance().GetLevelDataObj();
			Protocol.SingleStationCfg cfg = null;
			if (baseLevelData != null)
			{
			   cfg = baseLevelData.GetLevelCfg(baseLevelData.m_SelectedLevelID);
			}
			
			// The post-stage dialog is shown only for start mode 0 in shoot mode, with level data
			// and config present, a rate record below 1, a non-zero dialog id and a passed stage.
			// ShowEndMenu then runs when the talk finishes.
			if (baseLevelData != null && cfg != null && (int)ssGameData.m_StartGameMode == 0 && baseLevelData.GetRateRecord(baseLevelData.m_SelectedLevelID) < 1 && ssPlayerInfo.m_RaceMode == Protocol.GameMode.SHOOT_MODE && cfg.wDialogID3 != 0 && bPassed)
			{
				MenuTalks.Instance.onFinished = ShowEndMenu;
				MenuTalks.Instance.ShowTalks(cfg.wDialogID3);
			}
			else
			{
				ShowEndMenu();
			}
		}
		
		if (IsInIRMode)
		{
			ssAudioManager.PlayBGM(BGStatus.BGS_GAME_ItemRaceEnd, true);
		}
		else
		{
			ssAudioManager.PlayBGM(BGStatus.BGS_GAME_END, true);
		}

		if (ssPlayerInfo.m_RaceMode != Protocol.GameMode.SHOOT_MODE && 
			ssPlayerInfo.m_RaceMode != Protocol.GameMode.PARKOUR_MODE && !IsInIRMode)
		{
			uint racerID = ssPlayerInfo.CurRacerID;
			// The enum name and the racer id form the path. For example, racer 3 gives
			// "Sounds/UI/EVT_GAMEEND3".
			string voicePath = "Sounds/UI/" + VoiceType.EVT_GAMEEND.ToString() + "{0}";//需要分开处理，不混合加入有问题
			voicePath = string.Format(voicePath, racerID.ToString());
			ssAudioManager.PlaySfxOnce(voicePath);     
		}
		
		// The loading overlay is released only after the end view and sounds are in place.
		MenuLoading.ReleaseObject();
	}
	
	private void ShowEndMenu()
	{
		ViewGameEnd GameEndMenu = GameUIObject.GetComponent<ViewGameEnd>();
		if (GameEndMenu != null)
		{
			GameEndMenu.SetGameEndMode(ssPlayerInfo.m_RaceMode);
		}
	}

	public void LoadEndMenu()
	{
		// Starting the coroutine by name lets StopCoroutine with the same string stop it.
		MenuLoading.Create(Localization.instance.Get("EndingGame"));
		StartCoroutine("LoadEndMenuCoroutine");
	}
	
	public void LoadTutorialEndMenu2()
	{
		MenuLoading.Create(Localization.instance.Get("EndingGame"));
		StartCoroutine("LoadEndTutorialCoroutine2");
	}

	private IEnumerator LoadEndTutorialCoroutine2()
	{
		// This tutorial variant keeps the in-game UI and pending invokes. It only clears NPC,
		// audio, coroutine, help and pool state before playing the closing voice.
		NPCPossess.Reset();
		ssNPCVehicle.DestroyStaticElement();

		ssAudioManager.StopBGM();
		ssAudioManager.StopAllSoundSfx();
		CoroutineManager.Clear();
		NGUITools.Destroy(HelpMgrInstance);
		gameObjectPool.ForceClear();
		yield return Resources.UnloadUnusedAssets();

		int racerID = 20001;
		ssAudioManager.PlayBGM(BGStatus.BGS_GAME_END, true);
		// The voice path is built from the racer id and the EVT_END_TUTORIAL enum name under
		// "Sounds/UI".
		string voicePath = string.Format("Sounds/UI/{0}/{1}", racerID, VoiceType.EVT_END_TUTORIAL);
		voicePath = string.Format(voicePath, racerID.ToString());
		ssAudioManager.PlaySfxOnce(voicePath);     
		MenuLoading.ReleaseObject();
		ssGame.bTutorialShowTip = false;
	}
	
	public void LoadTutorialEndMenu()
	{
		MenuLoading.Create(Localization.instance.Get("EndingGame"));
		StartCoroutine("LoadEndTutorialCoroutine");
	}
	
	private IEnumerator LoadEndTutorialCoroutine()
	{
		NPCPossess.Reset();
		this._uiCamera = null;
		ViewInGame.Instance.ForceClear();
		GameUIObject.transform.parent = null;
		NGUITools.Destroy(GameUIObject);
		GameUIObject = null;
		CancelInvoke();
		ssNPCVehicle.DestroyStaticElement();
		
		ssAudioManager.StopBGM();
		ssAudioManager.StopAllSoundSfx();
		CoroutineManager.Clear();
		NGUITools.Destroy(HelpMgrInstance);
		gameObjectPool.ForceClear();
		yield return Resources.UnloadUnusedAssets();
		
		// Unlike LoadEndTutorialCoroutine2, this variant rebuilds the UI as ViewTutorialEnd and
		// uses the "Sounds/Character" voice path.
		GameUIObject = Instantiate(Resources.Load("UI/Normal/ViewTutorialEnd"), new Vector3(10f, -100.0f, 0.0f), Quaternion.identity) as GameObject;
		
		ViewTutorialEnd GameEndMenu = GameUIObject.GetComponent<ViewTutorialEnd>();
		if (GameEndMenu != null)
		{
		}
		// brain game end speak
		int racerID = 20001;
		ssAudioManager.PlayBGM(BGStatus.BGS_GAME_END, true);
		string voicePath = string.Format("Sounds/Character/{0}/{1}", racerID, VoiceType.EVT_END_TUTORIAL);
		voicePath = string.Format(voicePath, racerID.ToString());
		ssAudioManager.PlaySfxOnce(voicePath);     
		MenuLoading.ReleaseObject();
		ssGame.bTutorialShowTip = false;
	}
	
	private void GameOver()
	{
		// Mutes the current boss's audio source first, so it does not carry into the end screens.
		if (ssBossManager.Instance && ssBossManager.Instance.CurrentBoss != null)
		{
			ssBossManager.Instance.CurrentBoss.GetGameObject().audio.enabled = false;
		}
		
		// 如果是引导关
		if (ssGame.bTutorial)
		{
			// The tutorial goes to the tutorial end without requesting an end-game result.
			LoadTutorialEndMenu2();
		}
		else
		{
			if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
			{
				// Buffers stop and the relay and stats hooks run before the end request, so the
				// reported data reflects the final state.
				ssBufferMgr.Instance.StopAll(null);

				RelayModeManager.OnGameFinish();
			
				GameDataStaticMgr.OnGameFinish();
				
				// Guests load the end menu locally. Other players send an end-game request with
				// the lose-HP reason.
				if (ssPlayerInfo.Instance.NoCrack)
				{
					if (ssGame.m_IsGuest)
					{
						LoadEndMenu();
					}
					else
					{
						ssGameData.RequestEndGame(Protocol.CLIENTENDGAMEREASON.CLIENTENDGAMEREASON_PLAYER_LOSE_HP);
					}
				}
				else
				{
					// The popup's callback name "ResetToMainMenu" is resolved on this world's
					// GameObject.
					MenuPopUp.Create(MenuPopUp.eStyle.Done, gameObject, "ResetToMainMenu",
								      string.Empty,  Localization.instance.Get("Crack"));
				}
			}
		}
		
		// These run on every path, tutorial included, and are followed by CollisionEngine.Free,
		// which pairs with the Initialize call in Awake.
		ssPlayerVehicle.Instance.StopAllVehicleSounds();
		ssPlayerVehicle.Instance.PlayVehicleSound(ssVehicle.VehicleSoundType.stopSound, false);

		// 为避免ss_game首场战斗关卡内战车加速不加推背效果，所以把CollisionEngine。Initalize()写在SSGameWorld的 void Awake()中
		CollisionEngine.Free();
	}
	
	IEnumerator UpdateFog()
	{
		// The loop runs about (1 / _FadeInSpeed) / 0.05 steps. For example, speed 2 gives 10
		// steps. _FadeInSpeed must be positive for the loop to end.
		while (fadeTime < 1f / _FadeInSpeed)
		{
			fadeTime += 0.05f;
			
			float lerpT = Time.deltaTime * _FadeInSpeed;
			RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, _FogColor, lerpT);
			RenderSettings.fogDensity = Mathf.Lerp(RenderSettings.fogDensity, _FogDensity, lerpT);
			RenderSettings.fogStartDistance = Mathf.Lerp(RenderSettings.fogStartDistance, _FogStartDistance, lerpT);
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, _FogEndDistance, lerpT);
			
			// A plain float yield only waits one frame, so each step advances by Time.deltaTime ×
			// _FadeInSpeed toward the target.
			yield return 0.05f;
		}
		fadeTime = 0;
	}
	
	/// <summary>
	/// fadeTime is reset to 0 after each fade, so UpdateFog can run again.
	/// </summary>
	float fadeTime = 0;
	/// <summary>
	/// Bonus-task tracking: completion is latched so the label and effect fire once, and
	/// oldTaskCount keeps the label from being rebuilt until the count grows.
	/// </summary>
	bool m_SingleTaskComplete = false;
	long oldTaskCount = 0;
	/// <summary>
	/// The order each frame is: skip animation, bonus-task label, game-over timing, graphics
	/// quality tick, boss or IR distance, station manager, then racer update.
	/// </summary>
	void Update()
	{
		// update for skip gas station 
		if (bIsInSkipGasStationAnim)
		{
			_UpdateSkipGasStation();
		}
		
		// The task type picks one stat: 1 max combo, 2 total, 3 checkpoints, 4 score, 5 NO2
		// destroyed, 6 shot cars, 7 helicopters, 8 coins. Any other type leaves the count at 0.
		if (!m_SingleTaskComplete && ssPlayerInfo.m_SelfPlayerBaseInfo != null && !IsGameOver)
		{
			long count = 0;
			switch (ssPlayerInfo.m_SelfPlayerBaseInfo.bSingleGameBonusTaskType)
			{
			case 1:
				{
					// 连击数量
					count = GameDataStaticMgr.MaxComboChaCount;
					break;
				}
				
			case 2:
				{
					// 累积
					count = GameDataStaticMgr.TotalChaCount;
					break;
				}
				
			case 3:
				{
					// 关卡个数
					count = GameDataStaticMgr.PassedCheckPointNum;
					break;
				}
				
			case 4:
				{
					// 分数
					count = GameDataStaticMgr.Score;
					break;
				}
				
			case 5:
				{
					// NO2摧毁数量
					count = GameDataStaticMgr.No2DestroyRecord;
					break;
				}
				
			case 6:
				{
					count = GameDataStaticMgr.ShootCarNum;	// 擂台赛击破车辆数量
					break;
				}
				
			case 7:
				{
					count = GameDataStaticMgr.DestroyedHelicopterNum;	// 擂台赛击破战机数量
					break;
				}
			case 8:
			{
					count = GameDataStaticMgr.TotalCoinCount;		// 收集金币
					break;
				  
			}
			}
			// The label refreshes when the count is 0 or has grown since the last refresh. A count
			// of 0 can never complete the task.
			if (count == 0 || count > oldTaskCount)
			{
				// ss-2800 [舍生忘死一条命] 连续救援目标必须在规定时间内。
				string taskTile = null;
				uint threshold = ssPlayerInfo.m_SelfPlayerBaseInfo.dwSingleGameBonusTaskThreshold;
				
				byte type = ssPlayerInfo.m_SelfPlayerBaseInfo.bSingleGameBonusTaskType;
				
				// Reaching the threshold clamps the count, latches completion and plays the task
				// effect once.
				if (count != 0 && count >= threshold)
				{
					count = threshold;
					taskTile = Localization.instance.Get("SingleTaskInGame_" + type);
					// Looks for the two-character text backslash-n first, then a real newline. The
					// title is cut at the first one found past position 0 and the done text is
					// appended. If neither is found, the English fallback is used.
					if (taskTile.IndexOf("\\n") < taskTile.Length && taskTile.IndexOf("\\n") > 0)
					{
						taskTile = taskTile.Substring(0, taskTile.IndexOf("\\n")) + "\n" + Localization.instance.Get("SingleTaskDone");
					}
					else if (taskTile.IndexOf("\n") < taskTile.Length && taskTile.IndexOf("\n") > 0)
					{
						taskTile = taskTile.Substring(0, taskTile.IndexOf("\n")) + "\n" + Localization.instance.Get("SingleTaskDone");
					}
					else
					{
						taskTile = "Task Complete";
					}
					m_SingleTaskComplete = true;
					
					if (MenuComponent<MenuInGame>.HasInstance)
					{
						MenuComponent<MenuInGame>.Instance.SingleTaskEffect();
					}
				}
				else
				{
					oldTaskCount = count;
					// Large thresholds are shown in units of 10000 using integer division. For
					// example, count 25000 with threshold 50000 shows 2 and 5, each followed by
					// the localized unit.
					if (threshold > 10000)
					{
						taskTile = string.Format(
							Localization.instance.Get("SingleTaskInGame_" + type),
							string.Format("{0}{1}",
							              (count / 10000),
							              Localization.instance.Get("SingleTaskWan"))
						   	, string.Format(
							"{0}{1}", (threshold / 10000),
							Localization.instance.Get("SingleTaskWan")),
							Localization.instance.Get("SingleTask"));
					}
					else
					{
						taskTile = string.Format(
							Localization.instance.Get("SingleTaskInGame_" + type),
							count, threshold, Localization.instance.Get("SingleTask"));
					}
				}
				
				if (MenuComponent<MenuInGame>.HasInstance)
				{
					MenuComponent<MenuInGame>.Instance.SetSingleTaskLabel(taskTile);
				}
			}
		}

		// False while an emergent-gas purchase or its progress overlaps the ASK_GAS state, or
		// while BuyTrophy is set. Either case holds off game over for lack of gas.
		bool isGameOverCondition_1 = !(((ssEmergentGasData.InBuyEmergentGasStatus
									   || ssEmergentGasData.InEmergentGasProgress)
									   && (m_GameTimeLineState == GameTimelineState.ASK_GAS))
									   || BuyTrophy);
		
		// 2014-8-27 [SS-2694][BUG]:[吉里安]第一股救援模式中复活卡倒计时为0时，角色不会死亡。
		if ((EndByStationCondition && !IsGameOver)						// if end by station condition
			|| (!PlayerVehicleInstance.HasGas &&						// || can kick off condition .
			!IsGameOver &&
			!ssPlayerVehicle.InAwardLevelStatus &&						//		 game is not game over now.
			isGameOverCondition_1 &&
			!RelayModeManager.IsChangeCar))
		{
			// Game over needs the station end condition, or no gas outside the award level and
			// relay car change. Ghost-rider and friend-relay states then pause the timer without
			// resetting it.
			if (m_GameTimeLineState != GameTimelineState.FRIEND_RELAY &&
				m_GameTimeLineState != GameTimelineState.GHOST_RIDER)
			{
				if (ssEmergentGasData.InEmergentGasProgress == false)
				{
					// The normal grace period is 3 s of continuous qualifying frames, extended to
					// 6 s while emergent gas is in progress. An exploded boss battle ends the game
					// at once.
					if (mGameOverTime > 3f || PlayerVehicle.BossBattleExploded )
					{
						SetActiveCView(false);
 						GameOver();
						// IsGameOver is set after GameOver, and the outer condition requires it to
						// be false, so GameOver runs once per game.
						IsGameOver = true;
						
						if (null != PlayerVehicleInstance)
						{
							PlayerVehicleInstance.OnGameOver();
						}
					}
				}
				else
				{
					if (mGameOverTime > 6f || PlayerVehicle.BossBattleExploded )
					{
						SetActiveCView(false);
 						GameOver();
						IsGameOver = true;
						
						if (null != PlayerVehicleInstance)
						{
							PlayerVehicleInstance.OnGameOver();
						}
					}
				}
				// Only accumulates on frames that pass the checks above. Any frame outside the
				// outer condition resets it to 0.
				mGameOverTime += Time.deltaTime;
			}
		}
		else
		{
			mGameOverTime = 0;
		}
		// is in battle mode, increase current distance factor.
		 
		ssGFXQuality.Instance.Tick();
		
		if (IsInBossMode)
		{
			// Boss-mode distance grows by |velocity.z| × deltaTime. For example, 40 units/s over a
			// 0.02 s frame adds 0.8. It stays frozen during stops, the boss intro, the countdown,
			// pause and game over.
			float updateDistanceSpeed = Mathf.Abs(ssPlayerVehicle.Instance.Velocity.z);
			// 武装赛中 开场动作前（军怪飞出来的时候） 倒标期间不计算距离。 注意是否停止计算 影响BossMode的进行
			if (!bStopIncreaseDistance && !bInBossStartAnim && m_GameTimeLineState != GameTimelineState.COUNT_DOWN
				&& !ssGame.Paused && !IsGameOver)
			{
				fCurDistance += (updateDistanceSpeed * Time.deltaTime);
			}
			// The event manager gets the distance every frame, even while it is frozen.
			EventManager.Update(Time.deltaTime, fCurDistance);
			
			// Keeps the follow node level with the player along local z, so objects under it move
			// with the player.
			followPlayerTrans.localPosition = new Vector3(0, 0, ssPlayerVehicle.Instance.CachedTM.localPosition.z);
		}
		else if (IsInIRMode)
		{
			// In item-race mode the distance is the player's world z instead of an accumulated
			// value.
			fCurDistance = ssPlayerVehicle.Instance.irGetWorldPos().z;
		}
		
		if (IsInStationMode)
		{
			StationModeMgr.Update(Time.deltaTime);
		}
		
		if (ssRacer.Instance != null)
		{
			ssRacer.Instance.Update();
		}
	}
	
	/// <summary>
	/// smoothCamer is created once and reused. Each SmoothSwitch2Camera call raises
	/// smoothCameraReference, and each SmoothBackToCameraImpl call lowers it, so nested switches
	/// return only when the last one unwinds.
	/// </summary>
	GameObject smoothCamer;
	Camera TargetCamera;
	public int smoothCameraReference = 0;
	/// <summary>
	/// Stores ssGame.MainCameraID at the time of the last smooth switch. This is the rig
	/// SmoothBackToCameraImpl returns to.
	/// </summary>
	int PreCameraIndex = -1;
	/// <summary>
	/// Init The Main Camera.
	/// </summary>
	public void SwitchMainCamera(bool _smooth = false, float _smoothTime = 0f, AnimationCurve _controlCurve = null)
	{
		// cut down main camera.
		if (CurCamera != null)
		{
			// The old camera is disabled first so only one rig renders afterwards.
			CurCamera.enabled = false;
		}
		GameObject MainCamera = null;
		
		// just for itemRace mode.
		if (irItemRaceManager.Instance)
		{
			// Item-race mode always uses rig index 2, the CameraC rig.
			MainCamera = MainCameraArray[2];
		}
		else
		{
			// An out-of-range camera id falls back to rig 0. For example, id 5 with 3 rigs gives
			// rig 0.
			MainCamera = MainCameraArray[(ssGame.MainCameraID >= MainCameraArray.Length) ? 0 : ssGame.MainCameraID];
		}
		
		// bind the main camea target.
		MainCameraInstance = MainCamera.GetComponent<ssMainCamera>();
		
		// MainCameraInstance is updated in both branches. The smooth branch does not assign
		// _CurCamera here.
		if (!_smooth)
		{
			_CurCamera = MainCamera.transform.Find("Camera").camera;
			_CurCamera.enabled = true;
		}
		else
		{
			SmoothSwitch2Camera(MainCamera.transform.Find("Camera").camera, _smoothTime, _controlCurve);
		}
	}
	
	private void DisableAllCamera()
	{
		// Assumes all three of CameraA, CameraB and CameraC exist, so this needs at least three
		// templates.
		CameraA.enabled = false;
		CameraB.enabled = false;
		CameraC.enabled = false;
	}
	
	public void SmoothSwitch2Camera(Camera targetCamera, float smoothTime = 2.0f, AnimationCurve _controlCurve = null)
	{
		SmoothCamera smoothCameraComp;
		Camera copySrcCamera;
		Camera smoothCameraTaget;
		// The count is raised before the early return below, so every call needs a matching
		// SmoothBackToPreviouCamera to bring it back down.
		smoothCameraReference++;
		
		if (!MenuComponent<MenuInGame>.HasInstance)
		{
		}
		else
		{
			MenuComponent<MenuInGame>.Instance.HideChangeView();
		}
		
		// Switching to an already enabled camera only hides the change-view button and counts the
		// reference.
		if (targetCamera.enabled)
		{
			return;
		}
		
		CurCamera.enabled = false;
		
		// Records the current rig id so the return goes to the rig the player had chosen.
		PreCameraIndex = ssGame.MainCameraID;
		
		// The first call creates the smooth camera and starts from CurCamera. Later calls start
		// from the smooth camera itself when a transition is still running, so a chained switch
		// continues from the current view.
		if (smoothCamer == null)
		{
			smoothCamer = new GameObject("SmoothCamera");
			smoothCameraTaget = smoothCamer.AddComponent<Camera>();
			smoothCameraComp = smoothCamer.AddComponent<SmoothCamera>();
			copySrcCamera = CurCamera;
		}
		else
		{
			smoothCameraTaget = smoothCamer.camera;
			smoothCameraComp = smoothCamer.GetComponent<SmoothCamera>();
			// A disabled smooth camera means no transition is active, so the source is the current
			// camera again.
			if (!smoothCameraTaget.enabled)
			{
				copySrcCamera = CurCamera;
			}
			else
			{
				copySrcCamera = smoothCameraTaget;
			}
		}
		
		DisableAllCamera();
		smoothCameraTaget.clearFlags = copySrcCamera.clearFlags;
		smoothCameraTaget.cullingMask = copySrcCamera.cullingMask;
		smoothCameraTaget.depth = copySrcCamera.depth;
		smoothCameraTaget.fov = copySrcCamera.fov;
		// Uses the larger far plane of CameraB and the source camera, so distant geometry stays
		// visible during the blend.
		smoothCameraTaget.far = CameraB.far > copySrcCamera.far ? CameraB.far : copySrcCamera.far;
		smoothCameraTaget.near = copySrcCamera.near;
		smoothCameraComp.SetSmoothCamera(copySrcCamera, targetCamera, false, smoothTime, _controlCurve);
	}
	
	public void SmoothToCameraB()
	{
		SmoothSwitch2Camera(CameraB);		// 2.0s
	}
	
	public void SmoothToCameraA()
	{
		SmoothSwitch2Camera(CameraA);
	}
	
	public void SmoothToCameraC()
	{
		SmoothSwitch2Camera(CameraC);
	}

	public void SmoothToCameraBoss(int _bossCameraId)
	{
		if (CameraBoss != null)
		{
			// Uses two-digit ids. For example, 3 gives "BossCamera_03". An unknown name makes no
			// switch and leaves the reference count unchanged.
			string bossCameraName = "BossCamera_" + _bossCameraId.ToString("D2");
			Camera bossLookCamera = null;
			if (CameraBoss.TryGetValue(bossCameraName, out bossLookCamera))
			{
				SmoothSwitch2Camera(bossLookCamera);
			}
		}
	}
	
	public void SmoothToFlyCamera()
	{
		// Priority order: wing flight uses CameraB, item race with a first special camera uses
		// that camera, and everything else uses CameraA.
		if (ssPlayerVehicle.Instance.WingFlyStatus)
		{
			Instance.SmoothToCameraB();
		}
		else if( Instance.IsInIRMode && irItemRaceManager.Instance && irItemRaceManager.Instance.SpecialCameraInst[0])
		{
			Instance.SmoothSwitch2Camera(irItemRaceManager.Instance.SpecialCameraInst[0]);
		}
		else
		{
			Instance.SmoothToCameraA();
		}
	}
	
	public void SmoothGiantCameraIR()
	{
		if (Instance.IsInIRMode && irItemRaceManager.Instance && irItemRaceManager.Instance.SpecialCameraInst[1])
		{
			Instance.SmoothSwitch2Camera(irItemRaceManager.Instance.SpecialCameraInst[1]);
		}
	}
	
	public void SmoothToNormalCameraIR()
	{
		// 其实就是C相机
		SmoothSwitch2Camera(CameraC);
	}
	
	public void SmoothBackToPreviouCamera(float delay = 0, float smoothTime = 2.0f)
	{
		if (delay <= 0)
		{
			SmoothBackToCameraImpl(smoothTime);
		}
		else
		{
			// A delayed return is run by CoroutineManager, which calls SmoothBackToCameraImpl by
			// name after the delay.
			CoroutineManager.Invoke(this, "SmoothBackToCameraImpl", delay, smoothTime);
		}
	}
	
	private void SmoothBackToCameraImpl(float smoothTime)
	{
		// For example, two nested switches make the count 2. The first back call drops it to 1 and
		// returns, and the second reaches 0 and blends back.
		smoothCameraReference--;
		if (smoothCameraReference > 0)
		{
			return;
		}
		
		// If no smooth switch was ever made, there is nothing to blend back from, so only the
		// change-view button is restored.
		if (smoothCamer == null)
		{
			if (MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.ShowChangeView();
			}
			return;
		}
		
		if (TargetCamera != null && TargetCamera.enabled)
		{
			if (MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.ShowChangeView();
			}
			return;
		}
		
		Camera smoothCameraTaget = smoothCamer.camera;
		CameraB.enabled = false;
		CurCamera.enabled = false;
		SmoothCamera smoothCameraComp = smoothCamer.GetComponent<SmoothCamera>();
		GameObject MainCamera = null;
		if (irItemRaceManager.Instance)
		{
			MainCamera = MainCameraArray[2];
		}
		else
		{
			// Returns to the rig recorded by the last switch. An out-of-range id falls back to rig
			// 0, and item-race mode uses rig 2.
			MainCamera = MainCameraArray[(PreCameraIndex >= MainCameraArray.Length) ? 0 : PreCameraIndex];
		}
		smoothCameraComp.SetSmoothCamera(smoothCameraTaget, MainCamera.transform.Find("Camera").camera, false, smoothTime, null, true);
	}

	public void SetMainCamCullingMask(string layerName, bool enable)
	{
		if (!bDestroyed)
		{
			// Does nothing once OnDestroy has set bDestroyed. Otherwise the layer's bit is added
			// to or removed from every rig camera's mask.
			int mask = 1 << LayerMask.NameToLayer(layerName);
			if (MainCameraArray != null)
			{
				foreach (var cameraObj in MainCameraArray)
				{
					if (cameraObj)
					{
						var camera = cameraObj.transform.Find("Camera").camera;
						if (enable)
						{
							camera.cullingMask = camera.cullingMask | mask;
						}
						else
						{
							camera.cullingMask = camera.cullingMask & (~mask);
						}
					}
				}
			}
		}
		
	}

	/// <summary>
	/// Sets the player vehicle.
	/// </summary>
	/// <param name="copyState">If set to <c>true</c> copy state.</param>
	public void SetPlayerVehicle(ssPlayerVehicle newVehicle, float speedFactor,bool copyState = true, bool bDestroyOldCar = false)
	{
		// The old vehicle is captured before PlayerVehicleInstance is replaced, so state can be
		// copied from it and it can be retired after.
		ssPlayerVehicle prevVehicle = PlayerVehicleInstance;
		// ss-3184 [3.5.4,新&旧交差版本][BUG]:速度跑道的车体载入不能与背景速度同步.
		newVehicle.selfTransform.parent = Compass;
		newVehicle.ResetActivity();
		
		// State is copied before the old vehicle is reset, so the new one inherits live values
		// scaled by speedFactor.
		if (copyState)
		{
			newVehicle.CopyStateFrom(prevVehicle,speedFactor);
		}
		
		prevVehicle.ResetDelegateTrackLeftAndRight(0);
		prevVehicle.Reset(null);
		prevVehicle.GiftGas = 0;
		// The old vehicle is deactivated and detached from Compass, so later compass moves leave
		// it behind. It is destroyed only when bDestroyOldCar is set.
		prevVehicle.gameObject.SetActiveRecursively(false);
		prevVehicle.selfTransform.parent = null;
		
		if (bDestroyOldCar)
		{
			NGUITools.Destroy(prevVehicle.gameObject);
		}
		
		PlayerVehicleInstance = newVehicle;
		// The buffer manager follows the new vehicle, and every rig is pointed at the new player
		// and its buffers.
		BufferMgrInstance = newVehicle.GetComponent<ssBufferMgr>();
		
		for (int i = 0; i < MainCameraArray.Length; i++)
		{
			ssMainCamera temp = MainCameraArray[i].GetComponent<ssMainCamera>();
			if (temp)
			{
				temp.player = newVehicle;
				temp.playerBuffer = BufferMgrInstance;
			}
		}
		
		// During a relay car change each rig gets the old vehicle's z velocity, read after its
		// reset above.
		if (RelayModeManager.IsChangeCar)
		{
			EnterChangingRelayCarState(prevVehicle.Velocity.z);
		}

		// The new vehicle gets 0.5 for the track-delegate reset where the old one got 0, then is
		// bound to the current racer and its energy bar position.
		newVehicle.ResetDelegateTrackLeftAndRight(0.5f);
		newVehicle.DrivenByRacer(ssPlayerInfo.CurRacerID);
		newVehicle.UpdateTCarEnergyBarPos();
	}
	
	private void EnterChangingRelayCarState(float VelocityZ)
	{
		for (int i = 0; i < MainCameraArray.Length; i++)
		{
			// Calls every rig without a null check, so each rig must have an ssMainCamera.
			MainCameraArray[i].GetComponent<ssMainCamera>().EnterChangingRelayCarState(VelocityZ);
		}
	}
	
	public delegate void UpdateCompassDelegate(Transform oldCompass, Transform newCompass);
	/// <summary>
	/// Subscribers get the old and the new compass transform before the old one is returned to the
	/// pool.
	/// </summary>
	public UpdateCompassDelegate EventUpdateCompass { get; set; }
	
	/// <summary>
	/// Updates the compass.
	/// </summary>
	/// <param name="NewTM">New T.</param>
	public void UpdateCompass(Transform NewTM, bool bForCorner = true)
	{
		// Uses the transform's world position and euler angles.
		UpdateCompass(NewTM.position, NewTM.eulerAngles, bForCorner);
	}
	
	public void UpdateCompass(Vector3 pos, Vector3 euler, bool bForCorner = true)
	{
		GameObject oldCompassCopy = CompassObject;
		// A fresh pooled compass is allocated at the new pose. Rigs, player and helper nodes are
		// moved onto it, and the old compass is released afterwards.
		CompassObject = GameObjectPool.Instance.Allocate("Compass");
		
		CompassObject.transform.position = pos;	// Root.transform.position;
		CompassObject.transform.eulerAngles = euler;// Root.transform.eulerAngles;
		
		// 修改angle
		if (EventUpdateCompass != null)
		{
			// Runs before any reparenting, so subscribers see both compasses with their children
			// still on the old one.
			EventUpdateCompass(oldCompassCopy.transform, CompassObject.transform);
		}
		
		// Setting parent keeps world positions, so the rigs and the player do not move on screen
		// when they change compass.
		foreach (GameObject camera in MainCameraArray)
		{
			camera.transform.parent = Compass;
		}
		PlayerVehicle.transform.parent = Compass;
		
		if (CompassBossMode != null)
		{
			CompassBossMode.parent = Compass;
			foreach (Transform child in CompassBossMode)
			{
				// Folds the node's local offset into its children, so the node can sit at the new
				// compass origin without moving them. For example, node z 30 with a child at 5
				// gives a child at 35 and a node at 0.
				child.localPosition += CompassBossMode.localPosition;
			}
			CompassBossMode.localPosition = new Vector3(0, 0, 0);
		}
		
		if (PlayerFollowNode)
		{
			FollowPlayerNode.parent = Compass;
			foreach (Transform child in FollowPlayerNode)
			{
				child.localPosition += FollowPlayerNode.localPosition;
			}
			FollowPlayerNode.localPosition = new Vector3(0, 0, 0);
		}
		
		// GameObjectPool这种东西更本没办法保证Compass的坐标经过Reset之后等于(0,0,0)， 
		// 但是GameObjectPool在机制上是能在任意坐标下自己复原的
		TrackMgr.OnUpdateCompass(bForCorner);
		GameObjectPool.Instance.Del(ref oldCompassCopy);
		
		// Moving the compass to the origin carries everything under it, so the play area is
		// re-centred there. SyncAllColliders then runs on every registered CollisionBehaviour.
		Compass.position = Vector3.zero;
		foreach (var col in CollisionBehaviour.CollisionBehaviourList)
		{ col.SyncAllColliders(); }
	}
	
	public GameObject Duplicate(GameObject Template, Transform Parent = null)
	{
		// Instantiate keeps the template's stored pose in world space. That pose is then reapplied
		// as a local pose under Parent, by default Compass, so prefabs are authored relative to
		// the compass.
		GameObject Clone = Instantiate(Template) as GameObject;
		Vector3 position = Clone.transform.position;
		Vector3 rotation = Clone.transform.eulerAngles;
		
		if (!Parent)
		{
			// 没有指定父节点时即插到Compass节点下
			Parent = Compass;
		}
		
		Clone.transform.parent = Parent;
		// Reapplying position and rotation after reparenting is what turns the template's pose
		// into an offset from Parent.
		Clone.transform.localPosition = position;
		Clone.transform.localEulerAngles = rotation;
		return Clone;
	}
	
	public GameObject Duplicate(ssObjectPool Pool, Transform Parent = null)
	{
		if (null == Pool)
		{
			// Returns null for a missing pool or a failed allocation. The overloads below pass
			// that null through.
			return null;
		}
		GameObject Clone = Pool.Alloc();
		if (!Clone)
		{
			return null;
		}
		
		Vector3 position = Clone.transform.position;
		Vector3 rotation = Clone.transform.eulerAngles;
		
		if (!Parent)
		{
			// 没有指定父节点时即插到Compass节点下
			Parent = Compass;
		}
		
		Clone.transform.parent = Parent;
		Clone.transform.localPosition = position;
		Clone.transform.localEulerAngles = rotation;
		return Clone;
	}
	
	public GameObject Duplicate(ssObjectPool Pool, Vector3 position, Quaternion rotation)
	{
		GameObject pGameObject = Duplicate(Pool, null);
		if (pGameObject)
		{
			// The given pose is applied locally under Compass, replacing the pool object's own
			// pose.
			pGameObject.transform.localPosition = position;
			pGameObject.transform.localRotation = rotation;
		}
		return pGameObject;
	}

	public GameObject Duplicate(GameObject Template, Vector3 position, Quaternion rotation)
	{
		GameObject pGameObject = Duplicate(Template, null);
		if (pGameObject)
		{
			pGameObject.transform.localPosition = position;
			pGameObject.transform.localRotation = rotation;
		}
		return pGameObject;
	}
	
	/// <summary>
	/// Clone the specified Pool and Parent.
	/// </summary>
	/// <param name="Pool">Pool.</param>
	/// <param name="Parent">Parent.</param>
	public static GameObject Clone(ssObjectPool Pool, Transform Parent = null)
	{
		// These static helpers go through Instance, so they need a live ssGame and world.
		return Instance.Duplicate(Pool, Parent);
	}

	public static GameObject Clone(GameObject Template, Transform Parent = null)
	{
		return Instance.Duplicate(Template, Parent);
	}

	public static GameObject Clone(ssObjectPool Pool, Vector3 worldPos, Quaternion worldRot)
	{
		// Unlike Duplicate, the world-pose overloads do not reparent under Compass.
		GameObject Clone = Pool.Alloc();
		if (Clone != null)
		{
			Clone.transform.position = worldPos;
			Clone.transform.rotation = worldRot;
		}
		return Clone;
	}

	public static GameObject Clone(GameObject Template, Vector3 worldPos, Quaternion worldRot)
	{
		// Instantiates straight at the given world pose with no parent.
		return Instantiate(Template, worldPos, worldRot) as GameObject;
	}
	
	/// <summary>
	/// Worlds to compass pos.
	/// </summary>
	/// <returns>The to compass pos.</returns>
	/// <param name="worldPosition">World position.</param>
	public static Vector3 World2Compass(Vector3 worldPosition)
	{
		// These conversions use the current CompassObject. Values computed before an UpdateCompass
		// call refer to the old compass.
		return Instance.CompassObject.transform.InverseTransformPoint(worldPosition);
	}
	
	/// <summary>
	/// Compasses to world pos.
	/// </summary>
	/// <returns>The to world pos.</returns>
	/// <param name="compassPosition">Compass position.</param>
	public static Vector3 Compass2World(Vector3 compassPosition)
	{
		return Instance.CompassObject.transform.TransformPoint(compassPosition);
	}
	public static Vector3 WorldDir2Compass(Vector3 worldDir)
	{
		return Instance.CompassObject.transform.InverseTransformDirection(worldDir);
	}
	public static Vector3 CompassDir2World(Vector3 compassDir)
	{
		return Instance.CompassObject.transform.TransformDirection(compassDir);
	}
	
	/// <summary>
	/// Worlds to node.
	/// </summary>
	/// <param name="worldPos">World position.</param>
	/// <param name="Node">Node.</param>
	public static Vector3 World2Node(Vector3 worldPos, Transform Node)
	{
		return Node.InverseTransformPoint(worldPos);
	}
	
	public static Vector3 Node2World(Vector3 nodePos, Transform Node)
	{
		return Node.TransformPoint(nodePos);
	}
	
	/// <summary>
	/// Enables or disables the renderers of the object and all its children.
	/// </summary>
	/// <param name="obj">Obj.</param>
	/// <param name="bEnable">If set to <c>true</c> b enable.</param>
	public static void RecursiveEnableRenderer(GameObject obj, bool bEnable)
	{
		// Only the Renderer on each object itself is toggled. Recursion visits every descendant,
		// one level of depth at a time.
		Renderer renderer = obj.renderer;
		if (renderer)
		{
			renderer.enabled = bEnable;
		}
		
		Transform childTrans = null;
		Transform tm = obj.transform;
		
		// The child count is read once before the loop, so children added during the loop are not
		// visited.
		int ChildCount = tm.GetChildCount();
		for (int i = 0; i < ChildCount; ++i)
		{
			childTrans = tm.GetChild(i);
			RecursiveEnableRenderer(childTrans.gameObject, bEnable);
		}
	}
	/// <summary>
	/// Activates or deactivates the children.
	/// </summary>
	/// <param name="trans">Trans.</param>
	/// <param name="bActive">If set to <c>true</c> b active.</param>
	public static void ActiveChildren(Transform trans, bool bActive)
	{
		// Toggles direct children recursively and leaves trans itself as it is.
		int ChildCount = trans.GetChildCount();
		for (int i = 0; i < ChildCount; ++i)
		{
			Transform childTrans = trans.GetChild(i);
			childTrans.gameObject.SetActiveRecursively(bActive);
		}
	}
	
	/// <summary>
	/// Plaies the cam shake.
	/// </summary>
	/// <param name="playShake">If set to <c>true</c> play shake.</param>
	/// <param name="animName">Name of the anim.</param>
	public void PlayCamShake(bool playShake, string animName = "Boost_Shake", float shakeValue = 0.4f)
	{
		// Rigs without a "Camera" child, an Animation, or the named clip are skipped when playing.
		if (playShake)
		{
			foreach (GameObject lookCamObj in MainCameraArray)
			{
				if (lookCamObj)
				{
					Transform camTrans = lookCamObj.transform.Find("Camera");
					if (camTrans)
					{
						Animation anim = camTrans.animation;
						if (anim && anim.GetClip(animName))
						{
							// The clip and "None" blend to weights that sum to 1. For example,
							// shakeValue 0.4 leaves 0.6 on "None".
							anim.Blend(animName, shakeValue);
							anim.Blend("None", 1 - shakeValue);
						}
					}
				}
			}
		}
		else
		{
			foreach (GameObject lookCamObj in MainCameraArray)
			{
				Transform camTrans = lookCamObj.transform.Find("Camera");
				if (camTrans)
				{
					Animation anim = camTrans.animation;
					if (anim && anim.GetClip(animName))
					{
						anim.Stop(animName);
						anim.Stop("None");
					}
				}
			}
		}
	}
	
	public float PlayCameraAnim(string animname, float blendWeight)
	{
		// Enables the clip and sets its weight without calling Play. Returns the length from the
		// last rig that has the clip, or 0 if none has it.
		float animLength = 0.0f;
		foreach (GameObject cam in MainCameraArray)
		{
			// if same animation,but diff camera has diff duration self,i need count every length
			Animation anim = cam.transform.Find("Camera").animation;
			if (anim[animname] != null)
			{
				anim[animname].enabled = true;
				// set weight for animation
				anim[animname].weight = blendWeight;
				// Rigs can hold clips of different lengths, and only the last matching rig's
				// length is kept.
				animLength = anim[animname].length;
			}
		}
		return animLength;
	}
	
	public float PlayCamExplosionShakeOnce()
	{
		// Every rig must have a "Camera" child with an Animation holding the clip. The returned
		// length comes from the last rig.
		float animLength = 0.0f;
		foreach (GameObject cam in MainCameraArray)
		{
			Animation anim = cam.transform.Find("Camera").animation;
			anim.Play("Explosion_Shake");
			animLength = anim["Explosion_Shake"].length;
		}
		return animLength;
	}
	
	public float PlayHelicopterCrashShakeOnce()
	{
		float animLength = 0.0f;
		foreach (GameObject cam in MainCameraArray)
		{
			Animation anim = cam.transform.Find("Camera").animation;
			anim.Play("HeliCrash_Shake");
			animLength = anim["HeliCrash_Shake"].length;
		}
		return animLength;
	}
	
	bool bDestroyed = false;

	void OnDestroy()
	{
		// Teardown runs in three fixed phases. Logic and statics are cleared first, then audio is
		// stopped and unloaded, then the remaining managers and configs are released.
		ClearLogicBeforClearAudio();
		ClearAudio();
		ClearLogicAfterClearAudio();
	}

	void ClearLogicBeforClearAudio()
	{
		NPCPossess.Reset();
		// bDestroyed stops SetMainCamCullingMask from touching cameras. Cancelling invokes and
		// coroutines drops any timeline timers still pending.
		bDestroyed = true;
		CancelInvoke();
		StopAllCoroutines();
		NotifyStartConsumeGas = null;
		NotifyStopConsumeGas = null;
		NotifyStartFillOilBar = null;
		
		// Saves PlayerPrefs, including keys such as the GasRemind entry written by RemindStatus.
		PlayerPrefs.Save();
		ssNPCVehicle.DestroyStaticElement();
		GameDataStaticMgr.Clear();
	}

	void ClearAudio()
	{
		// Audio stops before UnLoadVoicesAndEffects releases the clips.
		ssAudioManager.StopBGM();
		ssAudioManager.StopAllSoundSfx();
		ssAudioManager.Instance.UnLoadVoicesAndEffects();
	}

	void ClearLogicAfterClearAudio()
	{
		// Racer and buffer lifetimes end here, after audio. Player profile in-game config is
		// released only if the profile exists.
		ssRockFallMode.Destroy();
		CoroutineManager.Clear();
		if (ssPlayerInfo.Instance != null)
		{
			ssPlayerInfo.Instance.FriendRelayDFModePara = null;
		}
		ssBufferMgr.ClearBufferLife();
		ssRacer.DestroyRacer();
		if (ssPlayerProfile.Instance != null)
		{
		    ssPlayerProfile.Instance.ReleaseInGameConfig();
		}
	}

	public static GameObject CreateCompass(int instanceID, GameObject Root, GameObject Tile)
	{
		// With a root, a pooled "Compass" + instanceID node is placed at the root's pose. Without
		// one, the tile itself is returned to act as the compass.
		if (Root)
		{
			GameObject Result = GameObjectPool.Instance.Allocate("Compass" + instanceID);
			Result.transform.position = Root.transform.position;
			Result.transform.rotation = Root.transform.rotation;
			return Result;
		}
		else
		{
			return Tile;
		}
	}
	
	/// <summary>
	/// Determines whether this instance is in track index.
	/// </summary>
	/// <returns>-1 左出界， 1 右出界， 0 没出界</returns>
	public static int IsInSideTrack(float localX)
	{
		// Lanes are 5 units wide and only an exact edge index counts as out of bounds. For
		// example, if TrackWidth were 2, localX -10 gives index -2 and returns -1, while -7 rounds
		// to -1 and returns 0.
		int idx = Mathf.RoundToInt((localX) / 5f);
		if (idx == -ssTrackManager.TrackWidth)
		{
			return -1;
		}
		else if (idx == ssTrackManager.TrackWidth)
		{
			return 1;
		}
		return 0;
	}
	#region ChangeView
	/// <summary>
	/// 控制导引适配功能的显隐
	/// 配合AdaptiveUI
	/// 
	/// </summary>
	/// <param name="isActive"></param>
	public void SetActiveCView(bool isActive)
	{
		//队列上下左右指引
		Transform rootTrans = ssHelpManager.Instance.rootTrans();
		// Only direct children of the help root named "ChangeView" are toggled. Nothing happens if
		// the root is missing.
		if (rootTrans)
		{
			foreach (Transform trans in rootTrans)
			{
				if (trans.name == "ChangeView")
				{
					trans.gameObject.SetActiveRecursively(isActive);
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// 判断是否登录，提示玩家
	/// </summary>
	public void RemindStatus()
	{
		// The key is per player id. The id 0 key "GasRemind0" is skipped.
		string key = "GasRemind" + ssPlayerInfo.ID;
		
		// Writes 0 only when the key is absent, so an existing stored value is preserved.
		if (key != "GasRemind0" && !PlayerPrefs.HasKey(key))
		{
			PlayerPrefs.SetInt(key, 0);
		}
	}
	
	/// <summary>
	/// followPlayerTrans caches the transform of PlayerFollowNode. Update moves it along z in boss
	/// mode, and UpdateCompass reparents it.
	/// </summary>
	Transform followPlayerTrans;
	GameObject PlayerFollowNode;
	public Transform FollowPlayerNode
	{
		get
		{
			return PlayerFollowNode.transform;
		}
	}

	/// <summary>
	/// Extra prefabs to warm up. Null entries are skipped in GetWarmupGameObjects.
	/// </summary>
	public GameObject[] preLoadList;

	/// <summary>
	/// 挖掘需要提前预加载的ingame的内容
	/// </summary>
	/// <returns></returns>
	public void GetWarmupGameObjects(ref List<GameObject> _result)
	{
		// Appends without clearing. Desert boss mode adds all boss resources, while station boss
		// mode adds only the current station's boss, and only when its config exists.
		if (EnemyMechaBossRes != null)
		{
			if (IsInDFBossMode)
			{
				EnemyMechaBossRes.GetWarmupGameObjects(ref _result);
			}
			else if (IsInStationBossMode)
			{
				// 只把当前的Boss放进去
				uint dwBossID = StationModeMgr.CurStationBossId;
				// The config lookup only gates whether the boss is added. Its contents are not
				// used here.
				SSRes.FlightModeBoss bcfg = ssPlayerProfile.Instance.GetBossConfig(dwBossID);
				if (bcfg != null)
				{
					EnemyMechaBossRes.GetWarmupGameObject(ref _result, (int)dwBossID);
				}
			}	
		}		
		// 预加载一些ingame需要的东西
        if (preLoadList != null)
        {
			// Non-null preLoadList entries are appended in array order.
			for (int i = 0; i < preLoadList.Length; ++i)
			{
				GameObject pre = preLoadList[i];
				if (pre)
				{
					_result.Add(preLoadList[i]);
				}
			}
        }
		
	}
	
	private void WarmupInGameGameObjects()
	{
		// Warmup runs in two passes: this world's own objects first, then objects gathered from
		// prefabs listed in the preload file.
		List<GameObject> warmupGameObjList = new List<GameObject>();
		warmupGameObjList.Clear();
		GetWarmupGameObjects(ref warmupGameObjList);
		ssUtil.WarmupGameObjectList(warmupGameObjList, true);
		
		warmupGameObjList.Clear();
		// The preload file lists one resource path per line. It is unloaded right after splitting,
		// since only the strings are needed.
		TextAsset preloadAsset = Resources.Load("LocalConfig/Preload") as TextAsset;
		if (preloadAsset)
		{
			// Empty lines are skipped below.
			string[] preloadFiles = preloadAsset.text.Split('\n');
			Resources.UnloadAsset(preloadAsset);
			if (preloadFiles != null)
			{
				for (int i = 0, count = preloadFiles.Length; i < count; ++i)
				{
					string fileName = preloadFiles[i];
					if (fileName != null && fileName != string.Empty)
					{
						GameObject loadObj = Resources.Load(fileName) as GameObject;
						if(loadObj)
						{
							// The true argument includes inactive children, so collectors on
							// disabled objects also contribute.
							var collectors = loadObj.GetComponentsInChildren(typeof(ssIWarmupIngameGoCollector), true);
							if(collectors != null)
							{
								for(int ci = 0, cl = collectors.Length; ci < cl; ci++)
								{
									var collector = collectors[ci] as ssIWarmupIngameGoCollector;
									if(collector != null)
									{
										collector.GetWarmupGameObjects(ref warmupGameObjList);
									}
								}
							}
						}
					}
				}
			}
		}
		// The list was cleared after the first pass, so only the preload-file objects are warmed
		// up here.
		ssUtil.WarmupGameObjectList(warmupGameObjList, true);
	}
	
	public bool isInSpecialCameraA;
	/// <summary>
	/// Cleared while the player is forced back into car form on a theme track, and set again when
	/// the track returns to normal.
	/// </summary>
	BoolCrypto themeTrackCanTransform = new BoolCrypto(true);

	public static bool ThemeTrackCanTransform
	{
		// False when no world exists. Outside theme track it is always true, and inside it follows
		// themeTrackCanTransform.
		get
		{
			//主题赛跑道不能变身
			return (ssGameWorld.Instance != null && (!ssGameWorld.Instance.IsInThemeTrackMode || ssGameWorld.Instance.themeTrackCanTransform.Value));
		}
	}
	
	// 变身时玩家变身，控制相机回车视角
	private void ThemeTrackChangeToSpecialCameraA()
	{
		// Blocks transforming, turns a robot back into a car, and moves from CameraA to CameraC
		// once. isInSpecialCameraA makes the move happen only once.
		if(IsInThemeTrackMode)
		{
			themeTrackCanTransform.Value = false;
			if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.TransformInstance != null)
			{
				ssPlayerVehicle.Instance.TransformInstance.TransformRobotToCar(true);
			}
			
			//相机判断
			if (!isInSpecialCameraA && IsUsingCameraA)
			{
				// This smooth switch raises the reference count that ThemeTrackBackToCameraA later
				// lowers with SmoothBackToPreviouCamera.
				SmoothToCameraC();
				isInSpecialCameraA = true;
			}
		}
	}
	
	/// <summary>
	/// 跑道复原，相机回到正常视角
	/// </summary>
	private void ThemeTrackBackToCameraA()
	{
		// Allows transforming again. The camera is returned only if the paired switch to CameraC
		// actually happened.
		if(IsInThemeTrackMode)
		{
			themeTrackCanTransform.Value = true;
			// The flag keeps a back call unmatched by a switch from lowering
			// smoothCameraReference.
			if (isInSpecialCameraA)
			{
				SmoothBackToPreviouCamera();
				isInSpecialCameraA = false;
			}
		}
	}
}
