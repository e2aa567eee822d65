using System.Collections.Generic;
using Protocol;
using SSRes;
using UnityEngine;
using System.Collections;
using System;


/// <summary>
/// All vehicle state lives in this one component, and most of it is held in FloatCrypto, IntCrypto
/// and BoolCrypto fields that are only read and written through their Value. The virtual methods
/// with empty or trivial bodies here, such as ProcessControlImpl, HorizontalMove, OnMove,
/// CollidedBy and the Create effect methods, are where overriding classes add behaviour.
/// </summary>
public class ssVehicle : PhysicalObject, IMotionable
{
    #region Enum
	/// <summary>
	/// Selects the movement branch in CalcMoveDelta. Normal moves by Velocity with lane snapping
	/// and land checks, Drift follows the corner root motion, and FLY and ConcentrateFire keep x
	/// within plus or minus 10. CircleCorner and NoMove fall to the default case, which reports no
	/// move for the frame.
	/// </summary>
	public enum EPlayerVehicleControlMode
	{
		PVCM_Normal, 
		PVCM_Drift, 
		PVCM_FLY, 
		PVCM_ConcentrateFire, 
		PVCM_CircleCorner, 
		PVCM_NoMove, 
	}

    public enum ColliderType
    {
        ECT_VehicleBody = 0,
        ECT_CutTester = 1,
        ECT_PickupTester = 2,
    }

    /// <summary>
    /// Result of GetCollisionDir, named for where the obstacle lies relative to the vehicle. Back
    /// is also the fallback for any normal that is not within about eight degrees of one of the
    /// four main axes, so diagonal hits count as Back.
    /// </summary>
    public enum Direction
    {
        Front,
        Back,
        Left,
        Right,
        Bottom,
    }

    /// <summary>
    /// Each value up to stopSound indexes both CarAudioEffects and mVehicleSounds, and count sets
    /// the size of mVehicleSounds. none is not a valid index, so RealApplyDamageImpl only plays
    /// values strictly between none and count.
    /// </summary>
    public enum VehicleSoundType
    {
        none = -1,
        frontCollision = 0,
        sidecollision = 1,
        landingSound = 2,
        explosion = 3,
        noOilWarning = 4,
        engineSound1 = 5,
        engineSound2 = 6,
        engineSound3 = 7,
        passingSound = 8,
        jumpSound = 9,
        skidSound = 10,
        driftSound = 11,
        stopSound = 12,
        count = 13,
        VST_END = count,
    }

    /// <summary>
    /// Geometry of a circular corner used in CircleCorner mode; each length is a radius measured
    /// from CornerCenter. CalcCurPosSubTrack and GetMidRoadPos use MiddleTrackLength.
    /// irClampInTrack keeps the radius between LeftTrackLength and RightTrackLength, with the right
    /// one as the lower bound for a right corner and the left one as the lower bound for a left
    /// corner. CornerCenter must be set before entering that mode, since these methods dereference
    /// it.
    /// </summary>
    public struct CircleCornerInfo
    {
        public Transform CornerCenter;
        public bool bRightCorner;
        public float MiddleTrackLength;
        public float LeftTrackLength;
        public float RightTrackLength;
    }
    #endregion

    /// <summary>
    /// Whitelist of animation names for one timeline state, kept in gameStateAnimation.
    /// PlayAnimation plays a name only if the current state has no limiter or the limiter contains
    /// that exact name.
    /// </summary>
    protected class AnimationLimiter
    {
        HashSet<string> enableAnimArray = null;

        public AnimationLimiter()
        {
            enableAnimArray = new HashSet<string>();
        }

        /// <summary>
        /// animationName 是否可播放
        /// </summary>
        public bool IsAnimEnable(string _animName)
        {
            return enableAnimArray.Contains(_animName);
        }
        
        /// <summary>
        /// Null names are ignored, and adding a name twice has no effect because the backing set
        /// keeps one copy.
        /// </summary>
        public void AddAnim(string _animName)
        {
            if (_animName != null)
                enableAnimArray.Add(_animName);
        }
    }

    #region constant member and static data

	protected const string VehicleSoundPath = "Sounds/Vehicle/default/";

	/// <summary>
	/// Divisor for updateSeq in Awake, which spreads vehicles over the values 0, 1 and 2 by
	/// instance ID.
	/// </summary>
	public const int MaxUpdateDivide = 3;

	protected const string AwardTrigger = "AwardTrigger";

    /// <summary>
    /// Rotator yaw speeds chosen per surface. SetHorizontalMoveType sets the base one,
    /// PostMoveNormal reapplies the normal one every frame, PostMoveIce starts from the ice one,
    /// and PostMoveSea picks the sea or sea-jump one by whether the vehicle is airborne.
    /// </summary>
    protected const float cYawSpeedNormal = 20f;
    protected const float cYawSpeedIce = 2f;
    protected const float cYawSpeedSea = 2.5f;
    protected const float cYawSpeedSeaJump = 1f;
    /// <summary>
    /// Wall-knock tuning for StartKnockWall. The straightening yaw speed is the max value scaled by
    /// the lateral speed ratio, but never below the min value. The drift callback fires only when
    /// that ratio exceeds the drift threshold, and the rebound reverses lateral speed at 0.2 of its
    /// size.
    /// </summary>
    protected const float knockWallTurnSpeedMax = 30f;
    protected const float knockWallTurnSpeedMin = 10f;
    protected const float knockWallDriftMinSpeedRadio = 0.6f;
    protected const float knockWallReboundSpeedRadio = 0.2f;
    /// <summary>
    /// Short protection window started when an item-race shield absorbs a hit; later hits inside it
    /// are reported as protected instead of applied.
    /// </summary>
    private const float defaultDamageCd = 0.5f;
    /// <summary>
    /// Time a missile lock is held after its target drops out of the lock cone, counted down in
    /// irUpdateMissleLocking.
    /// </summary>
    private const float MISSILE_DELAY_TIME = 0.5f;

    /// <summary>
    /// Slot count for shootState and the loop bound of every weapon update; AddWeapon ignores slots
    /// outside 0 to 9.
    /// </summary>
    private static int MAX_WEAPON_NUM_PER_VEHICLE = 10;
    #endregion

    #region public member variables
	public PlayJoltAnimation playJoltAnimation;
    private BufferAdded uibufferAdded;
    /// <summary>
    /// Fetched from the game world on first use and reused after that. While the world has none, it
    /// stays null and is fetched again on each access.
    /// </summary>
    protected BufferAdded UIBufferAdded
    {
        get
        {
            if(uibufferAdded ==null)
            {
                uibufferAdded = ssGameWorld.Instance.uiBufferAdded;
            }
            return uibufferAdded;
        }
    }



    public static int Layer;
    #endregion

    #region protected member variable
    /// <summary>
    /// One AudioSource per VehicleSoundType, allocated with count entries on the first successful
    /// PlayVehicleSound. A null slot means the next play for that type creates a fresh source.
    /// </summary>
    protected AudioSource[] mVehicleSounds;
    /// <summary>
    /// Candidate clips per sound type, indexed by VehicleSoundType. PlayVehicleSound picks one at
    /// random each time and plays nothing while this array, the entry or the list is null or empty.
    /// </summary>
    protected List<AudioClip>[] CarAudioEffects;
	
	protected static List<AudioClip> ExplosingSounds;
	protected static List<AudioClip> PassingSounds;
	
	public bool ReadDataFromCfg;
	protected sbyte Rate;
	protected string Name;
	/// <summary>
	/// Set once in Awake to a value from 0 to 2 derived from the instance ID.
	/// </summary>
	protected int updateSeq;

    /// <summary>
    /// Gap kept between the vehicle and an obstacle; a blocked Move first advances to the hit
    /// distance minus this value.
    /// </summary>
    public float SkinWidth;
    /// <summary>
    /// Forward speed given in Start. Outside item race it is also the lowest forward speed
    /// SetVelocity lets an NPC vehicle have.
    /// </summary>
    public float InitialSpeed;
    /// <summary>
    /// Speed loss per second. On the ground it is multiplied by the over-speed ratio z / MaxSpeed
    /// (at least 1); in the air it is multiplied by that ratio squared. UpdateVelocity adds Damping
    /// into Acceleration, so on the ground below MaxSpeed the two cancel and the net gain is the
    /// curve value alone.
    /// </summary>
    public float Damping;
	public float Bounciness;
    public float Mass;
	/// <summary>
	/// JumpSpeed is the upward speed a jump adds, JumpCD the cooldown in seconds before the next
	/// jump, and JumpPitch the largest pitch shown while airborne, reached when vertical speed
	/// equals JumpSpeed.
	/// </summary>
	public float JumpSpeed;
	public float JumpCD;
	public float JumpPitch;
    /// <summary>
    /// Prefabs for the landing effect. Start instantiates each once under the animated mesh and
    /// hides it. OnLanded shows the high one after a long jump or the normal one otherwise, and
    /// StopJumpEffect hides them one second later.
    /// </summary>
    public GameObject JumpHigh;
    protected GameObject jumpHighInst;
    public GameObject JumpNormal;
    protected GameObject jumpNormalInst;
    /// <summary>
    /// When set, CalcVelocity zeroes forward speed every frame but still moves the vehicle across
    /// toward its target lane.
    /// </summary>
    [HideInInspector]
    public bool mPauseVehicle;
	/// <summary>
	/// In the item-race tutorial this stops Update before any movement or velocity work runs.
	/// </summary>
	[HideInInspector]
	public bool IrTutorialStopVehicle;
    GameObject _cachedGO;
    ssGameWorld _gameWorld;
    private IntCrypto m_HP = new IntCrypto(100);
    public int HP { get { return m_HP.Value; } set { m_HP.Value = value; } }
    /// <summary>
    /// Base top speed. MaxSpeed adds AdditionMaxSpeed on read, but its setter writes only the base,
    /// so after MaxSpeed = 40 with AdditionMaxSpeed 5, MaxSpeed reads 45.
    /// </summary>
    private FloatCrypto _maxSpeed = new FloatCrypto(20f);
    public float MaxSpeed { get { return _maxSpeed.Value + AdditionMaxSpeed; } set { _maxSpeed.Value = value; } }
    private FloatCrypto _AdditionMaxSpeed = new FloatCrypto(0f);
    public float AdditionMaxSpeed { get { return _AdditionMaxSpeed.Value; } set { _AdditionMaxSpeed.Value = value; } }
    [SerializeField]
    private float editorMaxSpeed = 10F;
    public float EditorMaxSpeed { get { return editorMaxSpeed; } set { editorMaxSpeed = value; } }
    private FloatCrypto _acceleration = new FloatCrypto();
    public float Acceleration { get { return _acceleration.Value; } set { _acceleration.Value = value; } }
    [SerializeField]
    private float editorAcceleration = 2F;
    public float EditorAcceleration { get { return editorAcceleration; } set { editorAcceleration = value; } }

    public float DriftVelocityPitchCoef = 0.005f;
    public float EngineVelocityPichCoef1 = 0.005f;
    public float EngineVelocityPichCoef2 = 0.003f;
    public float EngineSoundSwitchCoef = 1.2f;
    public float EngineSound3SwitchSpeed = 160f;
    public float EngineSoundVolume = 1f;

    /// <summary>
    /// Landing threshold below track height. When the default land check finds the next position
    /// more than 2 units under the track, it calls Reset before snapping the vehicle to the track.
    /// </summary>
    public float DeadPlane = -2;

    public virtual bool bPlayerVehicle { get { return false; } }

    public virtual bool bTransformCar { get { return false; } }

    /// <summary>
    /// The setter here discards the value, and the getter always reports false.
    /// </summary>
    public virtual bool bRobotForm { get { return false; } set { } }

    public float InclineVehiclePitch { get; set; }

    public virtual bool SkipTargetInclinePlane { get { return false; } }
    public GameObject CachedGameObject
    {
        get
        {
            if (_cachedGO == null)
            {
                _cachedGO = this.gameObject;
            }
            return _cachedGO;
        }
    }
    protected ssGameWorld gameWorld
    {
        get
        {
            if (_gameWorld == null)
            {
                _gameWorld = ssGameWorld.Instance;
            }
            return _gameWorld;
        }
    }
	
	
	/// <summary>
	/// While true, CalcMoveDelta does not lift a grounded vehicle back up to Ground, and a front
	/// collision does not add vertical bounce.
	/// </summary>
	protected bool _InInclineState = false;
	public bool InInclineState
	{
		set
		{
			_InInclineState = value;
		}
	}
	
	/// <summary>
	/// When true, Update fires or ceases weapons every frame according to shootState. irInit turns
	/// it off for item race, where items launch weapons directly.
	/// </summary>
	public bool TryLaunchWeaponEveryFrame = true;
	private LongCrypto _UID = new LongCrypto(0);
	/// <summary>
	/// Stored as a long and exposed as uint; the getter casts, so only the low 32 bits come back.
	/// </summary>
	public uint UID { get{ return (uint)_UID.Value; } set { _UID.Value = value; } }
	
	[HideInInspector]
	public string VehicleName = string.Empty;
	protected PlayerNPCLabel NameLabel = null;
	protected PlayerNPCLabelIR NameLabelIR = null;
	/// <summary>
	/// Builds an overhead name tag for this vehicle under whichever in-game menu exists, preferring
	/// MenuInGame. It does nothing while the world skips the gas station animation or when neither
	/// menu is present. The clone is first placed at a y of 10000, and then SetTarget hands it the
	/// uid, the name and this transform.
	/// </summary>
	public void SetNameLabel(uint uid, string name)
	{
        if (ssGameWorld.Instance && ssGameWorld.Instance.bIsInSkipGasStationAnim)
            return;

        Transform parentNode = null;
        if (MenuComponent<MenuInGame>.HasInstance) {
            parentNode = MenuComponent<MenuInGame>.Instance.NPCPlayerNameTrans;
        } else if (MenuComponent<MenuInGameIR>.HasInstance) {
            parentNode = MenuComponent<MenuInGameIR>.Instance.NPCPlayerNameTrans;
        }

        if (parentNode != null) {
            GameObject tagClone = ssGameWorld.Clone(Resources.Load("UI/Normal/NameAnchor") as GameObject, parentNode);
            tagClone.transform.position = new Vector3(0, 10000, 0);
            NameLabel = tagClone.GetComponent<PlayerNPCLabel>();
            NameLabel.SetTarget(uid, name, selfTransform);
        }
	}
    /// <summary>
    /// Item-race name tag for vehicles other than the player, showing VehicleName. irInit calls it
    /// by name through Invoke half a second after setup, so renaming it breaks that call without a
    /// compile error.
    /// </summary>
    public void InitPVPNPCNameLabel()
    {
        if (MenuComponent<MenuInGameIR>.HasInstance && !bPlayerVehicle)
        {
            GameObject rankWidget = Resources.Load("UI/ItemRace/NameAnchorIR") as GameObject;
            GameObject tagClone = ssGameWorld.Clone(rankWidget, MenuComponent<MenuInGameIR>.Instance.NPCPlayerNameTrans);
            tagClone.transform.position = new Vector3(0, 10000, 0);
            NameLabelIR = tagClone.GetComponent<PlayerNPCLabelIR>();
            NameLabelIR.SetTarget(VehicleName, selfTransform);
        }
    }

	private FloatCrypto _Gravity = new FloatCrypto(17);
	/// <summary>
	/// A positive delegateGravity overrides the base value, so 30 there gives 30 here. OnLanded
	/// sets the override to -1, which returns Gravity to the base value: 17 unless Init changed it.
	/// </summary>
	public float Gravity
	{
		get
		{
			if(_delegateGravity.Value > 0f)
			{
				return _delegateGravity.Value ;
			}
			else
			{ 
				return _Gravity.Value;
			}
		}
		
		set
		{
			_Gravity.Value = value;	
		}
		
	}
	private FloatCrypto _delegateGravity = new FloatCrypto(0f);
	public float delegateGravity
	{
		get
		{
			return _delegateGravity.Value;
		}
		
		set
		{
			_delegateGravity.Value = value;
		}
		
	}
	
	/// <summary>
	/// Height of the surface the current track bounds belong to, starting at 0.08.
	/// DelegateTrackLeft and DelegateTrackRight compare against it and overwrite it when they
	/// accept a new bound.
	/// </summary>
	private FloatCrypto groundHeight = new FloatCrypto(0.08f);
	public float GroundHeight
	{
		get
		{
			return _GroundHeight;
		}
	}

    /// <summary>
    /// A delay of zero or less resets at once. Otherwise the reset is scheduled with Invoke by
    /// method name, and a later call does not cancel a reset that is already scheduled.
    /// </summary>
    public void ResetDelegateTrackLeftAndRight(float DelayTime = 0)
    {

        if (DelayTime <= 0)
        {
            _ResetDelegateTrackLeftAndRight();
        }
        else
        {
            this.Invoke("_ResetDelegateTrackLeftAndRight", DelayTime);
        }
    }
	/// <summary>
	/// Passing -100 always clears both overrides: the value is outside the accepted -10 to 10
	/// range, and every branch of DelegateTrackLeft and DelegateTrackRight then sets the use flag
	/// to false. The stored bounds, the ground height and the exit callback are left as they were.
	/// </summary>
	private void _ResetDelegateTrackLeftAndRight()
	{
		this.DelegateTrackLeft(-100f,0f,null);
		this.DelegateTrackRight(-100f,0f,null);
	}
	
	/// <summary>
	/// Callback a track segment passes along with its bounds; it is called on this vehicle when a
	/// newer segment replaces those bounds.
	/// </summary>
	public delegate void delegateForceExitTrackMisc(ssVehicle vehicle);
	
	/// <summary>
	/// Override bounds for TrackLeft and TrackRight, used only while the matching Use flag is true.
	/// Both sides share one exit callback and one _GroundHeight.
	/// </summary>
	protected FloatCrypto _DelegateTrackLeft = new FloatCrypto(0f);
	protected FloatCrypto _DelegateTrackRight = new FloatCrypto(0f);
	protected delegateForceExitTrackMisc _delegateForceExitTrackMisc = null;
	protected bool UseDelegateTrackLeft = false;
	protected bool UseDelegateTrackRight = false;
	protected GameObject LeftCollisionSocket;
	protected GameObject RightCollisionSocket;
	public bool NeedReSetChannelInStart = true;
	
	/// <summary>
	/// Accepts a new left bound when no override is active or when the new surface is lower than
	/// the current one, and only for values strictly between -10 and 10. Accepting notifies the
	/// previous segment through its callback and stores the new one. Any other call switches the
	/// left override off instead of keeping the earlier one. For example, with an override at
	/// ground 0.5, a call with ground 0.3 and Left -7 makes TrackLeft -7, while a call with ground
	/// 0.6 drops TrackLeft back to its default. Returns the resulting TrackLeft.
	/// </summary>
	public float DelegateTrackLeft(float Left, float groundHeight, delegateForceExitTrackMisc forceExit)
	{
		if((UseDelegateTrackLeft && groundHeight < _GroundHeight) || (!UseDelegateTrackLeft))
		{
			if(Left >-10f && Left < 10 )
			{
				this.UseDelegateTrackLeft = true;
				_GroundHeight = groundHeight;
				this._DelegateTrackLeft.Value = Left;
				if(_delegateForceExitTrackMisc != null)
				{
					_delegateForceExitTrackMisc(this);
				}
				_delegateForceExitTrackMisc = forceExit;
			}
			else
			{
				this.UseDelegateTrackLeft = false;
			}
		}
		else
		{
			this.UseDelegateTrackLeft = false;
		}
		return this.TrackLeft;
	}
	
	protected float _GroundHeight
	{
		get { return groundHeight.Value; }
		set { groundHeight.Value = value; }
	}
	/// <summary>
	/// Mirror of DelegateTrackLeft for the right bound. It shares the same ground height and exit
	/// callback, so accepting a right bound also replaces the callback stored by the left side.
	/// </summary>
	public float DelegateTrackRight(float Right, float groundHeight, delegateForceExitTrackMisc forceExit)
	{
		if((UseDelegateTrackRight && groundHeight < _GroundHeight) || (!UseDelegateTrackRight))
		{
			if(Right < 10 && Right > -10f)
			{
				this.UseDelegateTrackRight = true;
				_GroundHeight = groundHeight;
				this._DelegateTrackRight.Value = Right;
				if(_delegateForceExitTrackMisc != null)
				{
					_delegateForceExitTrackMisc(this);
				}
				_delegateForceExitTrackMisc = forceExit;
			}
			else
			{
				this.UseDelegateTrackRight = false;
			}
		}
		else
		{
			this.UseDelegateTrackRight = false;
		}
		return this.TrackRight;
	
	}
	
	/// <summary>
	/// Left edge of the drivable area in local x: the accepted override, or else -TrackWidth * 5,
	/// widened by 3 more in item race. With TrackWidth 2 that is -10, or -13 in item race.
	/// </summary>
	public float TrackLeft
	{
		get
		{
			if(UseDelegateTrackLeft)
			{
				return this._DelegateTrackLeft.Value;
			}
            else  if ((bool)irItemRaceManager.Instance)
            {
                return -TrackWidth * 5 - 3;
            }
            else 
            {
				return -TrackWidth * 5;
			}
		}
	}
	
	/// <summary>
	/// Right edge, mirroring TrackLeft: 10 by default with TrackWidth 2, 13 in item race, or the
	/// accepted override.
	/// </summary>
	public float TrackRight 
	{
		get
		{
			if(UseDelegateTrackRight)
			{	
				return this._DelegateTrackRight.Value;
			}
            else if ((bool)irItemRaceManager.Instance)
            {
                return TrackWidth * 5 + 3;
            }
            else 
            {
				return TrackWidth * 5;
			}
		}
	}
	
	/// <summary>
	/// True when any one protection is active, so a single shield, ghost state, disabled collision
	/// or protection buffer is enough.
	/// </summary>
	public virtual bool CanDefendNegativeAttack()
	{
        return No2Mode || BeProtectedState || bHasShield || !EnableCollision || GhostMode || bHasMonsterTrunk;
	}
	
	
	void CheckChannelWrong(int channel)
	{
	}
	
	/// <summary>
	/// Registered land-check delegates, each mapped to the height of the surface it handles;
	/// SetBestCheckLand chooses among them.
	/// </summary>
	protected Dictionary<delegateCheckLand,float> mBridgesChecklandContainer = new Dictionary<delegateCheckLand, float>();
	
	/// <summary>
	/// search the lowest delegate checkland function , set mDelegateCheckLand to this function
	/// </summary>
	/// <returns>false if this is already on the chosen ground, otherwise true</returns>
	protected bool SetBestCheckLand()
	{
		// Picks the lowest registered height at or below 1000, with later entries winning ties, so
		// heights 3 and 5 give 3. With none registered, the flat track height is used and
		// CheckLand receives null, which its setter turns back into the default land check.
		float bestY = 1000f;
		delegateCheckLand checkLandh = null;
		foreach(var kv in mBridgesChecklandContainer)
		{
			if(kv.Value <= bestY)
			{
				bestY = kv.Value;
				checkLandh = kv.Key;
			}
		}
		if(checkLandh == null)
		{
			bestY = gameWorld.TrackHeight;
		}
		bool bNowOnGround = true;
		// Reports false only when the shadow already sits on this ground (within 0.01 of bestY +
		// 0.08) and the vehicle is no more than 0.01 above it, meaning the switch changes nothing.
		if(Mathf.Abs(this.fakeShadow.Ground - bestY - 0.08f) < 0.01f)
		{
			if(this.Position.y - bestY < 0.01f)
			{
				bNowOnGround  = false;
			}
		}
		
		// The shadow is kept 0.08 above the chosen surface.
		this.fakeShadow.Ground = bestY + 0.08f;
		this.Ground = bestY;
		this.CheckLand = checkLandh;
		return bNowOnGround ;
		
	}
	
	/// <summary>
	/// Registering a delegate that is already present only updates its height; the return value
	/// comes from SetBestCheckLand.
	/// </summary>
	public bool RegisterBridge(delegateCheckLand newCheckland,float Height)
	{
		mBridgesChecklandContainer[newCheckland] = Height;
		return SetBestCheckLand();
	}

    /// <summary>
    /// Removing an unknown delegate has no effect on the map; the best ground is chosen again
    /// either way.
    /// </summary>
    public bool UnRegisterBridge(delegateCheckLand newCheckland)
	{
		mBridgesChecklandContainer.Remove(newCheckland);
		return SetBestCheckLand();
	}
	
	protected delegateCheckLand mDelegateCheckLand;
	/// <summary>
	/// Land check that CalcMoveDelta calls every frame. Assigning null installs the flat-track
	/// check _checkLand and, once a game instance exists, puts the shadow back at track height plus
	/// 0.08.
	/// </summary>
	protected delegateCheckLand CheckLand
    {
        get { return mDelegateCheckLand; }
        set
        {
            if (value == null)
            {
                mDelegateCheckLand = new delegateCheckLand(this._checkLand);
                if (ssGame.Instance != null && fakeShadow != null)
                {
                    fakeShadow.Ground = gameWorld.TrackHeight + 0.08f;
                }
            }
            else
            {
                mDelegateCheckLand = value;
            }
        }
	}
	/// <summary>
	/// Height of the surface chosen by SetBestCheckLand; CalcMoveDelta lifts a grounded vehicle
	/// that sinks below it.
	/// </summary>
	public float Ground { get; set; }

	/// <summary>
	/// Lane the vehicle is leaving or sitting in. Lane n is centered at x = n * SubTrackWidth,
	/// which is 5 * n with the default width.
	/// </summary>
	protected IntCrypto _CurSubTrack = new IntCrypto();
	/// <summary>
	/// Current SubTrack 
	/// </summary>
	public int CurrentSubTrack
	{
		get 
		{
			return this._CurSubTrack.Value;
		}
		
		set
		{
			_CurSubTrack.Value = value;
			this.CheckChannelWrong(value);
		}
	}
	/// <summary>
	/// Lane the vehicle is moving to; equal to CurrentSubTrack when no lane change is in progress.
	/// </summary>
	protected IntCrypto _TarSubTrack = new IntCrypto();
	/// <summary>
	/// Goal Subtrack
	/// </summary>
	public int TargetSubTrack
	{
		get 
		{
			return this._TarSubTrack.Value;
		}
		
		set
		{
			_TarSubTrack.Value = value;
		}
	}
	
	/// <summary>
	/// Lowest forward speed a front collision may leave; the new speed is clamped between this
	/// value and 1.1 times MaxSpeed.
	/// </summary>
	private FloatCrypto _CollisionSpeed = new FloatCrypto();
	/// <summary>
	/// When Collision,The speed
	/// </summary>
	public float CollisionSpeed
	{
		get
		{
			return this._CollisionSpeed.Value;
		}
		
		set
		{
			_CollisionSpeed.Value = value;
		}
	}
	/// <summary>
	/// Longest time a front collision can hold acceleration down; the actual time is scaled by the
	/// mass ratio of the two vehicles.
	/// </summary>
	private FloatCrypto _MaxCollisionStayTime = new FloatCrypto();
	public float MaxCollisionStayTime
	{
		get
		{
			return this._MaxCollisionStayTime.Value;
		}
		
		set
		{
			_MaxCollisionStayTime.Value = value;
		}
	}
	
	/// <summary>
	/// Time left with acceleration held at 0.1, counted down in CalcVelocity.
	/// </summary>
	private FloatCrypto _RestCollisionStayTime = new FloatCrypto();
	public float RestCollisionStayTime
	{
		get
		{
			return this._RestCollisionStayTime.Value;
		}
		
		set
		{
			_RestCollisionStayTime.Value = value;
		}
	}
	public bool Want2TurnLeft { get { return bWant2TurnLeft; } }
    public bool Want2TurnRight { get { return bWant2TurnRight; } }

    /// <summary>
    /// Direction of the requested lane change: -1 left, 1 right, 0 none.
    /// </summary>
    protected int TurnStatus;
    protected float CollisionStayStartTime;
	
	/// <summary>
	/// Multiplier on the acceleration curve value in UpdateVelocity.
	/// </summary>
	protected float AccelCoef = 1;
    private BoolCrypto _bJumping = new BoolCrypto(false);
    
	/// <summary>
	/// Setting this also re-enables jump pitch and updates the shadow. On landing (false) it
	/// snapshots the current surface type into cachedJumpMoveType. While the vehicle is jumping,
	/// horizontalMoveType returns that snapshot, so the surface under an airborne vehicle does not
	/// change its handling.
	/// </summary>
	public bool IsJumping
	{
		get
		{
            return bJumping;
		}
		set
		{
			bJumping = value;
			bNeedPitch = true;
			fakeShadow.IsJumping = bJumping;
			if (!value)
			{
				cachedJumpMoveType = horizontalMoveType;
			}
		}
	}
	protected bool bJumping
	{
		get { return _bJumping.Value; }
		set { _bJumping.Value = value; }
	}
	/// <summary>
	/// Set only for jumps the vehicle started itself (Jump and LeaveFlyMode); bCanTurn uses it to
	/// allow steering shortly after takeoff.
	/// </summary>
	protected BoolCrypto _bInitiativeJumping = new BoolCrypto();
	protected bool bInitiativeJumping
	{
		get { return _bInitiativeJumping.Value; }
		set { _bInitiativeJumping.Value = value; }
	}
	
	/// <summary>
	/// Start time of the last self-started jump; float.MinValue means the turn window is closed.
	/// JumpTurnTime is the length of that window, so with 0.25 a jump at t = 10 allows lane changes
	/// until t = 10.25.
	/// </summary>
	protected float InitiativeJumpStartTime = float.MinValue;
	public float JumpTurnTime = 0.25f;
    #endregion
	
	#region Capabilities

	#region TYPE DECLARATION
	/// <summary>
	/// Per-axis multiplier applied to free movement in Move. Move resets it to (1, 1, 1) at the end
	/// of every call, so a scale must be set again before each move it should affect.
	/// </summary>
	public CryptVector MoveScaler = new CryptVector(0, 0, 0);

	/// <summary>
	/// Three floats held in FloatCrypto fields behind x, y and z, with conversion to and from
	/// Vector3.
	/// </summary>
	public class CryptVector
	{
		private FloatCrypto _x = new FloatCrypto(0f);
		private FloatCrypto _y = new FloatCrypto(0f);
		private FloatCrypto _z = new FloatCrypto(0f);

		public CryptVector() : this(0f, 0f, 0f) { }

		public CryptVector(float x, float y, float z)
		{
			_x.Value = x;
			_y.Value = y;
			_z.Value = z;
		}

		public float x { get { return _x.Value; } set { _x.Value = value; } }
		public float y { get { return _y.Value; } set { _y.Value = value; } }
		public float z { get { return _z.Value; } set { _z.Value = value; } }

		public float magnitude
		{
			get { return Mathf.Sqrt(_x.Value * _x.Value + _y.Value * _y.Value + _z.Value * _z.Value); }
		}

		public void Reset() { x = 0; y = 0; z = 0; }

		public Vector3 ToVec3()
		{
			return new Vector3(x, y, z);
		}

		public void SetVec3(Vector3 vec)
		{
			_x.Value = vec.x;
			_y.Value = vec.y;
			_z.Value = vec.z;
		}
	}

	/// <summary>
	/// Velocity with per-axis ceilings. A lock value of -1 means unlocked. While an axis is locked,
	/// a write is accepted only if it does not exceed the lock value, and rejected writes do not
	/// fire the change callback. For example, after LockZ(true, 8), setting z to 12 is ignored and
	/// setting it to 5 is kept. A lock at exactly -1 reads as unlocked.
	/// </summary>
	public class VehicleVelocity
	{
		public delegate void OnSpeedChange(float _speed);
		public OnSpeedChange OnVelocityXChange;
		public OnSpeedChange OnVelocityYChange;
		public OnSpeedChange OnVelocityZChange;

		CryptVector data = new CryptVector();
		CryptVector dataLock = new CryptVector(-1, -1, -1);

		public VehicleVelocity() { }

		public void LockX(bool _lock, float lockVel = 0) { dataLock.x = _lock ? lockVel : -1; }
		public bool IsXLock() { return dataLock.x != -1; }

		public void LockY(bool _lock, float lockVel = 0) { dataLock.y = _lock ? lockVel : -1; }
		public bool IsYLock() { return dataLock.y != -1; }

		public void LockZ(bool _lock, float lockVel = 0) { dataLock.z = _lock ? lockVel : -1; }
		public bool IsZLock() { return dataLock.z != -1; }

		/// <summary>
		/// Each setter writes the value and raises the axis callback only when the axis is unlocked
		/// or the value is at or under the lock.
		/// </summary>
		public float x { get { return data.x; } set { if (!IsXLock() || dataLock.x >= value) { data.x = value; if (OnVelocityXChange != null) { OnVelocityXChange(value); } } } }
		public float y { get { return data.y; } set { if (!IsYLock() || dataLock.y >= value) { data.y = value; if (OnVelocityYChange != null) { OnVelocityYChange(value); } } } }
		public float z { get { return data.z; } set { if (!IsZLock() || dataLock.z >= value) { data.z = value; if (OnVelocityZChange != null) { OnVelocityZChange(value); } } } }

		public CryptVector Data { get { return data; } }
		public float magnitude {
			get { return data.magnitude; }
		}

		/// <summary>
		/// Reset and Set go through the setters, so locks still apply; Reset cannot zero an axis
		/// locked below zero.
		/// </summary>
		public void Reset() { x = 0; y = 0; z = 0;}
		public void Set(Vector3 vec3) { x = vec3.x; y = vec3.y; z = vec3.z; }
	}

	/// <summary>
	/// One shoot flag per weapon slot. The indexer does no range check of its own, so callers other
	/// than SetWeaponLaunch must stay within WeaponNum.
	/// </summary>
	public class WeaponSlotShootState
	{
		BoolCrypto[] bShoot;
		public WeaponSlotShootState(uint _slotNum, bool _canShoot)
		{
			bShoot = new BoolCrypto[_slotNum];
			for (int i = 0; i < bShoot.Length; i++)
				bShoot[i] = new BoolCrypto(_canShoot);
		}
		public void SetAll(bool _canShoot)
		{
			for (int i = 0; i < bShoot.Length; i++)
				bShoot[i].Value = _canShoot;
		}

		public bool this[int i] { get { return bShoot[i].Value; } set { bShoot[i].Value = value; } }
		public int WeaponNum { get { return bShoot.Length; } }
	}
    #endregion
    public VehicleVelocity Velocity = new VehicleVelocity();
    public bool EnableCollsionShake = true;
    /// <summary>
    /// Collision enable count, starting at 1; collision is on while it is above zero.
    /// </summary>
    private IntCrypto _mEnableCollision = new IntCrypto(1);

    private BoolCrypto _mGhostMode = new BoolCrypto(false);
    private BoolCrypto _mBeAlive = new BoolCrypto(true);

    private BoolCrypto _mGasStatus = new BoolCrypto(true);

    private BoolCrypto _mEnableJump = new BoolCrypto(true);
    #endregion

    #region protected member variable
    [HideInInspector]
    public CircleCornerInfo circleCornerInfo = new CircleCornerInfo();
    /// <summary>
    /// Hit record filled by Move each frame and passed to ProcessCollision when Move reports a
    /// block.
    /// </summary>
    protected RaycastHit HitInfo = new RaycastHit();
	protected bool mEnableInput = true;

	public float sqrVisibleDistance = 40000;
	public float sqrJitterSmoothRange = 900;
    private IntCrypto _vehileID = new IntCrypto();

    /// <summary>
    /// Set in Update. HasCollision is true after a frame whose Move was blocked and whose hit
    /// ProcessCollision reported, and it is cleared after a free move; the two combo flags are set
    /// at the same moment.
    /// </summary>
    protected BoolCrypto mHasCollion = new BoolCrypto(false);
    public bool HasCollision
    {
        get { return mHasCollion.Value; }
        set { mHasCollion.Value = value; }
    }

    protected BoolCrypto mComboPassCollision = new BoolCrypto(false);
    public bool HasComboPassCollision
    {
        get { return mComboPassCollision.Value; }
        set { mComboPassCollision.Value = value; }
    }

    protected BoolCrypto mComboChaCollision = new BoolCrypto(false);
    public bool ComboChaCollision
    {
        get { return mComboChaCollision.Value; }
        set { mComboChaCollision.Value = value; }
    }

    public bool EnableInput
    {
        get { return mEnableInput; }
        set { mEnableInput = value; }
    }

    public bool EnableJump
    {
        get { return mEnableJump; }
        set { mEnableJump = value; }
    }
    
	private BoolCrypto _Npc2OilMode = new BoolCrypto(false);
	public bool Npc2OilMode
	{
		get
		{
			return _Npc2OilMode.Value;
		}
		set
		{
			_Npc2OilMode.Value = value;
		}
	}
	
	private BoolCrypto _NpcToPannyMode = new BoolCrypto(false);
	public bool NpcToPannyMode
	{
		get
		{
			return _NpcToPannyMode.Value;
		}
		set
		{
			_NpcToPannyMode.Value = value;
		}
	}
	
	
	/// <summary>
	/// Count of active No2 sources. No2Mode reads true while the count is above zero. Setting true
	/// adds one; setting false removes one but never goes below zero, so two sources turning it on
	/// and one turning it off leave it on. SuperNo2GameObj is shown exactly while the count is
	/// positive.
	/// </summary>
	private IntCrypto _mInNo2Mod = new IntCrypto(0);
	/// <summary>
	/// Drops every source at once; used in Start and OnDisable.
	/// </summary>
	protected void ClearNo2Mode()
	{
		_mInNo2Mod.Value = 0;
		if(SuperNo2GameObj)
			SuperNo2GameObj.SetActiveRecursively( _mInNo2Mod.Value>0 );
	}
    public bool No2Mode
    {
        
        get { return _mInNo2Mod.Value>0; }
		set
		{
			if(value)
			{
				_mInNo2Mod.Value ++;
				if(SuperNo2GameObj)
					SuperNo2GameObj.SetActiveRecursively(_mInNo2Mod.Value>0);
			}
			
			else
			{
				_mInNo2Mod.Value --;
				if(_mInNo2Mod.Value < 0)
				{
					_mInNo2Mod.Value = 0;
				}
				if(SuperNo2GameObj)
					SuperNo2GameObj.SetActiveRecursively(_mInNo2Mod.Value>0);
			}
		}
    }

    /// <summary>
    /// Stored by the WingFlyStatus setter; the getter here ignores it and returns false.
    /// </summary>
    protected BoolCrypto wingFlyStatus = new BoolCrypto(false);

    public bool InCorner { get { return _InCorner; } }
    public int DriftBehavor { get { return _DriftBehavor; } }

    public bool DriftStatus { get { return ControlMode == EPlayerVehicleControlMode.PVCM_Drift; } }
    public bool CircleCornerStatus { get { return ControlMode == EPlayerVehicleControlMode.PVCM_CircleCorner; } }
    public virtual bool FlyStatus { get { return ControlMode == ssVehicle.EPlayerVehicleControlMode.PVCM_FLY; } }
    public virtual bool WingFlyStatus { get { return false;  } set{wingFlyStatus.Value = value;} }
    

    /// <summary>
    /// Gas counts as present when the tank has gas, while jumping faster than 3 forward, in No2
    /// mode, during a target jump, or in Npc2OilMode. Without gas, CalcVelocity and UpdateVelocity
    /// brake the vehicle.
    /// </summary>
    public virtual bool HasGas { get { return (mGasStatus || (bJumping && Velocity.z > 3) || (No2Mode || this.bTargetJumping) || Npc2OilMode ); } }

    public int Channel { get{ return CurrentSubTrack;}}
    public int GetChannel(){return CurrentSubTrack;}

    /// <summary>
    /// Nearest lane to the current x, using the fixed 5-unit spacing. Mathf.RoundToInt sends halves
    /// to the even number, so x = 7.5 gives lane 2 and x = 2.5 gives lane 0.
    /// </summary>
    public int ClosestSubTrack
    {
        get { return Mathf.RoundToInt((Position.x / 5)); }
    }

    /// <summary>
    /// Current position with x snapped to the center of the nearest lane.
    /// </summary>
    public Vector3 GetClosestSubTrackPos()
    {
        int clostestSubTrack = ClosestSubTrack;
        Vector3 pos = Position;
        pos.x = clostestSubTrack * 5;
        return pos;
    }
    /// <summary>
    /// Called by name through Invoke from ShowShieldNormal.
    /// </summary>
    protected virtual void HideAntiCollider()
    {
        if (AntiCollider)
        {
            AntiCollider.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Does nothing in item race. Otherwise it shows the shield at the vehicle's origin and cancels
    /// any pending hide, so a shield shown again is not hidden by an older timer. When active is
    /// false, it plays the fly-off animation and hides the shield one second later.
    /// </summary>
    public virtual void ShowShieldNormal(bool active)
    {
        if ((bool)irItemRaceManager.Instance)
            return;
        
        if (AntiCollider)
        {
            Animation anim = AntiCollider.GetComponent<Animation>();
            AntiCollider.SetActiveRecursively(true);
            anim.Stop("Aniticollider_Fly");
            AntiCollider.transform.localPosition = ssUtil.ZeroVect;
            AntiCollider.transform.localEulerAngles = ssUtil.ZeroVect;
            CancelInvoke("HideAntiCollider");
            if (!active)
            {
                anim.Play("Aniticollider_Fly");
                Invoke("HideAntiCollider", 1f);
            } 
        }
    }
    
    public virtual void ShowShieldVehicleSkill(bool active) { }
    

    private BoolCrypto _beInProtectedState = new BoolCrypto(false);
    public virtual bool BeProtectedState { get { return _beInProtectedState.Value; } set{_beInProtectedState.Value = value;} }

    /// <summary>
    /// Shield count: bHasShield is true while it is above zero. Setting true adds one and setting
    /// false removes one, floored at zero. EnterTargetJumping and EnterFlyMode each add one that
    /// their exit paths remove.
    /// </summary>
    private IntCrypto mShieldCount = new IntCrypto(0);
    public bool bHasShield { get { return mShieldCount.Value > 0; } set {
        if (value) mShieldCount.Value++; else mShieldCount.Value--;
        if (!value && mShieldCount.Value < 0)
        {
            mShieldCount.Value = 0;
        }
    }
    }

    /// <summary>
    /// Monster-truck protection count, kept the same way as the shield count.
    /// </summary>
    private IntCrypto mMonsterTrunkCount = new IntCrypto(0);
    public bool bHasMonsterTrunk { get { return mMonsterTrunkCount.Value > 0; } set
    {
        if (value) mMonsterTrunkCount.Value++; else mMonsterTrunkCount.Value--;
        if (!value && mMonsterTrunkCount.Value < 0)
        {
            mMonsterTrunkCount.Value = 0;
        }
    }
    }

    /// <summary>
    /// Sets the count straight to zero, discarding every earlier enable, and turns all colliders
    /// off; one later EnableCollision = true brings it back to one.
    /// </summary>
    public void ForceDisableCollision()
    {
        mEnableCollision = 0;
    }
    /// <summary>
    /// Adds or removes one from the enable count with no floor. Two false assignments starting from
    /// 1 leave -1, and two true assignments are then needed before collision is on again. Each
    /// change also pushes the state to all colliders.
    /// </summary>
    public bool EnableCollision
    {
        get { return mEnableCollision > 0; }
        set
        {
            if (value)
                mEnableCollision ++;
            else
                mEnableCollision --;
        }
    }

    private BoolCrypto _weakStatus = new BoolCrypto(false);
    public bool WeakStatus { get { return _weakStatus.Value; } set { _weakStatus.Value = value; } }

    public bool GhostMode { get { return mGhostMode; } set { mGhostMode = value; } }

    /// <summary>
    /// Local position, which is the space lanes and track bounds are measured in.
    /// </summary>
    public virtual Vector3 Position { get { return this.selfTransform.localPosition; } set { this.selfTransform.localPosition = value; } }
    public Vector3 GetPosition()
    {
        return Position;
    }

    public Vector3 GetBackColliderPosition()
    {
        return BackColliderPosition;
    }
    public Vector3 GetFrontColliderPosition()
    {
        return FrontColliderPosition;
    }
    /// <summary>
    /// Center of the box collider's back face, built from local Position plus the box center and
    /// half its depth, without rotation or scale. A position z of 100 with center z 0.5 and depth 3
    /// gives 99 here and 102 for the front. Without a box collider it is the zero vector.
    /// </summary>
    public Vector3 BackColliderPosition
    {
        get
        {
            Vector3 res = new Vector3(0,0,0);
            if(SelfBoxCollider)
            {
                res.x = Position.x + SelfBoxCollider.center.x;
                res.y = Position.y + SelfBoxCollider.center.y;
                res.z = Position.z + SelfBoxCollider.center.z - SelfBoxCollider.size.z / 2f;   
            }
            return res;
        }
    }

    public Vector3 FrontColliderPosition
    {
        get
        {
            Vector3 res = new Vector3(0,0,0);
            if(SelfBoxCollider)
            {
                res.x = Position.x + SelfBoxCollider.center.x;
                res.y = Position.y + SelfBoxCollider.center.y;
                res.z = Position.z + SelfBoxCollider.center.z + SelfBoxCollider.size.z / 2f;   
            }
            return res;
        }
    }

    /// <summary>
    /// Expects SelfBoxCollider to be non-null.
    /// </summary>
    public  Vector3 GetSelfBoxColliderSize()
    {
        return SelfBoxCollider.size;
    }
    

    private BoxCollider _selfBoxCollider = null;
    /// <summary>
    /// The cast yields null when the collider is not a box, and the lookup then repeats on every
    /// access.
    /// </summary>
    public BoxCollider SelfBoxCollider
    {
        get
        {
            if (_selfBoxCollider == null)
            {
                _selfBoxCollider = collider as BoxCollider;
            }
            return _selfBoxCollider;
        }
    }


    /// <summary>
    /// Rigidbody and collider are cached on first use; overriding versions may return others.
    /// </summary>
    protected virtual Rigidbody GetRigidBody()
    {
        if (_myRigidBody == null)
        {
            _myRigidBody = base.rigidbody;
        }
        return _myRigidBody;
    }
    protected virtual Collider GetCollider()
    {
        if (_myCollider == null)
        {
            _myCollider = base.collider;
        }
        return _myCollider;
    }
    protected Rigidbody _myRigidBody = null;
    protected Collider _myCollider = null;
    /// <summary>
    /// Base vehicles count as NPCs. Many branches use !IsNPC() to run player-only work such as
    /// stats, UI and host attack reports.
    /// </summary>
    public virtual bool IsNPC()
    {
        return true;
    }

    public Vector3 Movement { get { return mMovement; } }


    public CornerCfg DriftConfig
    {
        get
        {
            return DriftCfg;
        }
    }


    public bool AccurateCollision = false;

    protected bool bPrepareDestroied = false;
    protected bool bNormalDestroied = false;
	
    /// <summary>
    /// True once either destruction flag is set.
    /// </summary>
    public bool PrepareDestroied
    {
        get
        {
            return bPrepareDestroied || bNormalDestroied;
        }
    }

    protected Transform _selfTransform = null;
    public Transform selfTransform
    {
        get
        {
            if (_selfTransform == null)
            {
                _selfTransform = this.transform;
            }
            return _selfTransform;
        }
    }

    protected Transform _meshObjTransform = null;
    public Transform meshObjTransform
    {
        get
        {
            if (_meshObjTransform == null)
            {
                _meshObjTransform = selfTransform.Find("Mesh");
            }
            return _meshObjTransform;
        }
    }

    protected Transform _meshWithAnimTrans = null;
    public Transform meshWithAnimTrans
    {
        get
        {
            if (_meshWithAnimTrans == null)
            {
                _meshWithAnimTrans = selfTransform.Find("Mesh/MeshWithAnim");
            }
            return _meshWithAnimTrans;
        }
    }

    protected GameObject _MeshObject = null;
    protected GameObject MeshObject
    {
        get
        {
            if (_MeshObject == null)
            {
                _MeshObject = meshObjTransform.gameObject;
            }

            return _MeshObject;
        }
    }

    protected GameObject _MeshWithAnimObject = null;
    protected GameObject MeshWithAnimObject
    {
        get
        {
            if (_MeshWithAnimObject == null)
            {
                _MeshWithAnimObject = meshWithAnimTrans.gameObject;
            }

            return _MeshWithAnimObject;
        }
    }

    protected ssScoreMgr _scoreMgr = null;
    protected ssScoreMgr scoreMgr
    {
        get
        {
            if (_scoreMgr == null)
            {
                _scoreMgr = ssScoreMgr.Instance;
            }
            return _scoreMgr;
        }
    }

    /// <summary>
    /// Shadow component on the Mesh/FakeShadow child, cached on first use; the lookup throws if
    /// that child is missing.
    /// </summary>
    protected ssVehicleFakeShadow _fakeShadow = null;
    public ssVehicleFakeShadow fakeShadow
    {
        get
        {
            if (_fakeShadow == null)
            {
                _fakeShadow = FakeShadow.GetComponent<ssVehicleFakeShadow>();
            }
            return _fakeShadow;
        }
    }
    protected GameObject _FakeShadow = null;
    protected GameObject FakeShadow
    {
        get
        {
            if (_FakeShadow == null)
            {
                _FakeShadow = selfTransform.Find("Mesh/FakeShadow").gameObject;
            }

            return _FakeShadow;	
        }
    }

    /// <summary>
    /// Set when a lane change is clamped at a track bound, a wall is knocked or a road side is hit.
    /// NoCollisionProcess consumes one flag per collision-free frame to trigger the side effect.
    /// </summary>
    protected bool bCollidingRightSide = false;
    protected bool bCollidingLeftSide = false ;
    
    [UnityEngine.SerializeField]
    private int editorVehicleID = 0;

    public uint VehicleID
    {
        get { return (uint)_vehileID.Value; }
        set { _vehileID.Value = (int)value; }
    }

    public int EditorVehicleID
    {
        get
        {
            return editorVehicleID;
        }
        set
        {
            editorVehicleID = value;
        }
    }
    


    /// <summary>
    /// Lane-crossing speed given by Turn2Channel. While it is positive, it replaces the default
    /// crossing speed when the vehicle is paused; StopTurnChannel clears it.
    /// </summary>
    protected float mCrazyCrossSpeed = 0;
	private ssPlayerVehicle _player = null;
	private Transform _playerTrans = null;
    /// <summary>
    /// The player vehicle, fetched again whenever the cache is null or its GameObject is inactive;
    /// playerTrans is refreshed together with it.
    /// </summary>
    protected ssPlayerVehicle player
    {
        get
        {
			if(this._player == null || !_player.CachedGameObject.active)
			{
				this._player = ssPlayerVehicle.Instance;
				this._playerTrans = this._player.selfTransform;
			}
			
			return _player;
        }
    }
    protected Transform playerTrans
    { 
        get
        {
			if(this._playerTrans == null)
			{
				if(player != null)
				{
					this._playerTrans = player.selfTransform;
				} 
			}
            return this._playerTrans;
        }
    }
    
    protected virtual void CheckSideCollisionEffect(RaycastHit HitInfo)
    {

    }
    protected virtual void StopSideCollisionEffect(bool ForceStop = false)
    {

    }
    protected virtual void ActiveSideCollisionEffect(GameObject socket)
    {
	}

    #endregion



    #region GameMode By Race Horse Status
    protected bool _InCorner = false;
    protected int _DriftBehavor = 0;
    #endregion

    /// <summary>
    /// Optional second collider set that mirrors this vehicle's moves and collider syncs in Update.
    /// </summary>
    protected ssTriggerTester triggerTester = null;
    public bool skipNextLandAnim;

    #region testerVar
    protected Rigidbody PickupTester;
    protected BoxCollider PickupTesterCollider;
    protected Rigidbody CutTesterRB;
    protected Rigidbody SuperNo2Tester;

    protected UnityEngine.GameObject SuperNo2GameObj;

    protected Vector3 mMovement = new Vector3(0f, 0f, 0f);


    #endregion

    #region weapon
    public Transform weaponSocket = null;
    public Transform weaponShowSocket = null;

    protected WeaponController weaponController = null;
    private WeaponSlotShootState shootState = null;
    public int maxWeaponNum = 5;
    protected BoolCrypto m_HasEquipWeapon = new BoolCrypto(false);
    #endregion

    /// <summary>
    /// Animation whitelist per timeline state. Null, or no entry for the current state, allows
    /// every animation.
    /// </summary>
    protected Dictionary<ssGameWorld.GameTimelineState, AnimationLimiter> gameStateAnimation;
    protected ssThemeTrackFunctionTileEffect functionTileEffect;
    /// <summary>
    /// Surface type frozen at takeoff and returned by horizontalMoveType while jumping.
    /// </summary>
    protected PhysicalObject.HorizontalMoveType cachedJumpMoveType;
    /// <summary>
    /// True while StartKnockWall runs, so PostMoveIce does not start a second knock and leaves the
    /// roll as it is.
    /// </summary>
    protected bool knockingWall;
    /// <summary>
    /// Vertical path in use on a function tile; VerticalMove replaces it when it ends, on landing,
    /// or when none is set.
    /// </summary>
    private AnimationCurve curVerticalMoveCurve;
    protected Vector3 m_OrigPlayerColliderSize;

    /// <summary>
    /// In fly mode outside item race, having no steering while this flag is on zeroes pitch, yaw,
    /// roll and lateral speed.
    /// </summary>
    protected bool flyLockVelocityX = true;
    /// <summary>
    /// Lerp rate toward the fly height. At 60 frames per second, a rate of 5 closes about 8 percent
    /// of the remaining gap each frame.
    /// </summary>
    protected float flyPullUpSpeed = 5f;
    /// <summary>
    /// When set on either vehicle, sweep hits between them do not block the move.
    /// </summary>
    protected BoolCrypto ForceNoUnityCollision = new BoolCrypto(false);
    private FloatCrypto _customSpeedCoef = new FloatCrypto(1f);

    /// <summary>
    /// Seconds steering has been held left or right on ice. CalcYawSpeedIce zeroes the opposite one
    /// and advances the held one.
    /// </summary>
    protected FloatCrypto turnLeftTime = new FloatCrypto(0f);
    protected FloatCrypto turnRightTime = new FloatCrypto(0f);
    private FloatCrypto verticalMoveTimer = new FloatCrypto(0f);
    protected BoolCrypto enterFlyModeChangeCamera = new BoolCrypto(false);

    protected bool bVisible = false;
    /// <summary>
    /// The double modulo keeps updateSeq in 0 to 2 even for negative instance IDs: -7 % 3 is -1,
    /// adding 3 gives 2, and 2 % 3 stays 2. The default land check is installed before base.Awake
    /// so it is never null.
    /// </summary>
    protected override void Awake()
    {
        updateSeq = (GetInstanceID() % MaxUpdateDivide + MaxUpdateDivide) % MaxUpdateDivide;
        mDelegateCheckLand = new delegateCheckLand(this._checkLand);
        base.Awake();
    }

    virtual protected void OnDestroy()
    {
    }

    virtual protected void InitSound()
    {
    }
    #region anim
    protected Animation VehicleAnimation;
    /// <summary>
    /// The animation must contain a state named None, the base pose PlayAnimation blends against. A
    /// null animation leaves VehicleAnimation null, and PlayAnimation, StopAnimation and
    /// IsPlayingAnimation then do nothing.
    /// </summary>
    protected virtual void InitAnimation(Animation anim)
    {
        VehicleAnimation = anim;

        if (VehicleAnimation == null)
        {
            return;
        }
        VehicleAnimation["None"].enabled = true;
        VehicleAnimation["None"].weight = 1;
    }

    /// <summary>
    /// Name of the clip PlayAnimation enabled last; it is disabled before the next one starts.
    /// </summary>
    protected string LastAnimName = null;
    #endregion

    /// <summary>
    /// Shield visual shown by ShowShieldNormal and hidden by HideAntiCollider.
    /// </summary>
    public GameObject AntiCollider;

    /// <summary>
    /// Startup order matters. The initial speed is set before irInit, which zeroes it again in item
    /// race. The counters are reset only when the animated mesh exists, and lanes are derived from
    /// x when NeedReSetChannelInStart is set. The rotator is pointed at the mesh before base.Start
    /// runs.
    /// </summary>
    protected override void Start()
    {
        InitSound();
        SetVelocity(new Vector3(0f, 0f, InitialSpeed));
        irInit();

        if(meshWithAnimTrans != null) {
            InitAnimation(meshWithAnimTrans.animation);
            ClearNo2Mode();
            BeProtectedState = false;
            mShieldCount.Value = 0;
            mEnableCollision = 1;
            mMonsterTrunkCount.Value = 0;
        }
        if (NeedReSetChannelInStart)
        {
            ResetSubTrack();
        }
		// Jump effects are created once, parented under the animated mesh and kept hidden until a
		// landing.
		if (JumpHigh)
        {
			jumpHighInst = Instantiate(JumpHigh) as GameObject;
			jumpHighInst.transform.parent = meshWithAnimTrans;
			jumpHighInst.SetActiveRecursively(false);
		}
        
		if (JumpNormal)
        {
			jumpNormalInst = Instantiate(JumpNormal) as GameObject;
			jumpNormalInst.transform.parent = meshWithAnimTrans;
			jumpNormalInst.SetActiveRecursively(false);
		}
		
		//Vehicle Wind
		FindWindSocket("Mesh/MeshWithAnim/{0}FlySocket");
		
		// Init also prepares the trigger tester in theme track mode.
		Init();
		
		// A rotator may already exist; either way it drives the Mesh child, not the root.
		if (rotator == null)
		{
			rotator = new ssObjRotator();
		}
		rotator.target = meshObjTransform;

        InitTire();

		base.Start();
	}
	
	protected GameObject m_LeftWind = null;
	protected GameObject m_RightWind = null;
	protected GameObject m_OldLeftWind = null;
	protected GameObject m_OldRightWind = null;
	protected GameObject m_LeftWindSocket = null;
	protected GameObject m_RightWindSocket = null;
	/// <summary>
	/// The {0} in the format is filled with Left and Right. A missing socket leaves its field null,
	/// and no wing is spawned on that side.
	/// </summary>
	protected void FindWindSocket(string _pathFormat)
	{
		Transform tf = null;
		tf = selfTransform.Find(string.Format(_pathFormat, "Left"));
		m_LeftWindSocket = tf ? tf.gameObject : null;
		
		tf = selfTransform.Find(string.Format(_pathFormat, "Right"));
		m_RightWindSocket = tf ? tf.gameObject : null;
	}
	

    public override void Init()
    {
        base.Init();
		
		// The trigger tester is configured only in theme track mode.
		if(ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode){
			this.CreateTriggerTester();
		}
    }
    
    
    #region ThemeTrack
	/// <summary>
	/// Configures an existing tester with the first body collider description and enables it; when
	/// no tester is assigned it does nothing.
	/// </summary>
	protected virtual void CreateTriggerTester()
	{
		if(triggerTester){
			this.triggerTester.InitCollider(this.GetVehicleBodyColliderDesc());
			triggerTester.enabled = true;
		}
	}
	#endregion


    /// <summary>
    /// Puts the vehicle back on the track after a fall. IsJumping is set so the vehicle drops back
    /// and lands, pitch is suppressed for that fall, and input and the land check are reset. Lanes
    /// are derived from the new x, speed keeps 60 percent of its value, and any flattening is
    /// undone.
    /// </summary>
    virtual public void Reset(Transform resetTransform)
    {
        if (resetTransform != null)
        {
            selfTransform.position = resetTransform.position;
            selfTransform.eulerAngles = resetTransform.eulerAngles;
        }

        this.IsJumping = true;
        bNeedPitch = false;
        bWant2TurnLeft = false;
        bWant2TurnRight = false;
        CheckLand = null;
        ApplyPosToSubTrack();
        // keep dirft after a while
        SetVelocity(GetVelocity() * 0.6f);
        if (rotator!=null)
        {
            rotator.Reset();
        }
        
		if(this.triggerTester)
			triggerTester.enabled = false;
		bOutOfControl = false;

        TransformToNormal();
    }

    /// <summary>
    /// Fractional lane under the vehicle. On straight track it is x / 5. In a circle corner it is
    /// the radial distance from the middle lane divided by 5, negated for right corners: in a left
    /// corner, radius 62 with middle 60 gives 0.4, and in a right corner it gives -0.4.
    /// </summary>
    public float CalcCurPosSubTrack()
    {
        float curPosSubTrack = 0;
        if(ControlMode != EPlayerVehicleControlMode.PVCM_CircleCorner)
            curPosSubTrack = Position.x / 5f;
        else
        {
            Vector3 dir = transform.position - circleCornerInfo.CornerCenter.position;
            float len = dir.magnitude;
            float disFromMiddle = len - circleCornerInfo.MiddleTrackLength;
            if (circleCornerInfo.bRightCorner) disFromMiddle = -disFromMiddle;
            curPosSubTrack = disFromMiddle / 5f;
        }
        return curPosSubTrack;
    }

    /// <summary>
    /// Rounds the fractional lane, clamps it to plus or minus ssTrackManager.TrackWidth, and makes
    /// it both the current and the target lane, which ends any lane change in progress.
    /// </summary>
    public void ApplyPosToSubTrack()
    {
        float curPosSubTrack = CalcCurPosSubTrack();
		int posSubTrack = Mathf.Clamp(Mathf.RoundToInt(curPosSubTrack), -ssTrackManager.TrackWidth, ssTrackManager.TrackWidth);
		TargetSubTrack = posSubTrack;
		CurrentSubTrack = posSubTrack;
    }

    #region Update Loop
    /// <summary>
    /// Per-frame pipeline. The order is required because each step reads what the previous step
    /// wrote.
    /// </summary>
    protected override void Update()
    {
        if ((bool)irItemRaceManager.Instance && irItemRaceManager.bTutorialMode && IrTutorialStopVehicle)
            return;

        // Cleared first so that OnLanded can mark a landing during this frame's move for
        // VerticalMove and GetRandomPath.
        landThisFrame = false;
        // Acceleration is computed first, then input picks lanes, then the item-race logic runs,
        // and then velocity is integrated.
        UpdateVelocity();
        ProcessControl();
        irUpdate();
        CalcVelocity();

        // Flying eases the height toward the fly height every frame; target jumps set the position
        // themselves and are excluded.
        if (FlyStatus && !bTargetJumping)
        {
            Vector3 pos = Position;
            // In the award level the player uses the award fly height, and while the award level
            // is being entered the height is held.
            float destHeight = m_FlyDestHeight;
            if (!IsNPC() && AwardLevelMgr.eCurState == AWARDLEVELSTATE.InAwardLevelScene)
                destHeight = AwardLevelMgr.AwardLevelFlyHeight.Value;
            if (AwardLevelMgr.eCurState != AWARDLEVELSTATE.PreEnterAwardLevel)
                pos.y = Mathf.Lerp(pos.y, destHeight, flyPullUpSpeed * Time.deltaTime);
            Position = pos;

            // Outside item race, steering in flight only rolls the mesh. With no steering and
            // flyLockVelocityX set, orientation and lateral speed are zeroed.
            if (!(bool)irItemRaceManager.Instance)
            {
                if (bWant2TurnRight)
                {
                    DestZaw = -FlyModeTurningAngleZ;
                }
                else if (bWant2TurnLeft)
                {
                    DestZaw = FlyModeTurningAngleZ;
                }
                else if (flyLockVelocityX)
                {
                    DestPitch = 0f;
                    DestYaw = 0f;
                    DestZaw = 0f;
                    Velocity.x = 0f;
                }
            }
        }

        // In concentrate fire mode the player keeps lateral speed only while steering.
        ssPlayerVehicle playerVehicle = this as ssPlayerVehicle;
        bool inConcentrateFire = playerVehicle != null && playerVehicle.InConcentrateFireMode;
        Velocity.x = (inConcentrateFire && !bWant2TurnLeft && !bWant2TurnRight) ? 0f : Velocity.x;

        bool bMoved = false;
        // Target jumps move the vehicle in UpdateTargetJumping, so their delta here is dropped.
        Vector3 moveDelta = CalcMoveDelta(ref bMoved);
        if (bTargetJumping)
            moveDelta = Vector3.zero;

        // The collision engine sweep uses the local delta, and Move then needs the delta in world
        // space through the root transform.
        if (bMoved)
        {
            ProcessMove(moveDelta);
            if (triggerTester)
                triggerTester.ProcessMove(moveDelta);
            moveDelta = selfTransform.root.TransformDirection(moveDelta);
        }

        // A collision count at zero or below, or ghost mode, makes the sweep a ghost sweep. A
        // blocked move goes to ProcessCollision, and a free move lets NoCollisionProcess raise any
        // pending side effect.
        if (!Move(ref HitInfo, moveDelta.normalized, moveDelta.magnitude, !EnableCollision || mGhostMode, 0))
        {
            if (ProcessCollision(HitInfo))
            {
                HasCollision = true;
                ComboChaCollision = true;
                HasComboPassCollision = true;
            }
        }
        else
        {
            NoCollisionProcess();
            HasCollision = false;
        }

        if (AccurateCollision && bMoved && GetCollider())
        {
            GetCollider().enabled = false;
            GetCollider().enabled = true;
        }

        if (!IsNPC() && irStatMgr.Instance != null)
            irStatMgr.Instance.irUpdateSpeedData();

        // PostMove always runs in item race; elsewhere, flying and concentrate fire skip lane
        // steering.
        if ((bool)irItemRaceManager.Instance)
            PostMove();
        else if (!FlyStatus && !inConcentrateFire)
            PostMove();

        UpdateMeshRotation();

        // Colliders are synced after moving and rotating, so the next sweep starts from the new
        // pose.
        if (bMoved)
        {
            SyncAllColliders();
            if (triggerTester)
                triggerTester.SyncAllColliders();
        }

        if (TryLaunchWeaponEveryFrame)
            UpdateWeapon();
        if (weaponController != null)
            weaponController.SetOwnerSpeed(new Vector3(0f, 0f, Velocity.z));
        if (tireManager != null && !bRobotForm)
            tireManager.Update(Yaw, Velocity.z);

        base.Update();

        // Runs after base.Update, so its position write comes last in the frame.
        if (bTargetJumping)
            UpdateTargetJumping();
    }

    /// <summary>
    /// Item race rotates the mesh directly from steering angles; otherwise the rotator eases toward
    /// the destination angles set during PostMove.
    /// </summary>
    protected virtual void UpdateMeshRotation()
    {
        if ((bool)irItemRaceManager.Instance)
            irUpdateMeshRotation();
        else if (rotator != null)
            rotator.UpdateTargetRotation();
    }

    /// <summary>
    /// Returning true makes Move ignore the hit, so environment config objects and the award
    /// trigger never block. Overrides may also shorten the remaining distance through MoveDelta.
    /// </summary>
    protected virtual bool ProcessSpecialTrigger(Transform Trigger, ref float MoveDelta)
    {
        if (Trigger.GetComponent<EnvCfg>())
            return true;
        if (Trigger.name == AwardTrigger)
            return true;
        return false;
    }

    /// <summary>
    /// Sweeps the rigidbody along Dir. It either translates by the full distance or, when blocked,
    /// advances up to the nearest blocking hit and slides the rest along that surface. Nested calls
    /// go at most two levels deep. Returns false when the first sweep was blocked.
    /// </summary>
    protected virtual bool Move(ref RaycastHit OutHitInfo, Vector3 Dir, float Delta, bool bGhost = false, int Depth = 0)
    {
        // Caps a single move at 100 units.
        Delta = Mathf.Min(100f, Delta);
        bool bMoveFree = true;
        // Sentinel distance, so the first real hit is always nearer.
        OutHitInfo.distance = 1e6f;

        if (GetRigidBody())
        {
            RaycastHit[] hits = GetRigidBody().SweepTestAll(Dir, Delta);
            for (int i = 0; i < hits.Length; i++)
            {
                RaycastHit hit = hits[i];
                Collider hitCollider = hit.collider;
                // Inactive colliders and Tester or PickupItem colliders are skipped, but
                // vehicle-tagged colliders are never skipped here, even when inactive.
                bool bIgnore = (!hitCollider.gameObject.active || hitCollider.CompareTag("Tester") || hitCollider.CompareTag("PickupItem"))
                    && !hitCollider.CompareTag("NPCVehicle") && !hitCollider.CompareTag("PlayerVehicle");
                if (bIgnore)
                    continue;
                if (ProcessSpecialTrigger(hit.transform, ref Delta))
                    continue;
                // Only hits nearer than the best blocking hit so far are examined; a hit that is
                // passed through does not lower that distance.
                if (OutHitInfo.distance > hit.distance)
                {
                    ssVehicle hitVehicle = hitCollider.GetComponent<ssVehicle>();
                    ProcessCloneGhostCollision(hitVehicle as ssNPCVehicle, bGhost);
                    if (!bGhost)
                    {
                        // Normal sweep: an NPC passes through a player whose collision is off or
                        // who is a ghost, and any vehicle marked ForceNoUnityCollision is passed
                        // through. A ghost pass is counted whenever the player is a ghost.
                        // Everything else blocks.
                        if ((IsNPC() && hitCollider.CompareTag("PlayerVehicle") && (!player.EnableCollision || player.GhostMode))
                            || ForceNoUnityCollision.Value || (hitVehicle && hitVehicle.ForceNoUnityCollision.Value))
                        {
                            if (player.GhostMode)
                                GameDataStaticMgr.AddGain(BufferGainType.BGT_GHOST_PASS, 1);
                        }
                        else
                        {
                            bMoveFree = false;
                            OutHitInfo = hit;
                        }
                    }
                    else
                    {
                        // Ghost sweep: only non-vehicle obstacles that are not barrable items
                        // block, and not when either side forces no collision. Passing an NPC
                        // counts a ghost pass and shows the pass reminder once, until the UI flag
                        // is cleared.
                        if (!hitCollider.CompareTag("NPCVehicle") && !hitCollider.CompareTag("PlayerVehicle")
                            && !hitCollider.CompareTag("BarrablePickupItem") && !ForceNoUnityCollision.Value)
                        {
                            if (!hitVehicle || !hitVehicle.ForceNoUnityCollision.Value)
                            {
                                bMoveFree = false;
                                OutHitInfo = hit;
                                continue;
                            }
                        }
                        if (hitCollider.CompareTag("NPCVehicle"))
                        {
                            GameDataStaticMgr.AddGain(BufferGainType.BGT_GHOST_PASS, 1);
                            if (!UIBufferAdded.GhRemindAct && !UIBufferAdded.BigBoostAct)
                            {
                                if (MenuComponent<MenuInGame>.HasInstance)
                                    MenuComponent<MenuInGame>.Instance.RemindPassInOut(false);
                                UIBufferAdded.GhRemindAct = true;
                            }
                        }
                    }
                }
            }
        }

        // Blocked: move to the hit minus SkinWidth, then slide what is left along the hit plane.
        // Example: 2 units forward with a hit at 1.5 and skin 0.05 advance 1.45; against a normal
        // of (-0.6, 0, -0.8), only the part of the remaining 0.55 that runs along the surface is
        // kept, about (-0.26, 0, 0.20).
        if (!bMoveFree)
        {
            // Depth 2 is the deepest level that sweeps; it reports the block without further
            // slides.
            if (Depth > 1)
                return bMoveFree;

            float moveToHit = OutHitInfo.distance - SkinWidth;
            if (!Move(ref OutHitInfo, Dir, moveToHit, bGhost, Depth + 1))
                ProcessCollision(HitInfo);

            float restDelta = Delta - moveToHit;
            if (restDelta > 0f)
            {
                Vector3 slide = Dir * restDelta;
                slide -= Vector3.Dot(slide, -OutHitInfo.normal) * -OutHitInfo.normal;
                if (!Move(ref OutHitInfo, slide.normalized, slide.magnitude, bGhost, Depth + 1))
                    ProcessCollision(HitInfo);
            }
        }
        else
        {
            // Free move. A function-tile vertical path sets the height by adding the gap between
            // the curve value and the current world y, so 0.5 against y 0.2 adds 0.3; a zero curve
            // value means no adjustment. The result is scaled per axis and skipped entirely if any
            // component is NaN.
            mMovement = Delta * Dir;
            float verticalPos = VerticalMove();
            mMovement.y += verticalPos != 0f ? verticalPos - selfTransform.position.y : 0f;
            mMovement.x *= MoveScaler.x;
            mMovement.y *= MoveScaler.y;
            mMovement.z *= MoveScaler.z;
            if (!ssUtil.Vec3IsNaN(ref mMovement))
            {
                OnMove(mMovement);
                selfTransform.Translate(mMovement, Space.World);
            }
        }
        // Reset after every call, blocked or free, so a MoveScaler value affects only one move.
        MoveScaler.SetVec3(Vector3.one);
        return bMoveFree;
    }

    /// <summary>
    /// No2 mode raises the top speed by 5 percent, so 40 becomes 42.
    /// </summary>
    public float GetNo2MaxSpeed()
    {
        float maxSpeed = MaxSpeed;
        if (No2Mode)
            maxSpeed *= 1.05f;
        return maxSpeed;
    }

    /// <summary>
    /// A further 5 percent on top, so 40 gives 44.1 in No2 mode.
    /// </summary>
    public float GetAdditionAccelMaxSpeed()
    {
        return GetNo2MaxSpeed() * 1.05f;
    }

    /// <summary>
    /// Multiplier on MaxSpeed in CalcVelocity; irUpdateBalance resets it to 1 while paused.
    /// </summary>
    public float CustomSpeedCoef { get { return _customSpeedCoef.Value; } set { _customSpeedCoef.Value = value; } }

    /// <summary>
    /// Integrates forward speed from Acceleration, boost, gravity and damping, and outside item
    /// race sets lateral speed from HorizontalMove. Target jumps skip it.
    /// </summary>
    protected virtual void CalcVelocity()
    {
        if (bTargetJumping)
            return;

        float crossSpeed;
        int curSubTrack = CurrentSubTrack;
        int tarSubTrack = TargetSubTrack;

        // Paused in item race: the vehicle coasts down 20 per second to zero (30 becomes 10 after
        // one second) and keeps falling if airborne.
        if (irVehiclePaused())
        {
            float speedZ = Velocity.z;
            if (speedZ > 0f)
            {
                speedZ -= 20f * Time.deltaTime;
                speedZ = Mathf.Max(0f, speedZ);
                Velocity.z = speedZ;
            }
            if (bJumping)
                Velocity.y -= Gravity * Time.deltaTime;
            return;
        }

        // Paused: forward speed is zero, but lane changes continue at the Turn2Channel speed, or
        // else at 90 percent of the way from the minimum to the maximum crossing speed, which is
        // 16.7 with the defaults 5 and 18.
        if (mPauseVehicle)
        {
            Velocity.z = 0f;
            if (bJumping)
                Velocity.y -= Gravity * Time.deltaTime;

            if (mCrazyCrossSpeed > 0f)
                crossSpeed = mCrazyCrossSpeed;
            else
                crossSpeed = Mathf.Lerp(ChangeSubTrackMinSpeed, ChangeSubTrackMaxSpeed, 0.9f);

            if (!(bool)irItemRaceManager.Instance)
            {
                if (tarSubTrack < curSubTrack)
                    Velocity.x = -crossSpeed;
                else if (tarSubTrack > curSubTrack)
                    Velocity.x = crossSpeed;
                else
                    Velocity.x = 0f;
            }
            return;
        }

        // Effective cap this frame: MaxSpeed 40 with coefficient 1 becomes 42 in No2 mode and 50.4
        // with an item-race factor of 1.2 on top.
        float maxSpeed = MaxSpeed * CustomSpeedCoef;
        if (No2Mode)
            maxSpeed *= 1.05f;
        if ((bool)irItemRaceManager.Instance)
            maxSpeed *= irMaxSpeedFactor;

        // After a front collision, acceleration is forced to 0.1 and boosts are cleared. This
        // overrides what UpdateVelocity set, so the Damping term below is no longer balanced, and
        // the vehicle slows by about Damping per second until the timer runs out.
        if (RestCollisionStayTime > 0f)
        {
            Acceleration = 0.1f;
            AdditionAccel = 0f;
            RestCollisionStayTime -= Time.deltaTime;
            if (RestCollisionStayTime < 0f)
                RestCollisionStayTime = 0f;
        }

        // Airborne: gravity applies and boosts stay capped at 105 percent of the cap. With gas, a
        // backward speed recovers 5 per second. Speed over the cap bleeds off with the square of
        // its ratio to MaxSpeed: at 60 with MaxSpeed 40 and Damping 10, that is 10 * 1.5 * 1.5 =
        // 22.5 per second.
        if (bJumping)
        {
            Velocity.y -= Gravity * Time.deltaTime;
            if (AdditionAccel > 0f)
            {
                Acceleration += AdditionAccel;
                Velocity.z += AdditionAccel * Time.deltaTime;
                Velocity.z = Mathf.Min(Velocity.z, maxSpeed * 1.05f);
            }
            if (Velocity.z < 0f && HasGas)
                Velocity.z += 5f * Time.deltaTime;
            if (Velocity.z > maxSpeed)
            {
                float overSpeed = Mathf.Clamp(Velocity.z / MaxSpeed, 1f, 1000f);
                Velocity.z -= Damping * overSpeed * overSpeed * Time.deltaTime;
            }
        }

        // Grounded: the vehicle accelerates only while under the cap or when braking, and stops
        // exactly at the cap when accelerating.
        if (!bJumping)
        {
            if (Velocity.z < maxSpeed || Acceleration < 0f)
            {
                Velocity.z += Acceleration * Time.deltaTime;
                if (Velocity.z < maxSpeed && Acceleration > 0f)
                    Velocity.z = Mathf.Min(Velocity.z, maxSpeed);
                // Theme track forbids reversing.
                if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode)
                    Velocity.z = Mathf.Max(Velocity.z, 0f);
            }
            if (AdditionAccel > 0f)
            {
                Acceleration += AdditionAccel;
                Velocity.z += AdditionAccel * Time.deltaTime;
                Velocity.z = Mathf.Min(Velocity.z, maxSpeed * 1.05f);
            }
            // Far over the cap, speed drops 2 percent per frame.
            if (Velocity.z > maxSpeed * 1.05f + 1f)
                Velocity.z *= 0.98f;

            // Without gas, speed decays by three times itself per second. With gas, Damping scaled
            // by the over-speed ratio is removed, except during a side collision effect below
            // MaxSpeed.
            if (!HasGas)
            {
                Velocity.z -= 3f * Velocity.z * Time.deltaTime;
            }
            else if (!mBeStartSideCollisionEffect || (mBeStartSideCollisionEffect && Velocity.z > MaxSpeed))
            {
                Velocity.z -= Damping * Mathf.Clamp(Velocity.z / MaxSpeed, 1f, 1000f) * Time.deltaTime;
            }
        }

        // Outside item race, lateral speed comes only from HorizontalMove, which returns 0 here.
        if (!(bool)irItemRaceManager.Instance)
            Velocity.x = HorizontalMove();
    }

    /// <summary>
    /// Forward speed as a fraction of MaxSpeed, clamped to 0 to 1.
    /// </summary>
    protected virtual float GetChangeSubTrackSpeedRatio()
    {
        return Mathf.Clamp01(Mathf.Abs(Velocity.z) / MaxSpeed);
    }

    /// <summary>
    /// Ends a jump. The landing animation plays for hard landings or for the player, except on sea
    /// or when skipped once. Vertical speed, the jump flags and the gravity override are cleared.
    /// </summary>
    public virtual void OnLanded()
    {
        IsJumping = false;
        bInitiativeJumping = false;
        if (Velocity.y < -2f || !IsNPC())
        {
            if (horizontalMoveType != PhysicalObject.HorizontalMoveType.EHMT_Sea && !skipNextLandAnim)
                PlayAnimation("PlayerCar_Landing", 1f, 1f);
        }
        skipNextLandAnim = false;
        Velocity.y = 0f;
        PlayLandSound();
        _delegateGravity.Value = -1f;

        // A JumpCDTimer below zero means the cooldown ran out in the air, so a long jump shows the
        // high effect; either effect is hidden after one second.
        if (JumpCDTimer < 0f)
        {
            if (jumpHighInst)
                jumpHighInst.SetActiveRecursively(true);
        }
        else if (JumpNormal)
        {
            jumpNormalInst.SetActiveRecursively(true);
        }
        Invoke("StopJumpEffect", 1f);
        landThisFrame = true;
    }

    protected virtual void PlayLandSound()
    {
        PlayVehicleSound(VehicleSoundType.landingSound, false, 1f, true);
    }

    private void StopJumpEffect()
    {
        if (jumpHighInst)
            jumpHighInst.SetActiveRecursively(false);
        if (JumpNormal)
            jumpNormalInst.SetActiveRecursively(false);
    }

    /// <summary>
    /// Default land check against the flat track height. It predicts the next y and, when that is
    /// below the track while falling, trims moveY to land exactly on the track: y 0.3, moveY -0.5
    /// and track 0 give moveY -0.3. Falling more than DeadPlane below the track first resets the
    /// vehicle.
    /// </summary>
    private void _checkLand(ssVehicle vehicle, ref float moveY)
    {
        if (bJumping)
        {
            Vector3 pos = Position;
            float nextY = pos.y + moveY;
            float trackHeight = gameWorld.TrackHeight;
            float disY = nextY - trackHeight;
            if (disY < 0f && Velocity.y <= 0f)
            {
                if (disY < DeadPlane)
                    Reset(null);
                moveY = trackHeight - pos.y;
                OnLanded();
            }
        }
    }

    /// <summary>
    /// Turns Velocity into this frame's local move delta according to the control mode, and reports
    /// through bMoved whether anything should move.
    /// </summary>
    protected virtual Vector3 CalcMoveDelta(ref bool bMoved)
    {
        switch (ControlMode)
        {
            case EPlayerVehicleControlMode.PVCM_Normal:
            {
                Vector3 moveDelta = GetVelocity() * Time.deltaTime;
                if (!(bool)irItemRaceManager.Instance)
                {
                    switch (horizontalMoveType)
                    {
                        case PhysicalObject.HorizontalMoveType.EHMT_Normal:
                            CalcMoveDeltaNormal(ref moveDelta);
                            break;
                        case PhysicalObject.HorizontalMoveType.EHMT_Ice:
                        case PhysicalObject.HorizontalMoveType.EHMT_Sea:
                            CalcMoveDeltaIce(ref moveDelta);
                            break;
                        default:
                            ssLogger.LogErrorFinalDistribution("[Theme Track]unknow horizontal move type");
                            break;
                    }
                }
                // The land check may shorten the downward part of the move; a grounded vehicle
                // below Ground is then lifted back up directly.
                Vector3 pos = Position;
                mDelegateCheckLand(this, ref moveDelta.y);
                float heightAboveGround = pos.y - Ground;
                if (!bPrepareDestroied && !bJumping && !_InInclineState && heightAboveGround < 0f)
                    selfTransform.Translate(new Vector3(0f, -heightAboveGround, 0f));
                bMoved = true;
                return moveDelta;
            }
            // Drift follows root motion: rotation and forward speed come from the corner
            // animation, x and z come from its position delta, and only y comes from Velocity.
            case EPlayerVehicleControlMode.PVCM_Drift:
            {
                selfTransform.localEulerAngles += rootMotion.DeltaEuler;
                Velocity.z = rootMotion.Speed;
                Vector3 moveDelta = GetVelocity() * Time.deltaTime;
                Vector3 rootDelta = rootMotion.DeltaPosition;
                moveDelta.x = rootDelta.x;
                moveDelta.z = rootDelta.z;
                mDelegateCheckLand(this, ref moveDelta.y);
                bMoved = true;
                return moveDelta;
            }
            // Flying and concentrate fire keep x within plus or minus 10, so from x 9 a step of 2
            // becomes 1.
            case EPlayerVehicleControlMode.PVCM_FLY:
            case EPlayerVehicleControlMode.PVCM_ConcentrateFire:
            {
                Vector3 moveDelta = GetVelocity() * Time.deltaTime;
                float curX = Position.x;
                float nextX = moveDelta.x + curX;
                if (nextX > 10f)
                    moveDelta.x = 10f - curX;
                else if (nextX < -10f)
                    moveDelta.x = -10f - curX;
                bMoved = true;
                return moveDelta;
            }
            // CircleCorner and NoMove are not moved here; Move is still called with a zero delta.
            default:
                bMoved = false;
                return ssUtil.ZeroVect;
        }
    }

    /// <summary>
    /// Stops a lane change exactly on its target lane. The target x is clamped to the track bounds,
    /// marking a side hit when clamped, and a step that would overshoot is shortened: going from
    /// lane 0 to 1 at x 4.8 with a step of 0.5, the step becomes 0.2.
    /// </summary>
    private void CalcMoveDeltaNormal(ref Vector3 _moveDelta)
    {
        int tarSubTrack = TargetSubTrack;
        int curSubTrack = CurrentSubTrack;
        if (tarSubTrack != curSubTrack)
        {
            float tarX = tarSubTrack * SubTrackWidth;
            float nextX = Position.x + _moveDelta.x;
            if (tarX > TrackRight)
            {
                bCollidingRightSide = true;
                tarX = TrackRight;
            }
            else if (tarX < TrackLeft)
            {
                bCollidingLeftSide = true;
                tarX = TrackLeft;
            }
            bool passLeft = tarSubTrack < curSubTrack && nextX < tarX;
            bool passRight = tarSubTrack > curSubTrack && nextX > tarX;
            if (passLeft || passRight)
                _moveDelta.x += tarX - nextX;
        }
    }

    /// <summary>
    /// On ice and sea the vehicle steers freely, so only the track bounds limit x, and only when
    /// clamping is on.
    /// </summary>
    protected virtual void CalcMoveDeltaIce(ref Vector3 _moveDelta)
    {
        if (clampInTrack.Value)
        {
            float nextX = Position.x + _moveDelta.x;
            if (nextX > TrackRight)
                nextX = TrackRight;
            else if (nextX < TrackLeft)
                nextX = TrackLeft;
            _moveDelta.x = nextX - Position.x;
        }
    }

    /// <summary>
    /// Marks which side was hit for the side effect. In item race, speed above the config's
    /// friction speed is pulled toward it, and the player reports the friction to stats.
    /// </summary>
    public virtual void OnColideWithRoadSide(bool bLeftSide)
    {
        if (bLeftSide)
            bCollidingLeftSide = true;
        else
            bCollidingRightSide = true;

        if ((bool)irItemRaceManager.Instance)
        {
            if (Velocity.z > m_irVehicleCfg.FrictionSpeed)
                Velocity.z = Mathf.Lerp(Velocity.z, m_irVehicleCfg.FrictionSpeed, m_irVehicleCfg.FrictionSpeedLerp);
            if (!IsNPC())
                irStatMgr.Instance.OnHostFriction();
        }
    }

    /// <summary>
    /// Point on the middle lane level with the vehicle: on the middle radius in a circle corner,
    /// otherwise at x 0.
    /// </summary>
    public Vector3 GetMidRoadPos()
    {
        if (ControlMode == EPlayerVehicleControlMode.PVCM_CircleCorner)
        {
            Vector3 dir = transform.position - circleCornerInfo.CornerCenter.position;
            return circleCornerInfo.CornerCenter.position + dir.normalized * circleCornerInfo.MiddleTrackLength;
        }
        Vector3 pos = Position;
        pos.x = 0f;
        return pos;
    }

    protected virtual void OnMove(Vector3 MoveDelta)
    {
    }

    /// <summary>
    /// Chooses the post-move steering by item race first and then by surface type, which stays
    /// frozen at its takeoff value while jumping.
    /// </summary>
    protected void PostMove()
    {
        if ((bool)irItemRaceManager.Instance)
        {
            irPostMove();
            if (bJumping && bNeedPitch)
                DestPitch = -Mathf.Sign(Velocity.y) * JumpPitch * Mathf.Min(Mathf.Abs(Velocity.y) / JumpSpeed, 1f);
            else
                DestPitch = 0f;
        }
        else if (horizontalMoveType == PhysicalObject.HorizontalMoveType.EHMT_Normal)
        {
            PostMoveNormal();
        }
        else if (horizontalMoveType == PhysicalObject.HorizontalMoveType.EHMT_Ice)
        {
            PostMoveIce();
        }
        else if (horizontalMoveType == PhysicalObject.HorizontalMoveType.EHMT_Sea)
        {
            PostMoveSea();
        }
    }

    /// <summary>
    /// Turns the mesh during a lane change and snaps x to the lane when the change is done. Yaw
    /// speed is set to the normal value every frame.
    /// </summary>
    protected virtual void PostMoveNormal()
    {
        ResetZawNotInFlyStatus();
        int tarSubTrack = TargetSubTrack;
        int curSubTrack = CurrentSubTrack;
        Vector3 pos = Position;
        YawSpeed = cYawSpeedNormal;

        if (tarSubTrack != curSubTrack)
        {
            // A target beyond the lane limit can only come from TurnLeft or TurnRight, which do
            // not clamp. While the input is still held, the mesh keeps turning toward the wall;
            // otherwise the change is cancelled and x snaps back to the current lane.
            if (Mathf.Abs(tarSubTrack) > ssTrackManager.TrackWidth)
            {
                if (tarSubTrack > TrackRight / 5f && bWant2TurnRight)
                {
                    SetLaneChangeRotation(GetLaneChangeTurningAngle());
                }
                else if (tarSubTrack < -TrackLeft / 5f && bWant2TurnLeft)
                {
                    SetLaneChangeRotation(-GetLaneChangeTurningAngle());
                }
                else
                {
                    TargetSubTrack = curSubTrack;
                    Velocity.x = 0f;
                    pos.x = curSubTrack * SubTrackWidth;
                    Position = pos;
                }
            }
            else
            {
                float curX = curSubTrack * SubTrackWidth;
                float tarX = tarSubTrack * SubTrackWidth;
                // Reaching the target within 0.01 finishes the change. A target beyond the track
                // bounds is cancelled by moving one lane width back from it.
                bool reachedRight = tarSubTrack > curSubTrack && pos.x > tarX - 0.01f;
                bool reachedLeft = tarSubTrack < curSubTrack && pos.x < tarX + 0.01f;
                bool outOfRight = tarSubTrack > curSubTrack && tarX > TrackRight;
                bool outOfLeft = tarSubTrack < curSubTrack && tarX < TrackLeft;

                if (reachedRight || reachedLeft)
                {
                    pos.x = tarX;
                    Position = pos;
                    CurrentSubTrack = tarSubTrack;
                    Velocity.x = 0f;
                    TurnStatus = 0;
                }
                else if (outOfRight || outOfLeft)
                {
                    if (outOfRight)
                        pos.x = tarX - SubTrackWidth;
                    else
                        pos.x = tarX + SubTrackWidth;
                    Position = pos;
                    TargetSubTrack = curSubTrack;
                    Velocity.x = 0f;
                    TurnStatus = 0;
                }
                else
                {
                    // Mid-change: yaw scales with how far the vehicle has left the start lane and
                    // how close it is to the end lane, each factor reaching full at one fifth of a
                    // lane width; with width 5, 0.5 units out gives 0.5. MaxTurningAngle keeps the
                    // largest leave factor, and holding the input on the ground keeps full angle
                    // until arrival.
                    float turnAngle = tarSubTrack > curSubTrack ? GetLaneChangeTurningAngle() : -GetLaneChangeTurningAngle();
                    float leaveFactor = Mathf.Min(1f, Mathf.Abs(curX - pos.x) / SubTrackWidth * 5f);
                    float arriveFactor = Mathf.Min(1f, Mathf.Abs(tarX - pos.x) / SubTrackWidth * 5f);
                    MaxTurningAngle = Mathf.Max(MaxTurningAngle, leaveFactor);
                    leaveFactor = MaxTurningAngle;
                    bool keepTurnRight = tarSubTrack > curSubTrack && bWant2TurnRight;
                    bool keepTurnLeft = tarSubTrack < curSubTrack && bWant2TurnLeft;
                    if ((keepTurnRight || keepTurnLeft) && !bJumping)
                        arriveFactor = leaveFactor;
                    SetLaneChangeRotation(turnAngle * Mathf.Min(leaveFactor, arriveFactor));
                }
            }
        }
        else
        {
            // No lane change: the vehicle points straight ahead, and in Normal mode x is pinned to
            // the lane center.
            SetLaneChangeRotation(0f);
            if (ControlMode == EPlayerVehicleControlMode.PVCM_Normal)
            {
                pos.x = curSubTrack * SubTrackWidth;
                Position = pos;
            }
        }

        // Airborne pitch is opposite in sign to vertical speed and proportional to it: with
        // JumpPitch 10 and JumpSpeed 20, a vertical speed of 10 gives -5 rising and 5 falling at
        // the same rate.
        if (bJumping && bNeedPitch)
            DestPitch = -Mathf.Sign(Velocity.y) * JumpPitch * Mathf.Min(Mathf.Abs(Velocity.y) / JumpSpeed, 1f);
        else
            DestPitch = 0f;
    }

    /// <summary>
    /// Sea handling: lanes are re-derived from x every frame, input sets yaw and an opposite roll
    /// of 20, and pitch follows the vehicle's height so it bobs.
    /// </summary>
    protected virtual void PostMoveSea()
    {
        ResetSubTrack();
        Vector3 pos = Position;
        int turnDir = 0;
        if (bWant2TurnLeft)
            turnDir = -1;
        else if (bWant2TurnRight)
            turnDir = 1;

        YawSpeed = bJumping ? cYawSpeedSeaJump : cYawSpeedSea;
        DestYaw = turnDir * GetLaneChangeTurningAngle();
        DestZaw = -turnDir * 20;

        // At the edge, heading outward reverses the yaw and marks the side hit.
        if (Mathf.Abs(pos.x) >= ssTrackManager.TrackWidth * 5f && DestYaw * Velocity.x > 0f)
        {
            DestYaw *= -1f;
            if (Velocity.x < 0f)
                bCollidingLeftSide = true;
            else
                bCollidingRightSide = true;
        }

        // Lerp clamps its factor. Below -0.7, pitch is mapped from heights between -1.4 and -0.7,
        // so y -1.05 gives a DestPitch of 1.5. Above it, pitch is mapped from heights between -0.7
        // and 0.3, so y -0.2 gives -10.
        if (!bJumping)
        {
            if (pos.y < -0.7)
                DestPitch = -Mathf.Lerp(-10f, 7f, (pos.y + 1.4f) / 0.7f);
            else
                DestPitch = -Mathf.Lerp(5f, 15f, pos.y + 0.7f);
        }
    }

    /// <summary>
    /// Ice handling: lanes follow x, and roll is reset unless a wall knock is running. Reaching the
    /// edge starts the wall knock. Otherwise steering yaws three times the lane-change angle, at a
    /// speed that grows with how long the input is held.
    /// </summary>
    protected virtual void PostMoveIce()
    {
        if (!knockingWall)
            ResetZawNotInFlyStatus();
        ResetSubTrack();
        Vector3 pos = Position;

        if (Mathf.Abs(pos.x) >= ssTrackManager.TrackWidth * 5f)
        {
            if (!knockingWall)
                StartCoroutine(StartKnockWall());
        }
        else
        {
            float turnAngle = 0f;
            YawSpeed = cYawSpeedIce;
            if (bWant2TurnLeft)
            {
                YawSpeed = CalcYawSpeedIce(turnRightTime, turnLeftTime);
                turnAngle = -GetLaneChangeTurningAngle() * 3f;
            }
            else if (bWant2TurnRight)
            {
                YawSpeed = CalcYawSpeedIce(turnLeftTime, turnRightTime);
                turnAngle = GetLaneChangeTurningAngle() * 3f;
            }
            SetLaneChangeRotation(turnAngle);
        }

        if (bJumping && bNeedPitch)
            DestPitch = -Mathf.Sign(Velocity.y) * JumpPitch * Mathf.Min(Mathf.Abs(Velocity.y) / JumpSpeed, 1f);
        else
            DestPitch = 0f;
    }

    /// <summary>
    /// Zeroes the other direction's hold time, evaluates the tile's rotation curve at this
    /// direction's hold time, then advances that time. Without a tile effect the normal yaw speed
    /// is returned; with one but no curve, the result is 0.
    /// </summary>
    protected float CalcYawSpeedIce(FloatCrypto _disable, FloatCrypto _enable)
    {
        float yawSpeed = 0f;
        _disable.Value = 0f;
        if (functionTileEffect)
        {
            AnimationCurve speedCurve = functionTileEffect.RotationSpeedCurve;
            if (speedCurve != null)
                yawSpeed = speedCurve.Evaluate(_enable.Value);
        }
        else
        {
            yawSpeed = cYawSpeedNormal;
        }
        _enable.Value += Time.deltaTime;
        return yawSpeed;
    }

    protected virtual void ResetZawNotInFlyStatus()
    {
        DestZaw = 0f;
    }

    protected virtual float GetLaneChangeTurningAngle()
    {
        return LaneChangeTurningAngle;
    }

    protected virtual void SetLaneChangeRotation(float _angle)
    {
        DestYaw = _angle;
    }

    /// <summary>
    /// Raises at most one side effect per frame, right before left, and clears the flag it used.
    /// With neither flag set, the effect is stopped.
    /// </summary>
    protected virtual void NoCollisionProcess()
    {
        if (bCollidingRightSide)
        {
            ActiveSideCollisionEffect(RightCollisionSocket);
            bCollidingRightSide = false;
        }
        else if (bCollidingLeftSide)
        {
            ActiveSideCollisionEffect(LeftCollisionSocket);
            bCollidingLeftSide = false;
        }
        else
        {
            StopSideCollisionEffect(false);
        }
    }

    /// <summary>
    /// One-dimensional elastic collision result for body 0. Equal masses swap speeds, so 30 against
    /// 10 gives 10. In theme track the other mass counts at 20 percent, so the same hit gives (0.8
    /// * 30 + 0.4 * 10) / 1.2 = 23.3.
    /// </summary>
    protected float CaculateVelocity(float V0, float Mass0, float V1, float Mass1)
    {
        if (ssGameWorld.Instance && ssGameWorld.Instance.IsInThemeTrackMode)
            Mass1 *= 0.2f;
        return ((Mass0 - Mass1) * V0 + 2f * Mass1 * V1) / (Mass0 + Mass1);
    }

    /// <summary>
    /// Head-on response. Between two NPCs, or for the player hitting a vehicle that is not
    /// drifting, speed comes from CaculateVelocity with the other mass scaled by Bounciness and is
    /// clamped between CollisionSpeed and 1.1 times MaxSpeed; the bounce is pushed onto the other
    /// vehicle. An NPC hitting the player takes the bounce alone. A present NPC is destroyed
    /// without breaking the combo. Returns whether the move is blocked.
    /// </summary>
    protected virtual bool ProcessFrontCollision(ssVehicle OtherVehicle, Vector3 hitNormal, bool bothNPC, ref bool bDestroyNPCVehicle, ref bool canBreakCombo)
    {
        bool bBlocked = false;
        if (bothNPC)
        {
            Vector3 bounce = hitNormal * Velocity.magnitude * Bounciness;
            float otherMass = OtherVehicle.Mass * Bounciness;
            float newSpeedZ = CaculateVelocity(Velocity.z, Mass, OtherVehicle.Velocity.z, otherMass);
            Velocity.z = Mathf.Clamp(newSpeedZ, CollisionSpeed, MaxSpeed * 1.1f);
            Velocity.x += bounce.x;
            OtherVehicle.SetVelocity(OtherVehicle.GetVelocity() - bounce);
        }
        else if (IsNPC())
        {
            // An NPC hitting the player rebounds along the hit normal at its current speed times
            // Bounciness.
            SetVelocity(hitNormal * Velocity.magnitude * Bounciness);
            if (OtherVehicle.IsNPC())
                OtherVehicle.SetVelocity(GetVelocity() * (1f - Mass / OtherVehicle.Mass));
        }
        else if (!OtherVehicle.DriftStatus)
        {
            PresentNPC present = OtherVehicle as PresentNPC;
            if (present != null)
            {
                bDestroyNPCVehicle = true;
                canBreakCombo = false;
            }
            else
            {
                bBlocked = true;
                Vector3 bounce = hitNormal * Velocity.magnitude * Bounciness;
                float otherMass = OtherVehicle.Mass * Bounciness;
                float oldSpeedZ = Velocity.z;
                float newSpeedZ = CaculateVelocity(Velocity.z, Mass * 1f, OtherVehicle.Velocity.z, otherMass);
                Velocity.z = Mathf.Clamp(newSpeedZ, CollisionSpeed, MaxSpeed * 1.1f);
                Velocity.x += bounce.x;

                // Slowdown ratio in thousandths, kept for stats: slowing from 40 to 30 records
                // 1333.
                int speedDebuff = (int)(oldSpeedZ / Velocity.z * 1000f);
                if (GameDataStaticMgr.iSpeedDebuffMax < speedDebuff)
                    GameDataStaticMgr.iSpeedDebuffMax = speedDebuff;
                if (GameDataStaticMgr.iSpeedDebuffMin > speedDebuff)
                    GameDataStaticMgr.iSpeedDebuffMin = speedDebuff;

                if (!_InInclineState)
                    Velocity.y += bounce.y;

                // Stay time scales with the mass ratio times Bounciness, capped at 1:
                // MaxCollisionStayTime 1, other mass 2, own mass 4 and Bounciness 0.5 give 0.25
                // seconds.
                RestCollisionStayTime = MaxCollisionStayTime * Mathf.Clamp01(OtherVehicle.Mass / (Mass * 1f) * Bounciness);
                CollisionStayStartTime = Time.time;
                OtherVehicle.SetVelocity(OtherVehicle.GetVelocity() - bounce);
                // Any wind acceleration buffer ends on impact.
                ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_WINDACCEL);
            }
        }

        if (canBreakCombo)
        {
            // Shake plays only when the mesh is level. Its weight rises with speed as (speed /
            // 350) to the power 0.3, so 35 gives about 0.5.
            if (Mathf.Abs(meshWithAnimTrans.eulerAngles.x) < 0.001f)
            {
                float shakeWeight = Mathf.Min(1f, Mathf.Abs(Velocity.z / 350f));
                shakeWeight = Mathf.Pow(shakeWeight, 0.3f);
                if (EnableCollsionShake)
                    PlayAnimation("PlayerCar_CollsionShake", shakeWeight, 1f);
                if (OtherVehicle.EnableCollsionShake)
                    OtherVehicle.PlayAnimation("PlayerCar_CollsionShake", shakeWeight, 1f);
            }
        }
        return bBlocked;
    }

    /// <summary>
    /// Reacts to a blocking hit and returns whether the vehicle stays blocked. The normal is first
    /// brought into the Compass's local space so that the axis tests in GetCollisionDir line up
    /// with the track.
    /// </summary>
    protected virtual bool ProcessCollision(RaycastHit HitInfo)
    {
        HitInfo.normal = gameWorld.Compass.InverseTransformDirection(HitInfo.normal);
        Transform hitTrans = HitInfo.transform;
        bool bBlocked = false;
        bool bDestroyNPCVehicle = false;
        bool canBreakCombo = true;

        // Vehicle hits are ignored in item race. Otherwise nothing happens when either side has
        // collision off or both are ghosts.
        if (hitTrans.CompareTag("NPCVehicle") || hitTrans.CompareTag("PlayerVehicle"))
        {
            if (!(bool)irItemRaceManager.Instance)
            {
                ssVehicle otherVehicle = hitTrans.GetComponent<ssVehicle>();
                if (!otherVehicle)
                    return false;
                if (!EnableCollision || !otherVehicle.EnableCollision || (mGhostMode && otherVehicle.GhostMode))
                    return false;

                // Shields, protection or monster-truck protection on this vehicle, or protection
                // on the other one, turn the hit into a plain hand-off to CollidedBy.
                bool bCanCollide = !bHasMonsterTrunk && !bHasShield && !BeProtectedState && !otherVehicle.BeProtectedState;
                bool bothNPC = IsNPC() && otherVehicle.IsNPC();
                if (bCanCollide)
                {
                    Direction dir = GetCollisionDir(HitInfo);
                    switch (dir)
                    {
                        case Direction.Front:
                            bBlocked = ProcessFrontCollision(otherVehicle, HitInfo.normal, bothNPC, ref bDestroyNPCVehicle, ref canBreakCombo);
                            break;
                        case Direction.Left:
                        case Direction.Right:
                            // Two NPCs touching side by side step away from each other; an
                            // obstacle on the left makes the vehicle turn right.
                            if (bothNPC && !DriftStatus)
                            {
                                if (dir == Direction.Left)
                                    TurnRight();
                                else
                                    TurnLeft();
                                bBlocked = true;
                            }
                            else if (bRobotForm)
                            {
                                // In robot form, a side hit destroys an NPC that is on the main
                                // track and plays the matching destroy animation.
                                if (ssGameWorld.IsInSideTrack(otherVehicle.Position.x) == 0)
                                {
                                    canBreakCombo = false;
                                    bDestroyNPCVehicle = true;
                                    GameDataStaticMgr.TransformConeringCount.Value++;
                                }
                                ssTransformVehicle transformVehicle = this as ssTransformVehicle;
                                if (transformVehicle)
                                {
                                    if (dir == Direction.Left)
                                        transformVehicle.SetTransformState(TransformAnimType.TR_DESTORYCAR_LEFT, false, false, string.Empty, 0f);
                                    else if (dir == Direction.Right)
                                        transformVehicle.SetTransformState(TransformAnimType.TR_DESTORYCAR_RIGHT, false, false, string.Empty, 0f);
                                    if (!IsNPC() && ssAudioManager.Instance != null)
                                        ssAudioManager.Instance.playEffect(SoundEffectType.impact, Position, false);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }

                // A destroyed NPC blocks only when the combo may break; otherwise the other
                // vehicle decides through CollidedBy, which returns false here.
                if (bDestroyNPCVehicle)
                {
                    if (canBreakCombo)
                        bBlocked = true;
                    (otherVehicle as ssNPCVehicle).DestroyNPCCar(2f, true, true, DestroyType.EDT_NORMAL, false);
                }
                else
                {
                    bBlocked |= otherVehicle.CollidedBy(this, HitInfo);
                }
            }
        }
        else if (hitTrans.CompareTag("Rock"))
        {
            // NPCs crack a rock that has not crashed yet.
            RockFallingEffect rock = hitTrans.parent.GetComponent<RockFallingEffect>();
            if (rock != null && IsNPC() && !rock.BCrashed)
                rock.EnableSplitRock(this);
        }
        else if (hitTrans.CompareTag("BarrablePickupItem"))
        {
            // Barrier items: protection consumes the anti-collision buffer, and the item is then
            // picked up. Without protection, a front, back or side hit picks up a barrier and
            // blocks, stopping an NPC or slowing the player by the barrier's coefficient (0.6
            // without one). Landing on an item from above picks it up without blocking.
            bool bCanCollide = !bHasMonsterTrunk && !bHasShield && !BeProtectedState;
            if (BeProtectedState)
                gameWorld.BufferMgr.DeActiveBuffer(EBufferType.EBT_ANTICOLLISION);

            if (bCanCollide)
            {
                Direction dir = GetCollisionDir(HitInfo);
                switch (dir)
                {
                    case Direction.Front:
                    case Direction.Back:
                    case Direction.Left:
                    case Direction.Right:
                    {
                        BarrierBig barrier = hitTrans.GetComponent<BarrierBig>();
                        if (barrier != null)
                            PickUpItem(barrier);
                        bBlocked = true;
                        if (IsNPC())
                        {
                            SetVelocity(ssUtil.ZeroVect);
                        }
                        else
                        {
                            if (barrier != null)
                                Velocity.z *= barrier.DecelCoef;
                            else
                                Velocity.z *= 0.6f;
                            PlayAnimation("PlayerCar_CollsionShake", 1f, 1f);
                        }
                        break;
                    }
                    case Direction.Bottom:
                    {
                        ssPickupItem item = hitTrans.GetComponent<ssPickupItem>();
                        PickUpItem(item);
                        bBlocked = false;
                        break;
                    }
                    default:
                        break;
                }
            }
            else
            {
                ssPickupItem item = hitTrans.GetComponent<ssPickupItem>();
                PickUpItem(item);
            }
        }
        return bBlocked;
    }

    public virtual bool CollidedBy(ssVehicle Vehicle, RaycastHit HitInfo)
    {
        return false;
    }

    /// <summary>
    /// Direction of the obstacle from the hit normal in track space; a dot product above 0.99 means
    /// within about 8.1 degrees of an axis. A normal pointing back means the obstacle is in front,
    /// and one pointing left means the obstacle is on the right.
    /// </summary>
    protected Direction GetCollisionDir(RaycastHit HitInfo)
    {
        if (Vector3.Dot(HitInfo.normal, Vector3.back) > 0.99f)
            return Direction.Front;
        if (Vector3.Dot(HitInfo.normal, Vector3.left) > 0.99f)
            return Direction.Right;
        if (Vector3.Dot(HitInfo.normal, Vector3.right) > 0.99f)
            return Direction.Left;
        if (Vector3.Dot(HitInfo.normal, Vector3.up) > 0.99f)
            return Direction.Bottom;
        return Direction.Back;
    }

    /// <summary>
    /// Scripted lane change: clears steering input, clamps the target to the lane limit (5 becomes
    /// 2 with a limit of 2), stores the crossing speed and sets TurnStatus from the direction.
    /// </summary>
    public void Turn2Channel(int TargetChannel, float TurnSpeed = 0)
    {
        bWant2TurnLeft = false;
        bWant2TurnRight = false;
        TargetSubTrack = Mathf.Clamp(TargetChannel, -ssTrackManager.TrackWidth, ssTrackManager.TrackWidth);
        mCrazyCrossSpeed = TurnSpeed;
        int diff = TargetSubTrack - CurrentSubTrack;
        if (diff > 0)
            TurnStatus = 1;
        else if (diff < 0)
            TurnStatus = -1;
        else
            TurnStatus = 0;
    }

    /// <summary>
    /// Changes the target without starting a new turn. If the requested lane is the current one
    /// while the vehicle is heading elsewhere, the two lanes are swapped first: going from lane 0
    /// toward 1, a request for 0 makes the vehicle come back from 1 to 0.
    /// </summary>
    public void Turn2ChannelNoShake(int TargetChannel)
    {
        int channel = Mathf.Clamp(TargetChannel, -ssTrackManager.TrackWidth, ssTrackManager.TrackWidth);
        if (channel == CurrentSubTrack)
            SwapCurTarSubTrack();
        TargetSubTrack = channel;
    }

    /// <summary>
    /// Ends a lane change, either on the lane nearest to x or back on the current lane, and clears
    /// the scripted speed.
    /// </summary>
    public void StopTurnChannel(bool resetTarget)
    {
        if (resetTarget)
            TargetSubTrack = ClosestSubTrack;
        else
            TargetSubTrack = CurrentSubTrack;
        mCrazyCrossSpeed = 0f;
        TurnStatus = 0;
    }

    /// <summary>
    /// When idle, the target becomes the next lane to the left. When heading right, the change is
    /// reversed by swapping, so going from 0 toward 1 the vehicle goes from 1 back to 0. When
    /// already heading left, nothing changes, so holding left does not queue lanes. The decrement
    /// is not clamped; PostMoveNormal handles targets beyond the limit.
    /// </summary>
    public void TurnLeft()
    {
        TurnStatus = -1;
        if (TargetSubTrack == CurrentSubTrack)
            TargetSubTrack--;
        else if (TargetSubTrack > CurrentSubTrack)
            SwapCurTarSubTrack();
    }

    public void TurnRight()
    {
        TurnStatus = 1;
        if (TargetSubTrack == CurrentSubTrack)
            TargetSubTrack++;
        else if (TargetSubTrack < CurrentSubTrack)
            SwapCurTarSubTrack();
    }

    /// <summary>
    /// Reverses a lane change in progress; the turning angle restarts from zero.
    /// </summary>
    protected virtual void SwapCurTarSubTrack()
    {
        int tarSubTrack = TargetSubTrack;
        TargetSubTrack = CurrentSubTrack;
        CurrentSubTrack = tarSubTrack;
        MaxTurningAngle = 0f;
    }

    protected bool bCanTurn
    {
        // Grounded vehicles may always turn; airborne ones only within JumpTurnTime of a jump they
        // started themselves.
        get { return !bJumping || (bInitiativeJumping && Time.time - InitiativeJumpStartTime < JumpTurnTime); }
    }
    #endregion

	/// <summary>
	/// Set by OnLanded during the move and cleared at the start of Update.
	/// </summary>
	private bool landThisFrame = false;
	
	private BoolCrypto _bOutOfControl = new BoolCrypto(false);
	/// <summary>
	/// While set, ProcessControl still gathers input but applies no turn or jump and does not count
	/// down the jump cooldown.
	/// </summary>
	public bool bOutOfControl
	{
		get
		{
			return _bOutOfControl.Value;
		}
		set
		{
			_bOutOfControl.Value = value;
		}
	}
	private BoolCrypto _bCanJump = new BoolCrypto(true);
	public bool bCanJump
	{
		get
		{
			return _bCanJump.Value;
		}
		set
		{
			_bCanJump.Value = value;
		}
	}

    /// <summary>
    /// Reads input for the frame: the want flags are cleared, ProcessControlImpl sets them, and
    /// then turns and jumps are applied.
    /// </summary>
    protected virtual void ProcessControl()
    {
        bWant2TurnLeft = false;
        bWant2TurnRight = false;
        bWant2Jump = false;
        ProcessControlImpl();
        if (bOutOfControl)
            return;

        if (bWant2TurnLeft && bCanTurn)
        {
            TurnLeft();
            // A turn closes the post-jump turn window, so each jump allows at most one turn.
            InitiativeJumpStartTime = float.MinValue;
        }
        else if (bWant2TurnRight && bCanTurn)
        {
            TurnRight();
            InitiativeJumpStartTime = float.MinValue;
        }
        else
        {
            bWant2TurnLeft = false;
            bWant2TurnRight = false;
            MaxTurningAngle = 0f;
        }

        // The cooldown keeps counting below zero; OnLanded uses a negative value to pick the high
        // landing effect.
        JumpCDTimer -= Time.deltaTime;
        if (bWant2Jump && bCanJump)
            Jump();
    }

    protected virtual void ProcessControlImpl()
    {
    }

	#region TargetThemeTrackJump
	
	/// <summary>
	/// Jumps made without gas; Jump refuses once this count reaches 3.
	/// </summary>
	private IntCrypto _NoOilJumpCount = new IntCrypto(0);
	protected int NoOilJumpCount
	{
		get{return _NoOilJumpCount.Value;}
		
		set{_NoOilJumpCount.Value = value;}
	}

    /// <summary>
    /// Starts a jump when jumping is enabled, the cooldown is nearly over, the vehicle is grounded
    /// and the no-gas jump limit has not been reached. The surface type is frozen before IsJumping
    /// is set, so the airborne handling matches the takeoff surface.
    /// </summary>
    public virtual void Jump()
    {
        if (mEnableJump && JumpCDTimer < 0.01f && !bJumping && NoOilJumpCount < 3)
        {
            if (!mGasStatus && !No2Mode && !ssPlayerVehicle.InAwardLevelStatus)
                NoOilJumpCount++;
            GameDataStaticMgr.totalJumpCount++;
            Velocity.y += JumpSpeed;
            cachedJumpMoveType = horizontalMoveType;
            IsJumping = true;
            bInitiativeJumping = true;
            InitiativeJumpStartTime = Time.time;
            JumpCDTimer = JumpCD;

            // Clip names containing JumpShake are collected from VehicleAnimation on the first
            // jump, and one of them is chosen at random each time.
            if (animJumpName.Count <= 0)
            {
                foreach (AnimationState state in VehicleAnimation)
                {
                    if (state.clip.name.Contains("JumpShake"))
                        animJumpName.Add(state.clip.name);
                }
            }
            if (animJumpName.Count > 0)
            {
                int animIndex = UnityEngine.Random.Range(0, animJumpName.Count);
                PlayAnimation(animJumpName[animIndex].ToString(), 1f, 1f);
            }
            PlayVehicleSound(VehicleSoundType.jumpSound, false, 1f, true);
        }
    }
	
	private BoolCrypto _bInTargetInclinePlane = new BoolCrypto(false);
	/// <summary>
	/// Every write is logged.
	/// </summary>
	public bool bInTargetInclinePlane
	{
		get{ return _bInTargetInclinePlane.Value; }
		set
		{
			_bInTargetInclinePlane.Value = value;
			ssLogger.Log("_bInTargetInclinePlane = " + _bInTargetInclinePlane.Value);
		}
	}
	
	private AnimationCurve TargetJumpHightCurve = null;
	private AnimationCurve TargetJumpTimeCurve = null;
	
	private Vector3 TargetJumpingScrPos = Vector3.zero;
	private Vector3 TargetJumpingTargetPos = Vector3.zero;
	
	private FloatCrypto StartTargetJumpTime = new FloatCrypto(0);
	private FloatCrypto TotalTargetJumpTime = new FloatCrypto(0);

	private TARGETJUMPTYPE TargetJumpType;
	private string TargetJumpAnimName = string.Empty;
	
	private BoolCrypto _bTargetJumping = new BoolCrypto(false);
	public bool bTargetJumping
	{
		get { return this._bTargetJumping.Value; }
		set { this._bTargetJumping.Value = value; }
	}
	
	/// <summary>
	/// Starts a scripted jump to TargetPos. It adds a shield, takes control away, remembers the
	/// control mode for ExitTargetJumping and switches to fly mode. The duration is the forward
	/// distance over the forward speed, so 60 units ahead at 30 gives 2 seconds; forward speed must
	/// be nonzero. Position, height and time scale then come from the curves in
	/// UpdateTargetJumping.
	/// </summary>
	public void EnterTargetJumping(AnimationCurve HightCurve, Vector3 TargetPos, AnimationCurve TimeScaleCurve, TARGETJUMPTYPE JumpType = TARGETJUMPTYPE.None,string AnimName = "")
	{
		
		this.bHasShield = true;
		this.bOutOfControl = true;
		EnterControlMode = ControlMode;
		this.ControlMode  = EPlayerVehicleControlMode.PVCM_FLY;

		this.bTargetJumping = true;
		// In the award level the shadow is left as it is.
		if(!AwardLevelMgr.bInAwardLevelState)
		{
			this.fakeShadow.IsJumping = true;
		}
		
		this.TargetJumpingScrPos = this.Position;
		this.TargetJumpingTargetPos = TargetPos;
		this.StartTargetJumpTime.Value = (float)GameDataStaticMgr.SinceLevelStartMilliSeconds / 1000f;
		this.TotalTargetJumpTime.Value = (TargetPos.z - this.Position.z) / this.Velocity.z;
		this.TargetJumpHightCurve = HightCurve;
		this.TargetJumpTimeCurve = TimeScaleCurve;
		this.TargetJumpType = JumpType;
		this.TargetJumpAnimName = AnimName;

		ssLogger.Log("EnterTargetJumping >>>>> JumpType = " + JumpType + " , TargetJumpingScrPos = " + this.TargetJumpingScrPos + " , TargetJumpingTargetPos = " + this.TargetJumpingTargetPos);

	}

	/// <summary>
	/// Moves the vehicle along the scripted jump using the level clock. Progress is elapsed time
	/// over the total; x and z are interpolated, y is taken straight from the height curve when
	/// there is one, and the time-scale curve sets the game speed. Progress beyond 1 ends the jump.
	/// The player also sweeps its pickup tester along the step to collect items.
	/// </summary>
	private void UpdateTargetJumping()
	{
		if (bTargetJumping && !ssGame.Paused)
		{
			float now = (float)GameDataStaticMgr.SinceLevelStartMilliSeconds / 1000f;
			float progress = (now - StartTargetJumpTime.Value) / TotalTargetJumpTime.Value;
			if (progress > 1f)
			{
				ExitTargetJumping(true);
			}
			else
			{
				Vector3 newPos = Vector3.Lerp(TargetJumpingScrPos, TargetJumpingTargetPos, progress);
				if (TargetJumpHightCurve != null)
				{
					newPos.y = TargetJumpHightCurve.Evaluate(progress);
				}
				if (TargetJumpTimeCurve != null)
				{
					ssUtil.SetGameTimeScale(TargetJumpTimeCurve.Evaluate(progress));
				}
				Vector3 moveDelta = newPos - Position;
				Position = newPos;
				SyncAllColliders();
				ProcessMove(moveDelta);

				if (!IsNPC())
				{
					RaycastHit[] hits = this.PickupTester.SweepTestAll(moveDelta.normalized, moveDelta.magnitude);
					foreach (RaycastHit hit in hits)
					{
						Transform hitTrans = hit.transform;
						if (hitTrans.CompareTag("PickupItem"))
						{
							PickUpItem(hitTrans.GetComponent<ssPickupItem>());
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Ends a scripted jump, unless none is running or the game is paused. It removes the shield,
	/// restores time scale, control and control mode, and resets the jump animation pose. Unless
	/// the restored mode is flying, it also drops the vehicle at a vertical speed of -20,
	/// re-derives lanes and gives a two-second gas station boost.
	/// </summary>
	public void ExitTargetJumping(bool bAddCombo = false)
	{
		if (bTargetJumping && !ssGame.Paused)
		{
			bHasShield = false;
			
			ssUtil.SetGameTimeScale(1);
			
			this.bTargetJumping = false;
			this.bOutOfControl = false;
			ControlMode  = EnterControlMode ;
			if (this.TargetJumpAnimName != string.Empty)
			{
				this.StopAnimation(this.TargetJumpAnimName);			
				this.meshWithAnimTrans.localPosition = Vector3.zero;
                this.meshWithAnimTrans.localRotation = Quaternion.identity;
			}
			this.TargetJumpAnimName = string.Empty;
			if(!AwardLevelMgr.bInAwardLevelState)
			{
				this.fakeShadow.IsJumping = false;
			}
			
			if(!this.FlyStatus)
			{
				this.bJumping = true;
				Velocity.y = -20f;
				
				this.ResetSubTrack();
				
				if (ssBufferMgr.Instance)
				{
					ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_GASSTATION_BOOST, false, false, 2f, false, 0f, EBufferTriggerType.Normal);
				}
			}
			
			
			// A completed incline-plane jump also gives the player a mini boost.
			if (bAddCombo  && TargetJumpType == TARGETJUMPTYPE.TargetInclinePlane )
			{
				if (ssBufferMgr.Instance && ssPlayerVehicle.Instance)
				{
					ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, ssPlayerVehicle.Instance.Position, true, false, -1f, false, 3f, EBufferTriggerType.Normal);
				}
			}
			
			if (!IsNPC() && ssBufferMgr.Instance)
			{
				ssBufferMgr.Instance.StopComboCoolDown();
			}
			if (!this.IsNPC() && ssPlayerVehicle.Instance) 
			{
				ssLogger.Log("ExitTargetJumping >>> PlayerPos = " + ssPlayerVehicle.Instance.Position);
			}
		}
	}
	
	#endregion
	
	/// <summary>
	/// Returns the corner root to its pool, clears root motion, straightens the vehicle and mesh,
	/// and re-derives lanes from x.
	/// </summary>
	public virtual void OnRootMotionEnd()
	{
		if(RootMotionObject)
		{
			CornerCfg cfg = RootMotionObject.GetComponent<CornerCfg>();
			if(cfg)
			{
				cfg.Recycle();
			}
			RootMotionObject = null;
			
			rootMotion = null;
			RootMotionObject = null;
		}
		selfTransform.localRotation = ssUtil.IdentityQuat;
        meshWithAnimTrans.localRotation = ssUtil.IdentityQuat;
        ResetSubTrack();
    }

    /// <summary>
    /// Derives lanes from x. The target is the nearest lane, and the current lane is the neighbour
    /// on the side where the vehicle actually is, so an off-center vehicle finishes a lane change
    /// toward the nearest lane. x 6 gives 1.2, target 1 and current 2; x 5 gives 1 for both. Item
    /// race has no lanes and skips this.
    /// </summary>
    protected void ResetSubTrack()
    {
        if ((bool)irItemRaceManager.Instance)
            return;

        float curPosSubTrack = Position.x / 5f;
        TargetSubTrack = Mathf.Clamp(Mathf.RoundToInt(curPosSubTrack), -ssTrackManager.TrackWidth, ssTrackManager.TrackWidth);
        if (curPosSubTrack > TargetSubTrack)
            CurrentSubTrack = TargetSubTrack + 1;
        else if (curPosSubTrack < TargetSubTrack)
            CurrentSubTrack = TargetSubTrack - 1;
        else
            CurrentSubTrack = TargetSubTrack;
    }

    /// <summary>
    /// Plays a clip on the root Animation, stopping all others, and returns its length, or 0 when
    /// the clip is missing.
    /// </summary>
    public float PlayRootAnimation(string name)
    {
        if (base.animation && base.animation[name] != null)
        {
            base.animation.Play(name, PlayMode.StopAll);
            return base.animation[name].length;
        }
        return 0f;
    }

	public bool IsPlayingRootAnimation(string name)
	{
        if (base.animation && base.animation[name] != null)
        {
            return base.animation.IsPlaying(name);
        }
		return false;
	}
	
    /// <summary>
    /// Blends a clip on the vehicle animation against None, so weight 0.5 leaves None at 0.5.
    /// Nothing plays when the current state's whitelist excludes the name. Outside item race the
    /// previous clip is disabled first, and in theme track mode the mesh pose is reset. Returns the
    /// clip length, which damage handling uses as invulnerable time, or 0 when nothing played.
    /// </summary>
    public float PlayAnimation(string name, float weight = 1f, float Speed = 1f)
    {
        if (VehicleAnimation && !string.IsNullOrEmpty(name) && ssGameWorld.Instance != null)
        {
            bool enable = false;
			AnimationLimiter _animLimiter = null;
			if (gameStateAnimation != null)
				gameStateAnimation.TryGetValue(ssGameWorld.Instance.m_GameTimeLineState, out _animLimiter);
			enable = _animLimiter == null || _animLimiter.IsAnimEnable(name);
            if(enable)
			{
            
				if (!irItemRaceManager.Instance && !string.IsNullOrEmpty(LastAnimName))
				{
					VehicleAnimation[LastAnimName].enabled = false;
					//if in Theme Track reset Local position and rotation
					if(gameWorld && gameWorld.IsInThemeTrackMode)
					{
						this.meshWithAnimTrans.localPosition = Vector3.zero;
						this.meshWithAnimTrans.localRotation = Quaternion.identity;
					}
				}
	            VehicleAnimation[name].enabled = true;
	            VehicleAnimation[name].weight = weight;
                VehicleAnimation[name].speed = Speed;
	            VehicleAnimation["None"].weight = 1f - weight;
	            LastAnimName = name;
	            return VehicleAnimation[name].length;
			}
        }
        return 0;
    }

    public float GetAnimationLength(string name)
    {
        if (ssGameWorld.Instance != null && VehicleAnimation && !string.IsNullOrEmpty(name) && VehicleAnimation[name] != null)
        {
            return VehicleAnimation[name].length;
        }
        return 0;
    }

    public bool IsPlayingAnimation(string name)
    {
        if (VehicleAnimation && !string.IsNullOrEmpty(name))
        {
            return VehicleAnimation.IsPlaying(name);
        }
        return false;
    }

    /// <summary>
    /// An empty name stops everything and restores None at full weight.
    /// </summary>
    public void StopAnimation(string name)
    {
        if (VehicleAnimation)
        {
            if (!string.IsNullOrEmpty(name))
            {
                VehicleAnimation.Stop(name);
            }
            else
            {
                VehicleAnimation.Stop();
                VehicleAnimation["None"].enabled = true;
                VehicleAnimation["None"].weight = 1f;
            }
        }
    }
    
    #region Mute
    /// <summary>
    /// Mutes or unmutes every vehicle sound source created so far.
    /// </summary>
    public bool Mute
    {
        set
        {
            if (mVehicleSounds != null)
            {
                foreach(AudioSource source in mVehicleSounds)
                {
                    if(source != null)
                    {
                        source.mute = value;
                    }
                }
            }
        }
    }

    public void StopAllVehicleSounds()
    {
        if (mVehicleSounds != null)
        {
            foreach (AudioSource source in mVehicleSounds)
            {
                if (source != null)
                {
                    source.Stop();
                }
            }
        }
    }

    /// <summary>
    /// Plays a random clip for the type on that type's source. The first play creates the source
    /// through PlaySfx. Later plays reuse it, but only when forceBreak is set or the source has
    /// finished; otherwise null is returned.
    /// </summary>
    public virtual AudioSource PlayVehicleSound(VehicleSoundType type, bool loop = false, float volume = 1, bool forceBreak = false)
    {
        if (CarAudioEffects != null && CarAudioEffects[(int)type] != null && CarAudioEffects[(int)type].Count > 0)
        {
            int soundNum = CarAudioEffects[(int)type].Count;
            if(mVehicleSounds == null)
            {
                mVehicleSounds = new AudioSource[(int)VehicleSoundType.count];
            }
            int soundTypeIndex = (int)type;
            if (mVehicleSounds[soundTypeIndex] == null)
            {
                AudioSource newSource = mVehicleSounds[(int)type] = ssAudioManager.PlaySfx(CarAudioEffects[(int)type][UnityEngine.Random.Range(0, soundNum)], loop, volume);
                return newSource;
            }
            else if(forceBreak || !mVehicleSounds[soundTypeIndex].isPlaying)
            {
                ssAudioManager.Instance.PlayAudioClipWithSource(mVehicleSounds[(int)type], CarAudioEffects[(int)type][UnityEngine.Random.Range(0, soundNum)], loop, volume);
                return mVehicleSounds[(int)type];
            }
        }
        return null;
    }

    /// <summary>
    /// Stopping also clears the slot, so the next play creates a new source.
    /// </summary>
    public void StopVehicleSound(VehicleSoundType type)
    {
        if (mVehicleSounds != null && mVehicleSounds[(int)type])
        {
            mVehicleSounds[(int)type].Stop();
            mVehicleSounds[(int)type] = null;
        }
    }

    protected void SetVehicleSoundPitch(VehicleSoundType type, float pitch)
    {
        if (mVehicleSounds != null && mVehicleSounds[(int)type])
        {
            mVehicleSounds[(int)type].pitch = pitch;
        }
    }
    #endregion



    #region Breadboard

    /// <summary>
    /// Loads physics from a VehicleParam; null is ignored. Only the first entries of AccelCoef and
    /// MaxSpeed are used, the name is decoded from UTF-8 bytes, and any collision slowdown is
    /// cleared.
    /// </summary>
    public virtual void Init(VehicleParam param,VehicleParamDeathMode deathParam = null)
    {
        if (param == null)
            return;

        VehicleID = (uint)param.iVehicleID;   
        InitialSpeed = param.fInitialSpeed;
        Damping = param.fDamping;
        Bounciness = param.fBounciness;
        Mass = param.fMass;


        ChangeSubTrackMaxSpeed = param.fChangeSubTrackMaxSpeed;
        ChangeSubTrackMinSpeed = param.fChangeSubTrackMinSpeed;
        JumpSpeed = param.fJumpSpeed;
        JumpCD = param.fJumpCD;
        Gravity = param.fGravity;

        Name = StringUtility.UTF8BytesToString(ref param.szName);

        ssPlayerProfile profile = ssPlayerProfile.Instance;
        AccelerationCurve = profile.GetAccelCurve(param.bAccelerationCurveID);

        RestCollisionStayTime = 0f;

        Rate = param.chRate;
        AccelCoef = param.AccelCoef[0];
        MaxSpeed = param.MaxSpeed[0];

        CollisionSpeed = param.fCollisionSpeed;
        MaxCollisionStayTime = param.fMaxCollisionStayTime;
    }
    virtual public void Init(Protocol.VehiclePhyParam param)
    {
    }
    #endregion

    public UnityEngine.AnimationCurve AccelerationCurve;
    /// <summary>
    /// Steering input for the current frame, cleared at the start of ProcessControl.
    /// </summary>
    protected bool bWant2TurnLeft;
    protected bool bWant2TurnRight;
    /// <summary>
    /// Largest leave factor, from 0 to 1, reached during the current lane change; reset when input
    /// stops or a change reverses.
    /// </summary>
    protected float MaxTurningAngle;
	
    [HideInInspector]
    public bool bWant2Jump;
    /// <summary>
    /// Seconds until the next jump may start; below zero once the cooldown has passed.
    /// </summary>
    protected float JumpCDTimer;
	/// <summary>
	/// Allows airborne pitch; Reset clears it so the fall after a reset stays level.
	/// </summary>
	protected bool bNeedPitch;
	/// <summary>
	/// Reused by GetVelocity; Vector3 is a value type, so callers get a copy.
	/// </summary>
	private Vector3 temp = new Vector3();
	
	protected Vector3 PreVelocity;
    protected ssObjRotator rotator;
    protected float m_FlyDestHeight;


    protected bool mBeStartSideCollisionEffect = false;

	/// <summary>
	/// Current control mode. EnterControlMode is the mode saved when a target jump starts and
	/// restored when it ends.
	/// </summary>
	protected EPlayerVehicleControlMode ControlMode = EPlayerVehicleControlMode.PVCM_Normal;
    private EPlayerVehicleControlMode EnterControlMode = EPlayerVehicleControlMode.PVCM_Normal;
    /// <summary>
    /// Pooled corner root from CreateCornerRoot, with its RootMotion and CornerCfg components;
    /// OnRootMotionEnd returns it to the pool.
    /// </summary>
    protected GameObject RootMotionObject = null;

    protected RootMotion rootMotion = null;
    protected CornerCfg DriftCfg = null;
	
    protected int DriftTrack = 0;
	
	/// <summary>
	/// Scales only the Mesh child; colliders keep their size.
	/// </summary>
	public void Scale(Vector3 scale)
	{
		meshObjTransform.localScale = scale;
	}
	
	/// <summary>
	/// Ghost vehicles hide their shadow.
	/// </summary>
	public void SetGhostState(bool bGhost)
	{
		mGhostMode = bGhost;
		if (FakeShadow != null)
			FakeShadow.SetActiveRecursively(!bGhost);
	}
	
	
	/// <summary>
	/// Extra acceleration from boosts. CalcVelocity adds it to Acceleration and to speed, with
	/// speed capped at 105 percent of the cap, and it is cleared during a collision slowdown.
	/// </summary>
	private FloatCrypto mAdditionAccel = new FloatCrypto(0);
	public float AdditionAccel
	{
		get
		{
			return mAdditionAccel.Value;
		}
		set
		{
			mAdditionAccel.Value = value;
		}
	}
	
	protected bool bNeedCameraAdditionDistance = true;
	public bool AdditionCameraDistance
	{
		get
		{
			return bNeedCameraAdditionDistance;
		}
		set
		{
			bNeedCameraAdditionDistance = value;
		}
	}
	
    #region VehicleParam

    /// <summary>
    /// LaneChangeTurningAngle is the yaw at full lane change, and the two ChangeSubTrack speeds
    /// bound the crossing speed. SubTrackWidth places lane centers in PostMoveNormal and
    /// CalcMoveDeltaNormal, while ClosestSubTrack, CalcCurPosSubTrack and ResetSubTrack assume a
    /// fixed width of 5.
    /// </summary>
    public float LaneChangeTurningAngle = 12.0f;
    public float ChangeSubTrackMaxSpeed = 18.0f;
    public float ChangeSubTrackMinSpeed = 5.0f;
    public float DeathLaneChangeSpeedMax = 18.0f;
    public float DeathLaneChangeSpeedMin = 5.0f;


    public int DeathModeHP = 100;
    public float DeathModeMaxSpeed = 100.0f;
    public float FlyModeTurningAngleZ = 10.0f;
    public float SubTrackWidth = 5.0f;
    #endregion
	
    #region gas things 
    public FloatCrypto CrashGasConsumeRate = new FloatCrypto(0.1f);

    #endregion

    /// <summary>
    /// Cache of JumpShake clip names, filled on the first jump.
    /// </summary>
    protected ArrayList animJumpName = new ArrayList();

    /// <summary>
    /// Scales the CutTester child's box collider and records its size before scaling in
    /// OriginChaSize; in relay mode a positive RelayCrashBoxZ replaces the depth first. A box of
    /// (2, 1, 4) scaled by (1.5, 1, 2) becomes (3, 1, 8).
    /// </summary>
    public void ScaleCha(Vector3 scale, float RelayCrashBoxZ = 0)
    {
        CutTesterRB = selfTransform.Find("CutTester").gameObject.rigidbody;
        if (CutTesterRB != null)
        {
            BoxCollider col = CutTesterRB.collider as BoxCollider;
            Vector3 BoxSize = col.size;
            if (ssGameWorld.Instance && ssGameWorld.Instance.IsInRelayMode && RelayCrashBoxZ > 0)
                BoxSize.z = RelayCrashBoxZ;
            OriginChaSize = BoxSize;
            BoxSize.x *= scale.x;
            BoxSize.y *= scale.y;
            BoxSize.z *= scale.z;
            col.size = BoxSize;
        }
    }
    /// <summary>
    /// Reports the current box size over OriginChaSize in thousandths, so 1.5 times becomes 1500.
    /// It needs ScaleCha to have run, since ScaleCha sets CutTesterRB and OriginChaSize.
    /// </summary>
    protected void GetChaScale(ref ushort x, ref ushort y, ref ushort z)
    {
        if (CutTesterRB != null)
        {
            BoxCollider col = CutTesterRB.collider as BoxCollider;
            Vector3 BoxSize = col.size;
            x = (ushort)((BoxSize.x / OriginChaSize.x) * 1000);
            y = (ushort)((BoxSize.y / OriginChaSize.y) * 1000);
            z = (ushort)((BoxSize.z / OriginChaSize.z) * 1000);
        }
    }
    public Vector3 OriginChaSize;
	
	
    #region speed
    public override float GetMaxSpeedZ()
    {
        return MaxSpeed;
    }

    /// <summary>
    /// Copies Velocity into the shared temp vector.
    /// </summary>
    public override UnityEngine.Vector3 GetVelocity()
    {
        temp.x = Velocity.x;
        temp.y = Velocity.y;
        temp.z = Velocity.z;
        return temp;
    }

    /// <summary>
    /// Writes through Velocity, so axis locks apply. Outside item race an NPC's forward speed is
    /// raised to at least InitialSpeed, so even setting zero leaves it at InitialSpeed.
    /// </summary>
    public void SetVelocity(CryptVector v)
    {
        Velocity.x = v.x;
        Velocity.y = v.y;
        Velocity.z = v.z;

        if (!(bool)irItemRaceManager.Instance && this.IsNPC())
            Velocity.z = Mathf.Max(v.z, InitialSpeed);
    }
    public void SetVelocity(Vector3 v)
    {
        Velocity.x = v.x;
        Velocity.y = v.y;
        Velocity.z = v.z;

        if (!(bool)irItemRaceManager.Instance && this.IsNPC())
            Velocity.z = Mathf.Max(v.z, InitialSpeed);
    }
    #endregion

    #region YAW PITCH ROLL
    /// <summary>
    /// Proxies to the rotator; without one, reads give 0 and writes are dropped.
    /// </summary>
    protected float Yaw { get { return (rotator != null) ? rotator.Yaw : 0; } set { if (rotator != null) rotator.Yaw = value; } }
    protected float DestYaw { get { return (rotator != null) ? rotator.DestYaw : 0; } set { if (rotator != null) rotator.DestYaw = value; } }
    protected float YawSpeed { get { return (rotator != null) ? rotator.YawSpeed : 0; } set { if (rotator != null) rotator.YawSpeed = value; } }
    protected float Pitch { get { return (rotator != null) ? rotator.Pitch : 0; } set { if (rotator != null) rotator.Pitch = value; } }
    protected float DestPitch { get { return (rotator != null) ? rotator.DestPitch : 0; } set { if (rotator != null) rotator.DestPitch = value; } }
    protected float Zaw { get { return (rotator != null) ? rotator.Roll : 0; } set { if (rotator != null) rotator.Roll = value; } }
    protected float DestZaw { get { return (rotator != null) ? rotator.DestRoll : 0; } set { if (rotator != null) rotator.DestRoll = value; } }
    #endregion
    

    #region Update
    /// <summary>
    /// Every write also enables or disables all colliders: on when the count is above zero.
    /// </summary>
    protected int mEnableCollision
    {
        get { return _mEnableCollision.Value; }
        set
        {
            _mEnableCollision.Value = value;
            this.SetAllColliderEnableState((value > 0), true);
        }
    }
    protected bool mGhostMode { get { return _mGhostMode.Value; } set { _mGhostMode.Value = value; } }
    protected bool mBeAlive { get { return _mBeAlive.Value; } set { _mBeAlive.Value = value; } }
    protected bool mGasStatus { get { return _mGasStatus.Value; } set { _mGasStatus.Value = value; } }
    protected bool mEnableJump { get { return _mEnableJump.Value; } set { _mEnableJump.Value = value; } }
    #endregion

    /// <summary>
    /// Takes a corner root from the track's pool, attaches it at the vehicle origin and links its
    /// root motion back to this vehicle.
    /// </summary>
    protected void CreateCornerRoot()
    {
        RootMotionObject = ssTrackManager.Instance.CornerConfig.AllocCornerRoot();
        RootMotionObject.transform.parent = selfTransform;
        RootMotionObject.transform.localPosition = ssUtil.ZeroVect;
        RootMotionObject.transform.localEulerAngles = ssUtil.ZeroVect;
        rootMotion = RootMotionObject.GetComponent<RootMotion>();
        DriftCfg = RootMotionObject.GetComponent<CornerCfg>();

        rootMotion.Owner = this;
    }

    /// <summary>
    /// Disabling resets all protection counters, collision and ghost state, and unequips weapons,
    /// so the vehicle starts from defaults when enabled again.
    /// </summary>
    protected override void OnDisable()
    {
        ClearNo2Mode();
        mEnableCollision = 1;
        mShieldCount.Value = 0;
        mMonsterTrunkCount.Value = 0;
        BeProtectedState = false;
        GhostMode = false;
        if (weaponController != null)
            UnequipWeapon();
        base.OnDisable();
    }

    protected virtual void OnBecameVisible()
    {
    }

    protected virtual void OnBecameInvisible()
    {
    }

    /// <summary>
    /// During friend relay and ghost rider, only items flagged for friend relay can be taken, and
    /// while the player vehicle wing-flies, only items flagged for that. The player's state applies
    /// even when an NPC picks up.
    /// </summary>
    public virtual void PickUpItem(ssPickupItem _item)
    {
        if (_item)
        {
            if ((gameWorld.m_GameTimeLineState != ssGameWorld.GameTimelineState.FRIEND_RELAY
                && gameWorld.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER)
                || _item.CanPickdeUpInFriendRelay)
            {
                if (ssPlayerVehicle.Instance.WingFlyStatus && !_item.CanPickUpInWingFlyStatue)
                    return;
                _item.PickedUpBy(this);
            }
        }
    }

    #region weapon control
    public bool HasEquipWeapon { get { return m_HasEquipWeapon.Value; } }

    /// <summary>
    /// Created once and only when a weapon socket exists; all slots start unable to shoot.
    /// </summary>
    protected void CreateWeaponController()
    {
        if (weaponController == null && weaponSocket)
        {
            weaponController = new WeaponController(CachedGameObject);
            shootState = new WeaponSlotShootState((uint)MAX_WEAPON_NUM_PER_VEHICLE, false);
        }
    }

    public WeaponController GetWeaponController()
    {
        return weaponController;
    }

    /// <summary>
    /// Both overloads ignore slots outside 0 to 9 and need a controller and a weapon socket.
    /// </summary>
    protected void AddWeapon(int _slot, Protocol.WeaponParam wParam)
    {
        if (weaponController != null && _slot >= 0 && _slot < MAX_WEAPON_NUM_PER_VEHICLE && weaponSocket)
            weaponController.AddWeapon(_slot, wParam, weaponSocket, weaponShowSocket);
    }

    protected void AddWeapon(int _slot, uint _weaponID, uint _dwLevel)
    {
        if (weaponController != null && _slot >= 0 && _slot < MAX_WEAPON_NUM_PER_VEHICLE && weaponSocket)
            weaponController.AddWeapon(_slot, _weaponID, _dwLevel, weaponSocket, weaponShowSocket);
    }

    /// <summary>
    /// Shows slot 0 at once and finishes equipping in a coroutine started on ssGame.Instance, so it
    /// is not stopped by disabling this vehicle.
    /// </summary>
    public virtual void EquipWeapon()
    {
        if (weaponController != null && shootState != null)
        {
            weaponController.ShowWeapon(0);
            ssGame.Instance.StartCoroutine(EquipWeaponAfrerAnim());
        }
    }

    /// <summary>
    /// Waits 0.05 seconds for each present slot not yet shown, with one check per slot, so at most
    /// half a second, then lets every slot shoot.
    /// </summary>
    private IEnumerator EquipWeaponAfrerAnim()
    {
        if (weaponController != null)
        {
            int count = MAX_WEAPON_NUM_PER_VEHICLE;
            for (int i = 0; i < count; i++)
            {
                if (weaponController.GetWeapon(i) && !weaponController.IsWeaponShowed(i))
                    yield return new WaitForSeconds(0.05f);
            }
            shootState.SetAll(true);
            m_HasEquipWeapon.Value = true;
        }
    }

    /// <summary>
    /// Hides every slot and stops all shooting.
    /// </summary>
    public virtual void UnequipWeapon()
    {
        if (weaponController != null && shootState != null)
        {
            for (int i = 0; i < MAX_WEAPON_NUM_PER_VEHICLE; i++)
                weaponController.HideWeapon(i);
            shootState.SetAll(false);
            m_HasEquipWeapon.Value = false;
        }
    }

    /// <summary>
    /// Every frame, each slot either launches or ceases fire according to its flag.
    /// </summary>
    protected void UpdateWeapon()
    {
        if (weaponController != null && shootState != null)
        {
            for (int i = 0; i < MAX_WEAPON_NUM_PER_VEHICLE; i++)
            {
                if (shootState[i])
                    weaponController.LaunchWeapon(i);
                else
                    weaponController.CeaseFireWeapon(i);
            }
        }
    }

    public void RotateWeapon(Transform _targetSpot)
    {
        if (_targetSpot)
        {
            RotateWeapon(weaponSocket, _targetSpot);
            RotateWeapon(weaponShowSocket, _targetSpot);
        }
    }

    /// <summary>
    /// Tilts the socket in its vertical plane: the x parts are dropped from both directions, so the
    /// rotation only pitches toward the target.
    /// </summary>
    private void RotateWeapon(Transform _weaponTrans, Transform _targetSpot)
    {
        if (_weaponTrans && _targetSpot)
        {
            Vector3 toTarget = _targetSpot.position - _weaponTrans.position;
            toTarget.x = 0f;
            Vector3 forward = _weaponTrans.parent ? _weaponTrans.parent.forward : Vector3.forward;
            forward.x = 0f;
            _weaponTrans.localRotation = Quaternion.FromToRotation(forward, toTarget);
        }
    }

    public void ResetWeaponRotation()
    {
        if (weaponSocket)
            weaponSocket.localRotation = Quaternion.identity;
        if (weaponShowSocket)
            weaponShowSocket.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Creates the controller if needed; a negative slot adds nothing.
    /// </summary>
    public virtual void DebugAddWeapon(uint _weaponId, int _slot = -1)
    {
        if (weaponController == null)
            CreateWeaponController();
        if (_slot >= 0)
            AddWeapon(_slot, _weaponId, 1u);
    }

    /// <summary>
    /// Toggles between equipped and unequipped.
    /// </summary>
    public void UseWeapon()
    {
        if (weaponController != null && shootState != null)
        {
            if (HasEquipWeapon)
                UnequipWeapon();
            else
                EquipWeapon();
        }
    }

    public void SetWeaponLaunch(bool _launch)
    {
        if (shootState != null)
            shootState.SetAll(_launch);
    }

    public void SetWeaponLaunch(int _index, bool _launch)
    {
        if (shootState != null && _index >= 0 && _index < shootState.WeaponNum)
            shootState[_index] = _launch;
    }
    #endregion

    #region Move
    #region Map Component
    /// <summary>
    /// Groups the move sweep collides with: static, mecha and barrable in item race; otherwise
    /// barrable, NPC and static.
    /// </summary>
    protected virtual CollisionBehaviour.EColliderGroup MoveSweepGroupMask
    {
        get
        {
            if ((bool)irItemRaceManager.Instance)
                return CollisionBehaviour.EColliderGroup.Static | CollisionBehaviour.EColliderGroup.Mecha | CollisionBehaviour.EColliderGroup.Barrable;
            else
            return CollisionBehaviour.EColliderGroup.Barrable | CollisionBehaviour.EColliderGroup.Npc | CollisionBehaviour.EColliderGroup.Static;

        }
    }
    protected virtual CollisionBehaviour.EColliderGroup MoveOverlapGroupMask
    {
        get
        {
            return CollisionBehaviour.EColliderGroup.FunctionTile;
        }
    }
    #endregion

    /// <summary>
    /// Runs the collision engine for body collider 0: a sweep along the move against the sweep
    /// groups and an overlap test against function tiles.
    /// </summary>
    protected virtual void ProcessMove(Vector3 _moveDelta)
    {
        SweepCollider(0, ref _moveDelta, MoveSweepGroupMask, true);
        OverlapTest(0, MoveOverlapGroupMask, true);
    }

    /// <summary>
    /// Applies the effect of one collision engine hit; several target types may apply to one hit.
    /// In item race, bullets owned by this vehicle are ignored by returning false; everything else
    /// returns true. Faces are passed negated to the other object.
    /// </summary>
    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        DamageBase damage = hitTarget as DamageBase;
        if (null != damage)
        {
            if ((bool)irItemRaceManager.Instance)
            {
                BulletBase bullet = damage.GetComponent<BulletBase>();
                if (bullet && irIsBulletOwner(bullet))
                    return false;
            }
            if (damage.ColliderArray.Length > 0)
            {
                CollisionBehaviour.ColliderDesc desc = damage.ColliderArray[0];
                // Activation point: the damage object's first collider center in world space,
                // pulled back by the hit distance.
                Vector3 activePos = damage.CachedTM.position + damage.CachedTM.rotation * desc.Offset - distance;
                damage.Active(CachedGO, activePos, damage.CachedTM.rotation);
            }
        }

        dfEnemyMecha mecha = hitTarget as dfEnemyMecha;
        if (null != mecha && !mecha.bPendingKill)
            mecha.ProcessHitImpl(this, ref distance, (CollisionBehaviour.EFace)(-(int)face));

        dfNuclearBomb bomb = hitTarget as dfNuclearBomb;
        if (null != bomb)
            bomb.ProcessHitImpl(this, ref distance, (CollisionBehaviour.EFace)(-(int)face));

        dfPickupItem dfItem = hitTarget as dfPickupItem;
        if (null != dfItem)
            PickupdfItem(dfItem);

        if (functionTileEffect)
        {
            ssThemeTrackTilePhysicalMaterial tileMaterial = hitTarget as ssThemeTrackTilePhysicalMaterial;
            if (null != tileMaterial)
                tileMaterial.CreateEffect(functionTileEffect);
        }

        irTornado tornado = hitTarget as irTornado;
        if (tornado)
            HitByTornado(tornado);

        ssVehicle otherVehicle = hitTarget as ssVehicle;
        if (otherVehicle)
            ProcessRushHit(otherVehicle);

        ssAnimationCollider animCollider = hitTarget as ssAnimationCollider;
        if (animCollider)
            animCollider.ProcessHitImpl(this, distance);

        ssNpcTrain train = hitTarget as ssNpcTrain;
        if (train)
            train.ProcessHitImpl((CollisionBehaviour.EColliderGroup)CollisionEngine.GetColliderGroup(hitObj.Index), this, (CollisionBehaviour.EFace)(-1 * (int)face));

        return true;
    }

    public CollisionBehaviour.ColliderDesc GetVehicleBodyColliderDesc()
    {
        if (ColliderArray != null && ColliderArray.Length > 0)
            return ColliderArray[0];
        return null;
    }

    protected virtual void PickupdfItem(dfPickupItem _dfItem)
    {
    }

    /// <summary>
    /// While jumping, the surface type stays as it was at takeoff.
    /// </summary>
    protected override PhysicalObject.HorizontalMoveType horizontalMoveType
    {
        get { return bJumping ? cachedJumpMoveType : base.horizontalMoveType; }
    }

    /// <summary>
    /// Changing surface resets the ice steering times and the vertical path and sets that surface's
    /// yaw speed.
    /// </summary>
    public override void SetHorizontalMoveType(PhysicalObject.HorizontalMoveType _type)
    {
        base.SetHorizontalMoveType(_type);
        turnLeftTime.Value = 0f;
        turnRightTime.Value = 0f;
        verticalMoveTimer.Value = 0f;
        curVerticalMoveCurve = null;
        switch (_type)
        {
            case PhysicalObject.HorizontalMoveType.EHMT_Normal:
                YawSpeed = cYawSpeedNormal;
                break;
            case PhysicalObject.HorizontalMoveType.EHMT_Sea:
                YawSpeed = cYawSpeedSea;
                break;
            case PhysicalObject.HorizontalMoveType.EHMT_Ice:
                YawSpeed = cYawSpeedIce;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ice wall knock. It marks the side hit, turns the vehicle straight at a speed set by how fast
    /// it was sliding sideways, waits for the rotator to reach yaw 0, then rebounds the lateral
    /// speed. Lateral 9 against a max of 18 gives ratio 0.5, yaw speed 15, no drift callback and a
    /// rebound of -1.8. It is started only where |x| reaches the edge, so x is nonzero.
    /// </summary>
    protected IEnumerator StartKnockWall()
    {
        if (horizontalMoveType == PhysicalObject.HorizontalMoveType.EHMT_Ice)
        {
            knockingWall = true;
            // -1 on the right edge, 1 on the left.
            int direction = -(int)(Position.x / (Position.x != 0f ? Mathf.Abs(Position.x) : 0f));
            float speedRatio = Mathf.Abs(Velocity.x / ChangeSubTrackMaxSpeed);
            if (direction > 0)
                bCollidingLeftSide = true;
            else
                bCollidingRightSide = true;

            if (Yaw != 0f)
            {
                DestYaw = 0f;
                YawSpeed = knockWallTurnSpeedMax * speedRatio;
                YawSpeed = Mathf.Max(YawSpeed, knockWallTurnSpeedMin);
                // Loops until the rotator reports exactly the destination yaw.
                while (Yaw != DestYaw)
                    yield return null;

                if (direction > 0)
                    bCollidingLeftSide = true;
                else
                    bCollidingRightSide = true;

                if (speedRatio > knockWallDriftMinSpeedRadio)
                    OnKnockWallDriftFinish();
            }
            Velocity.x = -knockWallReboundSpeedRadio * Velocity.x;
            knockingWall = false;
        }
    }

    protected virtual void OnKnockWallDriftFinish()
    {
    }

    /// <summary>
    /// Lateral speed outside item race; 0 here, so only overriding versions move the vehicle
    /// sideways this way.
    /// </summary>
    protected virtual float HorizontalMove()
    {
        return 0f;
    }

    /// <summary>
    /// Height from the function tile's vertical path, computed only when grounded and the game is
    /// not over. A new path is chosen when there is no curve, the curve is empty, the vehicle
    /// landed this frame, or the timer is past the last key. Returns 0 when there is nothing, which
    /// Move treats as no adjustment.
    /// </summary>
    protected virtual float VerticalMove()
    {
        float height = 0f;
        if (functionTileEffect && !bJumping && !ssGameWorld.IsGameOver)
        {
            if (curVerticalMoveCurve == null || curVerticalMoveCurve.length <= 0 || landThisFrame
                || verticalMoveTimer.Value > curVerticalMoveCurve[curVerticalMoveCurve.length - 1].time)
            {
                verticalMoveTimer.Value = 0f;
                curVerticalMoveCurve = GetRandomPath();
            }
            if (curVerticalMoveCurve != null)
            {
                height = curVerticalMoveCurve.Evaluate(verticalMoveTimer.Value);
                verticalMoveTimer.Value += Time.deltaTime;
            }
        }
        return height;
    }

    /// <summary>
    /// The landing path is used on the landing frame. Otherwise a random number picks the first
    /// path whose range holds it. Paths whose proHigh is not above proLow never match; no match
    /// returns null, and a new pick happens next frame.
    /// </summary>
    protected AnimationCurve GetRandomPath()
    {
        if (landThisFrame)
            return functionTileEffect.LandVerticalPath;

        if (functionTileEffect.VerticalPathArray != null)
        {
            float rand = UnityEngine.Random.Range(0f, 1f);
            for (int i = 0; i < functionTileEffect.VerticalPathArray.Length; i++)
            {
                ssThemeTrackTilePhysicalMaterial.MoveVerticalPath path = functionTileEffect.VerticalPathArray[i];
                if (path.proHigh > path.proLow && path.proLow <= rand && path.proHigh >= rand)
                    return path.curve;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets Acceleration for CalcVelocity. Without gas, or when the world's EndByStationCondition
    /// is set, speed brakes at twice itself per second and stops below 0.1. Otherwise the curve is
    /// read at speed scaled so that MaxSpeed maps to 110: speed 20 with MaxSpeed 40 reads the curve
    /// at 55.
    /// </summary>
    protected virtual void UpdateVelocity()
    {
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        if (FlyStatus || bTargetJumping)
            return;

        if (!HasGas || ssGameWorld.Instance.EndByStationCondition)
        {
            if (Mathf.Abs(Velocity.z) < 0.1)
            {
                Acceleration = 0f;
                Velocity.z = 0f;
            }
            else
            {
                Acceleration = -2f * Velocity.z;
            }
        }
        else
        {
            Acceleration = AccelerationCurve.Evaluate(Velocity.z * 110f / MaxSpeed) * AccelCoef;
        }

        // Until the player vehicle has begun accelerating, every vehicle uses the player's start
        // coefficient.
        if (!playerVehicle.bBeginAccel)
            Acceleration *= playerVehicle.StartAccelCoef;

        // During a side collision effect, acceleration is capped near zero above speed 10 and set
        // to 7 below it when there is gas.
        if (mBeStartSideCollisionEffect)
        {
            if (Velocity.z > 10f)
                Acceleration = Mathf.Min(Acceleration, 0.001f);
            else if (HasGas)
                Acceleration = 7f;
        }

        // Damping is added here so that CalcVelocity's damping term cancels below the cap; the
        // result never exceeds 60.
        if (!mBeStartSideCollisionEffect)
            Acceleration = Mathf.Min(60f, Acceleration + Damping);
        else
            Acceleration = Mathf.Min(60f, Acceleration);
    }

    /// <summary>
    /// Depth-first search that adds every child whose name contains the text; a child's descendants
    /// are added before the child itself.
    /// </summary>
    public void GetSocketTransforms(ref List<Transform> list, Transform trans, string name)
    {
        for (int i = 0; i < trans.childCount; i++)
        {
            Transform child = trans.GetChild(i);
            if (child.childCount > 0)
                GetSocketTransforms(ref list, child, name);
            if (child.name.Contains(name))
                list.Add(child);
        }
    }

    public virtual bool CanFly { get { return true; } }

    /// <summary>
    /// Enters flight. It cancels any target jump, sets the fly height from config and adds a
    /// shield. Unless wing flight is active, it spawns a wing effect once per side and plays its
    /// start animation, with an _NPC suffix for NPCs.
    /// </summary>
    public virtual void EnterFlyMode(float bufferlife, float flySpeed, bool generateCoin)
    {
        ExitTargetJumping(false);
        ControlMode = EPlayerVehicleControlMode.PVCM_FLY;
        IsJumping = false;
        bInitiativeJumping = false;
        Velocity.y = 0f;
        m_FlyDestHeight = ssPickupItemManager.Instance.FlyItemCfg.m_PlayerFlyHeight;
        fakeShadow.IsJumping = true;
        bHasShield = true;

        if (!WingFlyStatus)
        {
            string animSuffix = IsNPC() ? "_NPC" : string.Empty;
            if (m_LeftWind == null && m_LeftWindSocket)
            {
                m_LeftWind = Instantiate(ssPickupItemManager.Instance.FlyItemCfg.m_WindTemplate) as GameObject;
                m_LeftWind.transform.parent = m_LeftWindSocket.transform;
                m_LeftWind.transform.localScale = Vector3.one;
            }
            if (m_LeftWind)
                m_LeftWind.animation.Play("WingStart01" + animSuffix);

            if (m_RightWind == null && m_RightWindSocket)
            {
                m_RightWind = Instantiate(ssPickupItemManager.Instance.FlyItemCfg.m_WindTemplate) as GameObject;
                m_RightWind.transform.parent = m_RightWindSocket.transform;
                m_RightWind.transform.localScale = Vector3.one;
            }
            if (m_RightWind)
                m_RightWind.animation.Play("WingStart01" + animSuffix);
        }

        if (ssRacer.Instance != null)
            ssRacer.Instance.OnRealStartFly();
    }

    /// <summary>
    /// Leaves flight as if starting a jump: the vehicle falls, may steer during JumpTurnTime, has
    /// the jump cooldown applied and loses the flight shield. The wings play a random end animation
    /// and are destroyed after one second, so the next flight spawns new ones.
    /// </summary>
    public virtual void LeaveFlyMode()
    {
        ControlMode = EPlayerVehicleControlMode.PVCM_Normal;
        ResetSubTrack();
        IsJumping = true;
        bInitiativeJumping = true;
        InitiativeJumpStartTime = Time.time;
        JumpCDTimer = JumpCD;
        bHasShield = false;

        string animSuffix = IsNPC() ? "_NPC" : string.Empty;
        m_OldLeftWind = m_LeftWind;
        m_LeftWind = null;
        m_OldRightWind = m_RightWind;
        m_RightWind = null;

        string endAnim = string.Empty;
        if (UnityEngine.Random.value > 0.5f)
            endAnim = "WingEnd01" + animSuffix;
        else
            endAnim = "WingEnd02" + animSuffix;

        if (m_OldLeftWind)
            m_OldLeftWind.animation.Play(endAnim);
        if (m_OldRightWind)
            m_OldRightWind.animation.Play(endAnim);
        Destroy(m_OldLeftWind, 1f);
        Destroy(m_OldRightWind, 1f);

        if (ssRacer.Instance != null)
            ssRacer.Instance.OnRealStopFly();
    }

    protected virtual GameObject TireTrackTemplate { get { return null; } }

	private GameObject BLTireTrack = null;
	private GameObject BRTireTrack = null;

	/// <summary>
	/// Clones one track onto each of the left and right wheel sockets the first time, shows them,
	/// and with a positive time schedules StopTireTrack by name.
	/// </summary>
	public void PlayTireTrack(float _continueTime)
	{
        if (TireTrackTemplate)
        {
            if (!BLTireTrack)
            {
				BLTireTrack = ssGameWorld.Clone(TireTrackTemplate, meshWithAnimTrans.Find("LeftWheelSocket"));
			}
            if (!BRTireTrack)
            {
				BRTireTrack = ssGameWorld.Clone(TireTrackTemplate, meshWithAnimTrans.Find("RightWheelSocket"));
			}
            if (BLTireTrack)
            {
                BLTireTrack.SetActiveRecursively(true);
			}
            if (BRTireTrack)
            {
                BRTireTrack.SetActiveRecursively(true);
			}
			if(_continueTime > 0)
				Invoke("StopTireTrack", _continueTime);
		}
	}
	
	public void StopTireTrack()
	{
        if (BLTireTrack)
        {
            BLTireTrack.SetActiveRecursively(false);
		}
        if (BRTireTrack)
        {
            BRTireTrack.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Created on first access.
	/// </summary>
	ssVehicleTireManager tireManager = null;
	protected ssVehicleTireManager TireManager
	{
		get
		{
			if (tireManager == null)
				tireManager = new ssVehicleTireManager();
			return tireManager;
		}
	}
	
	/// <summary>
	/// Registers every child named FL_Tire or FR_Tire as a front tire and every child named BL_Tire
	/// or BR_Tire as a rear tire, searching the whole animated mesh; the radius is set only if at
	/// least one was found.
	/// </summary>
	protected void InitTire()
	{
		bool bHaveTire = false;
		List<Transform> tireList = null;
		
		tireList = ssUtil.FindChildrenWithName("FL_Tire", meshWithAnimTrans, true);
		if(tireList != null)
		{
			foreach(Transform tm in tireList)
			{
				TireManager.RegisteTire(ssVehicleTireManager.TireType.ETT_FrontTire, tm);
				bHaveTire = true;
			}
		}
		
		tireList = ssUtil.FindChildrenWithName("FR_Tire", meshWithAnimTrans, true);
		if(tireList != null)
		{
			foreach(Transform tm in tireList)
			{
				TireManager.RegisteTire(ssVehicleTireManager.TireType.ETT_FrontTire, tm);
				bHaveTire = true;
			}
		}
		
		tireList = ssUtil.FindChildrenWithName("BL_Tire", meshWithAnimTrans, true);
		if(tireList != null)
		{
			foreach(Transform tm in tireList)
			{
				TireManager.RegisteTire(ssVehicleTireManager.TireType.ETT_RearTire, tm);
				bHaveTire = true;
			}
		}
		
		tireList = ssUtil.FindChildrenWithName("BR_Tire", meshWithAnimTrans, true);
		if(tireList != null)
		{
			foreach(Transform tm in tireList)
			{
				TireManager.RegisteTire(ssVehicleTireManager.TireType.ETT_RearTire, tm);
				bHaveTire = true;
			}
		}
		if(bHaveTire)
		{
			TireManager.tireRadius = 0.125f;
		}
	}


    #endregion
	
	#region IRobot's transform Functions
	private Vector3 VehicleScale;
	private float LocScale = 0.1f;
    /// <summary>
    /// Flattens the vehicle after the delay: the y scale becomes the stored y times _scale, so 1
    /// with 0.1 gives 0.1. The stored scale is read now, and the flattening is skipped if it was
    /// already below 1.
    /// </summary>
    public void TransformToFlaser(float _continueTime = 0f, float _scale = 0.1f)
    {
        VehicleScale = this.CachedTM.localScale;
        LocScale = _scale;
        Invoke("VehicleFlaser", _continueTime);
    }

	protected void VehicleFlaser()
	{
        if (VehicleScale.y >= 1f)
        {
			this.CachedTM.localScale = new Vector3(VehicleScale.x, VehicleScale.y * LocScale, VehicleScale.z);
		}
	}
	
    /// <summary>
    /// Schedules restoring the y scale to 1, only when the vehicle is currently flattened.
    /// </summary>
    public void TransformToNormal(float _continueTime = 0f)
    {
        if (CachedTM.localScale.y < 1f)
        {
            Invoke("VehicleNormal", _continueTime);
        }
    }

    protected void VehicleNormal()
    {
        CachedTM.localScale = new Vector3(CachedTM.localScale.x, 1f, CachedTM.localScale.z);
    }
    #endregion
	
	#region Monster Truck Control
	private bool mwTurnRight = false;
	private bool mwTurnLeft = false;
	
	private BoolCrypto monsterTruckTransforming = new BoolCrypto(false);
	public bool MonsterTruckTransforming
	{
		get
		{
			return monsterTruckTransforming.Value;
		}
	}
	
	/// <summary>
	/// Set when a transform starts and cleared at the end of the return sequence; both transform
	/// methods check it before running.
	/// </summary>
	public BoolCrypto isMonsterTruck = new BoolCrypto(false);
	/// <summary>
	/// Body collider x extent saved while the monster truck widens it in item race.
	/// </summary>
	private FloatCrypto bodyColliderWidth = new FloatCrypto(0f);
	
	
	private Transform[] monsterTruckFrontTire = null;
	private Transform[] monsterTruckRearTire = null;
	private GameObject monsterTruckChassis = null;
	private readonly Vector3 monsterTruckChassisPos = new Vector3(0f, -2f, 0f);
	private GameObject monsterTruckChassisBoomEff = null;
	private ssVehicleFakeShadow monsterTruckShadow = null;
	
	/// <summary>
	/// Coroutine turning the vehicle into a monster truck. It jumps, hides the normal tires,
	/// attaches a chassis 2 units below the mesh, swaps the shadow and raises the mesh by 2. After
	/// landing, in item race the body collider x extent is widened to 2.8; then the transform ends
	/// and the jolt callback fires. Chassis, tires and shadow are loaded once and reused.
	/// </summary>
	public System.Collections.IEnumerator TransformToMonsterTruck()
	{
		if(!isMonsterTruck.Value)
		{
			this.isMonsterTruck.Value = true;
			
			if (!IsNPC() && ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode)
				ssGameWorld.Instance.SmoothGiantCameraIR();
			
			monsterTruckTransforming.Value = true;
			StopTireTrack();
			JumpCDTimer = 0;
			if(!this.FlyStatus)
				Jump();
			TireManager.SetAllTireVisibiliaty(false);
			
			if(!monsterTruckChassis)
			{
				GameObject chassisTemp = Resources.Load("Player/Iterm/MonsterTruckChassis") as GameObject;
				if(chassisTemp)
				{
					monsterTruckChassis = ssGameWorld.Clone(chassisTemp, meshWithAnimTrans);
				}
			}
			if(monsterTruckChassis)
			{
				Transform chassisTransform = monsterTruckChassis.transform;
				chassisTransform.parent = meshWithAnimTrans;
				chassisTransform.localPosition = this.monsterTruckChassisPos;
				chassisTransform.localRotation = Quaternion.identity;
				
				monsterTruckChassis.SetActiveRecursively(true);
				
				if(monsterTruckFrontTire == null)
				{
					monsterTruckFrontTire = new Transform[2];
					monsterTruckFrontTire[0] = monsterTruckChassis.transform.FindChild("MonsterTruckTireLeft_Front");
					monsterTruckFrontTire[1] = monsterTruckChassis.transform.FindChild("MonsterTruckTireRight_Front");
				}
				if(monsterTruckRearTire == null)
				{
					monsterTruckRearTire = new Transform[2];
					monsterTruckRearTire[0] = monsterTruckChassis.transform.FindChild("MonsterTruckTireLeft_Rear");
					monsterTruckRearTire[1] = monsterTruckChassis.transform.FindChild("MonsterTruckTireRight_Rear");
				}
				
				if(!monsterTruckShadow)
				{
					GameObject shadowTemp = Resources.Load("Player/Iterm/MonsterTruckShadow") as GameObject;
					if(shadowTemp)
					{
						GameObject shadow = ssGameWorld.Clone(shadowTemp, null);
						if(shadow)
						{
							monsterTruckShadow = shadow.GetComponent<ssVehicleFakeShadow>();
						}
					}
				}
				
				RegisterMonsterTruckTire(ssVehicleTireManager.TireType.ETT_FrontTire, monsterTruckFrontTire);
				RegisterMonsterTruckTire(ssVehicleTireManager.TireType.ETT_RearTire, monsterTruckRearTire);
				fakeShadow.gameObject.SetActiveRecursively(false);
				if(monsterTruckShadow)
				{
					monsterTruckShadow.ChangeParent(this.meshObjTransform);
					monsterTruckShadow.gameObject.SetActiveRecursively(true);
				}
			}
			
			Vector3 temp = this.meshObjTransform.localPosition;
			temp.y = 2f;
			this.meshObjTransform.localPosition = temp;

			CollisionBehaviour.ColliderDesc desc = null;
			// The wider collider is applied only after landing.
			while(IsJumping)
			{
				yield return null;
			}

			if ((bool)ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode)
			{
				desc = GetVehicleBodyColliderDesc();
				if(desc != null)
				{
					bodyColliderWidth.Value = desc.Extent.x;
					desc.Extent.x = 2.8f;
				}
			}

			monsterTruckTransforming.Value = false;
			if(playJoltAnimation != null)
			{
				playJoltAnimation();
			}
		}
		yield break;
	}
	/// <summary>
	/// Coroutine reverting the monster truck. It restores the collider width, swaps the tires back
	/// and detaches the chassis so it stays in the world. For one second the mesh lowers by 2 per
	/// second while the chassis sinks and falls behind; then the mesh is set back to height 0 and
	/// the chassis hidden. In item race a hit effect plays at the chassis for a second before the
	/// state clears.
	/// </summary>
	public System.Collections.IEnumerator BackFromMonsterTruck()
	{
		if(isMonsterTruck.Value)
		{
			if (!IsNPC() && ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode)
				ssGameWorld.Instance.SmoothToNormalCameraIR();
			
			monsterTruckTransforming.Value = true;
			
			CollisionBehaviour.ColliderDesc desc = null;
			if ((bool)ssGameWorld.Instance && ssGameWorld.Instance.IsInIRMode)
			{
				desc = GetVehicleBodyColliderDesc();
				if(desc != null)
				{
					desc.Extent.x = bodyColliderWidth.Value;
					bodyColliderWidth.Value = 0f;
				}
			}
			
			StopTireTrack();
			UnRegisterMonsterTruckTire(ssVehicleTireManager.TireType.ETT_FrontTire, monsterTruckFrontTire);
			UnRegisterMonsterTruckTire(ssVehicleTireManager.TireType.ETT_RearTire, monsterTruckRearTire);
			TireManager.SetAllTireVisibiliaty(true);
			
			if(monsterTruckChassis)
			{
				monsterTruckChassis.transform.parent = null;
			}
			
			
			Vector3 bodyPos = Vector3.zero;
			FloatCrypto timer = new FloatCrypto(1f);
			
			// The level clock is in milliseconds; the chassis trails 0.03 units per millisecond
			// behind the vehicle, which is 30 units after one second.
			float time = GameDataStaticMgr.SinceLevelStartMilliSeconds;
			Vector3 originalPos = this.Position + meshObjTransform.localPosition;

            JumpCDTimer = 0;
            if (!FlyStatus) Jump();
			fakeShadow.gameObject.SetActiveRecursively(true);
			if(monsterTruckShadow)
			{
				monsterTruckShadow.ChangeParent(monsterTruckChassis ? monsterTruckChassis.transform : null);
			}
			
			while(timer.Value > 0)
			{
				timer.Value -= Time.deltaTime;
				bodyPos = meshObjTransform.localPosition;
				bodyPos.y -= 2f * Time.deltaTime;
				meshObjTransform.localPosition = bodyPos;
				
				if(originalPos.y > Mathf.Abs(monsterTruckChassisPos.y))
				{
					originalPos.y -= 2f * Time.deltaTime;
				}
				Vector3 offset = originalPos;
                offset.z = this.Position.z - 0.03f * (GameDataStaticMgr.SinceLevelStartMilliSeconds - time);
				
				if(monsterTruckChassis)
				{
					monsterTruckChassis.transform.position = monsterTruckChassisPos + offset;
				}
				
				yield return null;
			}
			bodyPos = meshObjTransform.localPosition;
			bodyPos.y = 0f;
			meshObjTransform.localPosition = bodyPos;
			monsterTruckTransforming.Value = false;
			
			
			
			if(monsterTruckChassis)
			{	
				monsterTruckChassis.SetActiveRecursively(false);
			}
			
			if(gameWorld.IsInIRMode)
			{
				if(monsterTruckChassisBoomEff == null)
				{
					GameObject boomEff = Resources.Load("Boss_10021/Bullet_MinGun_Boss/Boss_hammer") as GameObject;
					if(boomEff)
					{
						monsterTruckChassisBoomEff = ssGameWorld.Clone(boomEff, null);
					}
				}
				if(monsterTruckChassisBoomEff && monsterTruckChassis)
				{
					monsterTruckChassisBoomEff.transform.position = monsterTruckChassis.transform.position;
					monsterTruckChassisBoomEff.SetActiveRecursively(true);
					yield return new WaitForSeconds(1);
					monsterTruckChassisBoomEff.SetActiveRecursively(false);
				}
			}
			
			this.isMonsterTruck.Value = false;	
		}
		yield break;
	}
	/// <summary>
	/// Each array holds a left and a right tire.
	/// </summary>
	private void RegisterMonsterTruckTire(ssVehicleTireManager.TireType _type, Transform[] _tireArray)
	{	
		if (_tireArray != null)
		{
			TireManager.RegisteTire(_type, _tireArray[0]);
			TireManager.RegisteTire(_type, _tireArray[1]);
		}
	}
	private void UnRegisterMonsterTruckTire(ssVehicleTireManager.TireType _type, Transform[] _tireArray)
	{
		if(_tireArray != null)
		{
			TireManager.UnRegisteTire(_type, _tireArray[0]);
			TireManager.UnRegisteTire(_type, _tireArray[1]);
		}
	}
	#endregion

	#region irobotRace
	/// <summary>
	/// Whether irClampInTrack pushed the vehicle back this frame.
	/// </summary>
	protected bool LastCollideWithRoadSide;
	[HideInInspector]
	public bool CircleCornerDrifting=false;
	[HideInInspector]
	public float DriftModelAngle = 0;
	[HideInInspector]
	public float CrossModelAngle = 0;

	/// <summary>
	/// When on, ice and item-race movement is kept within TrackLeft and TrackRight.
	/// </summary>
	protected BoolCrypto clampInTrack = new BoolCrypto(true);
	/// <summary>
	/// This vehicle's bounds are plus or minus TrackWidth * 5; this is separate from
	/// ssTrackManager.TrackWidth, which is used for lane clamping.
	/// </summary>
	public float TrackWidth = 2f;

	[HideInInspector]
	public ssBufferMgr irBufferMgr;
	protected irVehicleCfg m_irVehicleCfg;

	/// <summary>
	/// Item-race post-move: updates the model angle, sets jump pitch, derives lanes from the
	/// position and keeps the vehicle inside the track.
	/// </summary>
	protected virtual void irPostMove()
	{
		if ((bool)irItemRaceManager.Instance)
		{
			irUpdateModelAngle();
			if (bJumping && bNeedPitch)
				DestPitch = -Mathf.Sign(Velocity.y) * JumpPitch * Mathf.Min(Mathf.Abs(Velocity.y) / JumpSpeed, 1f);
			else
				DestPitch = 0f;
			ApplyPosToSubTrack();
			irClampInTrack();
		}
	}

	/// <summary>
	/// In a circle corner, the radius from the center is clamped between the two track radii and
	/// the position is rewritten on that circle; on straight track, x is clamped to the bounds.
	/// Each push back reports the side that was hit.
	/// </summary>
	protected void irClampInTrack()
	{
		if (clampInTrack.Value)
		{
			bool bCollide = false;
			if (ControlMode == EPlayerVehicleControlMode.PVCM_CircleCorner)
			{
				Vector3 dir = transform.position - circleCornerInfo.CornerCenter.position;
				float radius = dir.magnitude;
				if (circleCornerInfo.bRightCorner)
				{
					if (radius < circleCornerInfo.RightTrackLength)
					{
						radius = circleCornerInfo.RightTrackLength;
						OnColideWithRoadSide(false);
						bCollide = true;
					}
					if (radius > circleCornerInfo.LeftTrackLength)
					{
						radius = circleCornerInfo.LeftTrackLength;
						OnColideWithRoadSide(true);
						bCollide = true;
					}
				}
				else
				{
					if (radius < circleCornerInfo.LeftTrackLength)
					{
						radius = circleCornerInfo.LeftTrackLength;
						OnColideWithRoadSide(true);
						bCollide = true;
					}
					if (radius > circleCornerInfo.RightTrackLength)
					{
						radius = circleCornerInfo.RightTrackLength;
						OnColideWithRoadSide(false);
						bCollide = true;
					}
				}
				transform.position = circleCornerInfo.CornerCenter.position + dir.normalized * radius;
			}
			else if (ControlMode == EPlayerVehicleControlMode.PVCM_Normal)
			{
				Vector3 pos = Position;
				if (pos.x < TrackLeft)
				{
					pos.x = TrackLeft;
					Position = pos;
					OnColideWithRoadSide(true);
					bCollide = true;
				}
				if (pos.x > TrackRight)
				{
					pos.x = TrackRight;
					Position = pos;
					OnColideWithRoadSide(false);
					bCollide = true;
				}
			}
			LastCollideWithRoadSide = bCollide;
		}
	}


    /// <summary>
    /// Count of active nitro sources, with no floor, so each false must follow a true.
    /// </summary>
    private IntCrypto _NitroStatus = new IntCrypto(0);
	[HideInInspector]
	public bool NitroStatus
	{
		get
		{
			return _NitroStatus.Value > 0 ;
		}
		set
		{
			if(value)
				_NitroStatus.Value ++;
			else
				_NitroStatus.Value --;
		}
	}
	private BoolCrypto _GiantStatus = new BoolCrypto(false);
	public bool GiantStatus
	{
		get
		{
			return _GiantStatus.Value;
		}
		set
		{
			_GiantStatus.Value = value;
		}
	}
	[HideInInspector]
	public float irCatchUpAccleration =0;
	
	/// <summary>
	/// Forward speed times 3.6, so 25 units per second reads 90.
	/// </summary>
	public int GetKMH()
	{
	    return Mathf.RoundToInt(Velocity.z*3.6f);
	}
	private bool bEnterMisileDelay = false;
	private float MissileDelayTime = 0.5f;
    /// <summary>
    /// Pitch and roll ease toward their destinations and snap once within 1.5; yaw is the cross
    /// angle directly. Each frame the mesh is reset to its x and z origin and then swung around a
    /// pivot ModelRotateAround ahead on the vehicle's local z, so yaw turns about that point
    /// instead of the mesh center.
    /// </summary>
    protected virtual void irUpdateMeshRotation()
    {
    	float tmpCrossAngle = CrossModelAngle;
        
        Pitch = Mathf.Lerp(Pitch, DestPitch, cYawSpeedNormal * Time.deltaTime);
        if (Mathf.Abs(Pitch - DestPitch) < 1.5f)
            Pitch = DestPitch;
    
        Yaw = tmpCrossAngle;
        Zaw = Mathf.Lerp(Zaw, DestZaw, knockWallTurnSpeedMin * Time.deltaTime);
        if (Mathf.Abs(Zaw - DestZaw) < 1.5f)
            Zaw = DestZaw;
    
        Quaternion q = Quaternion.Euler(new Vector3(Pitch, 0, Zaw));
        meshObjTransform.localRotation = q;
    
        Vector3 rotateCenter = new Vector3(0.0f, 0.0f, m_irVehicleCfg.ModelRotateAround);
        rotateCenter = transform.position + transform.rotation * rotateCenter;
        Vector3 tmpPos = meshObjTransform.localPosition;
        tmpPos.x = tmpPos.z = 0;
        meshObjTransform.localPosition = tmpPos;
        meshObjTransform.RotateAround(rotateCenter, Vector3.up, Yaw);
    }

    protected virtual void irProcessInput()
    {
		
	}

    public virtual bool irOnUseItem(Protocol.IR_ITEM_TYPE type, ITEM_CONSUME_TYPE consumeType, ssVehicle destVehicle = null)
	{
		if (irVehiclePaused())
		{
			return false;
		}
		
		if (type != Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_INVALID)
		{
			IRLastItemType = type;
			
			if (irBufferMgr.IsBufferActive(EBufferType.EBT_IR_SKILL_HIDE))
			{
				irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_SKILL_HIDE);
			}
			switch(type)
			{
			case Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE:
				if(weaponController != null)
				{
					weaponController.LaunchWeapon(0);
				}
				break;
			case Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MINE:
				if(weaponController != null)
				{
					weaponController.LaunchWeapon(1);
				}
				break;
			case Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_NITRO:
                {
				    if (irBufferMgr.IsBufferActive(EBufferType.EBT_IR_NITRO))
					    irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_NITRO);
                    PropParam param = GetPropParam(Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_NITRO);
				    irBaseSkillBuffer buffer = irBufferMgr.GetBufferItem(EBufferType.EBT_IR_NITRO) as irBaseSkillBuffer;
                    if (!irItemRaceManager.Instance.SinglePlayerMode)
                        buffer.irSetPropParam(param);
					irBufferMgr.ActiveBuffer(EBufferType.EBT_IR_NITRO, true, false);
					
					if (!IsNPC() && MenuComponent<MenuInGameIR>.HasInstance)
					{
						MenuComponent<MenuInGameIR>.Instance.ShowTalkBubble(ETalkBubbleType.ETBT_GOGOGO);
					}
                }
				break;
			case Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_SHIELD:
                {
			        if (irBufferMgr.IsBufferActive(EBufferType.EBT_IR_SHIELD))
				        irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_SHIELD);
                    PropParam param = GetPropParam(Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_SHIELD);
				    irBaseSkillBuffer buffer = irBufferMgr.GetBufferItem(EBufferType.EBT_IR_SHIELD) as irBaseSkillBuffer;
                    if (!irItemRaceManager.Instance.SinglePlayerMode)
                        buffer.irSetPropParam(param);
					irBufferMgr.ActiveBuffer(EBufferType.EBT_IR_SHIELD, true, false);
                }
				break;
			case Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_ROADBLOCK:
				if (destVehicle)
				{
				    irBaseSkillBuffer buffer = irBufferMgr.GetBufferItem(EBufferType.EBT_IR_SLOW_DOWN) as irBaseSkillBuffer;
					if (buffer)
					{
						((irSlowDownSkillBuffer)buffer).SetTargetVehicle(destVehicle);

                        if (!irItemRaceManager.Instance.SinglePlayerMode)
                        {
                            PropParam param = GetPropParam(Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_ROADBLOCK);
                            if (param != null)
                                buffer.irSetPropParam(param);
                        }
					}
					irBufferMgr.ActiveBuffer(EBufferType.EBT_IR_SLOW_DOWN, true, false);
				}
				break;
			}

            if (irItemRaceManager.Instance.IsDebugMode())
            {
                IRItemType = irItemRaceManager.Instance.InifinityItem;
                return true;
            }

            if (consumeType == ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_ITEM)
			    IRItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_INVALID;
            else if(consumeType == ITEM_CONSUME_TYPE.ITEM_CONSUME_TYPE_COPY_ITEM)
                IrCopyItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_INVALID;
            else
                ssLogger.LogErrorFinalDistribution("irOnUseItem consumeType is ITEM_CONSUME_TYPE_NONE");
			return true;
		}
		return false;
	}
    protected virtual void irInit()
    {
        if ((bool)irItemRaceManager.Instance)
        {
            foreach (var collObj in ColliderArray)
            {
                collObj.Group = CollisionBehaviour.EColliderGroup.Mecha;
            }
            m_irVehicleCfg = irItemRaceManager.Instance.VehicleCfg;
            rigidbody.detectCollisions = false;

            SetVelocity(new Vector3(0f, 0f, 0f));
            TryLaunchWeaponEveryFrame = false;
            CreateWeaponController();
            if (weaponController != null)
            {
                weaponController.SetSourceColliderGroup(CollisionBehaviour.EColliderGroup.EnemyBullet);
                weaponController.SetTargetColliderGroup(CollisionBehaviour.EColliderGroup.Mecha);
                AddWeapon(0, 40007, 1);
                AddWeapon(1, 40008, 1);
                weaponController.ShowWeapon(0);
                weaponController.ShowWeapon(1);
                
            }
            irBufferMgr = GetComponent<ssBufferMgr>();


			Invoke("InitPVPNPCNameLabel",0.5f);


            if (irItemRaceManager.Instance.IsDebugMode())
            {
                IRItemType = irItemRaceManager.Instance.InifinityItem;
            }
        }
        this.HideAntiCollider();
    }
	public virtual bool irVehiclePaused()
	{
		if ((bool)irItemRaceManager.Instance)
		{
			return ((irItemRaceManager.Instance.gameState != IR_GAME_STATE.IR_GAME_STATE_RACING) && (irItemRaceManager.Instance.gameState != IR_GAME_STATE.IR_GAME_STATE_OVER_COUNTING)) || mPauseVehicle || (!irOnlineStatus) || irFinishedStatus;
		}
		return false;
	}
	
    protected virtual void irUpdateAI()
    {
	}
    public virtual ssVehicle irGetFartestHeadEnemy()
    {
        ssVehicle farthest = null;
        float z = transform.position.z;
        float maxDis = float.MinValue;
        irItemRaceManager irMgr = irItemRaceManager.Instance;
        int totalPlayerNum = irMgr.GetTotalPlayerNum();
        for (int i = 0; i < totalPlayerNum; ++i)
        {
            ssVehicle vh = irMgr.GetPlayerByPlayerInex(i);
            if (vh != null && vh.gameObject != gameObject && vh.GhostMode == false)
            {
                float tmpz = vh.transform.position.z;
                if (tmpz > z && tmpz > maxDis)
                {
                    farthest = vh;
                    maxDis = tmpz;
                }
            }
        }
        return farthest;
    }
    public virtual ssVehicle irGetNearnestHeadEnemy(float AtLeastDis = 0f)
    {
        ssVehicle farthest = null;
        float z = transform.position.z;
        float minDist = float.MaxValue;
        irItemRaceManager irMgr = irItemRaceManager.Instance;
        int totalPlayerNum = irMgr.GetTotalPlayerNum();
        for (int i = 0; i < totalPlayerNum; ++i)
        {
            ssVehicle vh = irMgr.GetPlayerByPlayerInex(i);
            if (vh != null && vh.gameObject != gameObject && vh.GhostMode == false)
            {
                float tmpz = vh.transform.position.z;
                if (tmpz - z > AtLeastDis && tmpz < minDist)
                {
                    farthest = vh;
                    minDist = tmpz;
                }
            }
        }
        return farthest;
    }


    public virtual ssVehicle irGetNearestTailEnemy(float AtLeastDis = 0f)
    {
        ssVehicle nearest = null;
        float z = transform.position.z;
        float minDist = float.MinValue;
        irItemRaceManager irMgr = irItemRaceManager.Instance;
        int totalPlayerNum = irMgr.GetTotalPlayerNum();
        for (int i = 0; i < totalPlayerNum; ++i)
        {
            ssVehicle vh = irMgr.GetPlayerByPlayerInex(i);
            if (vh != null && vh.gameObject != gameObject && vh.GhostMode == false)
            {
                float tmpz = vh.transform.position.z;
                if (z - tmpz > AtLeastDis && tmpz > minDist)
                {
                    nearest = vh;
                    minDist = tmpz;
                }
            }
        }
        return nearest;
    }

    protected virtual void irUpdateBalance()
    {
        if (irBufferMgr != null)
        {
            if(!this.IsNPC())
            {
                this.irCatchUpAccleration = 0;
            }
            irUpdateMaxSpeedFactor();
            if (irVehiclePaused())
            {
                CustomSpeedCoef = 1f;
                CatchingUpStatus = false;
                if (irBufferMgr.IsBufferActive(EBufferType.EBT_IR_CATCH_UP))
                    irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_CATCH_UP);
                return;
            }

            CatchingUpStatus = false;

            irItemRaceManager irMgr = irItemRaceManager.Instance;
            ssVehicle top = irGetNearnestHeadEnemy();
            float diff = 0;
            float perc = 0;
            if (top)
            {
                perc = Mathf.Abs(top.transform.position.x - transform.position.x) / irMgr.BalanceWidth;
                if (perc < 1f)
                    diff = top.transform.position.z - transform.position.z;
            }

            if (diff > 1f)
            {
                CatchingUpFactor = diff / irMgr.BalanceDis;
                float speedDelta = irMgr.BalanceVeclDelta.Evaluate(CatchingUpFactor);
                if (Velocity.z < top.GetVelocity().z + speedDelta)
                {
                    float accel = irMgr.BalanceAccel.Evaluate(CatchingUpFactor);
                    accel *= 1f - perc;
                    Velocity.z += accel * Time.deltaTime;
                    if(!this.IsNPC())
                        this.irCatchUpAccleration = accel;
                }
                if (!NitroStatus)
                    CatchingUpStatus = true;
            }
            else
            {
                CatchingUpFactor = 1;
            }
            if (irBufferMgr.IsBufferActive(EBufferType.EBT_IR_CATCH_UP) != CatchingUpStatus)
            {
                if (CatchingUpStatus)
                    irBufferMgr.ActiveBuffer(EBufferType.EBT_IR_CATCH_UP, true, false);
                else
                    irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_CATCH_UP);
            }
        }
    }
    
    #region irobot steer process
    [HideInInspector]
    public float irSteerValue = 0;
    private float irDevilDestSteer = 0;
    protected float irDevilSteer = 0;
    protected virtual void irUpdateSteer2Velocity()
    {
        if (!DevilStatus)
            Velocity.x = ((MaxCrossSpeed * GetTotalSteerValue()));
        else
            Velocity.x = (-MaxCrossSpeed * GetTotalSteerValue());
    }

    protected float GetTotalSteerValue()
    {
        return Mathf.Clamp(irSteerValue + irDevilSteer, -1, 1);
    }
    #endregion
    protected virtual void irUpdate()
    {
        if ((bool)irItemRaceManager.Instance)
        {
            mwTurnLeft = bWant2TurnLeft;
            mwTurnRight = bWant2TurnRight;
            irUpdateAI();

            irUpdateBalance();
            irCalcVelocity();
            
            irProcessInput();
            irUpdateMissleLocking();
            irUpdateOnlineState();
            irUpdateFinish();

            if (DevilStatus)
            {
                if (UnityEngine.Random.value < 0.07f)
                    irDevilDestSteer = (UnityEngine.Random.value < 0.5f) ? -1 : 1;
                irDevilSteer = Mathf.Lerp(irDevilSteer, irDevilDestSteer, 1f*Time.deltaTime);
            }
            else
                irDevilSteer = 0;

            //status timer
            if (irDamageContinueTime.Value > 0)
            {
                irDamageContinueTime.Value -= Time.deltaTime;
                if (irDamageContinueTime.Value <= 0)
                {
                    irDamageContinueTime.Value = 0;
                    Velocity.LockZ(false, 0);
                }
            }
		}
    }

    public bool IsInDamageCd { get { return irIsInDamageCd.Value; } }
    protected BoolCrypto irIsInDamageCd = new BoolCrypto(false);
    protected FloatCrypto irDamageContinueTime = new FloatCrypto(0f);

    public void irApplyDamage(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        if (irFinishedStatus)//Already Finished
            return;
        _damage = Mathf.Clamp01(1f-AntiSlowdown)*_damage;
        if (_bType!=DamageType.ITEM_RACE_TURTLE)
        {
            if (_bType == DamageType.ITEM_RACE_ROADBLOCK && isMonsterTruck.Value)
            {
                if (!IsNPC())
                    irItemRaceManager.Instance.OnHostBeAttacked(IR_ITEM_RESULT.IR_ITEM_RESULT_MONSTER_TRUCK, _damage, _damageTime, _killer, _killerOwner, _bType);
    
                return;
            }
			
            if(ShieldStatus)
            {
                irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_SHIELD);
                irIsInDamageCd.Value = true;
                CancelInvoke("irResetDamageCd");
                Invoke("irResetDamageCd", defaultDamageCd);

                if (!IsNPC())
                    irItemRaceManager.Instance.OnHostBeAttacked(IR_ITEM_RESULT.IR_ITEM_RESULT_SHIELD, _damage, _damageTime, _killer, _killerOwner, _bType);
                
                return;
            }
            if (GhostMode)
            {
                PlayGundamWingBeHitedEff(2);

                if (!IsNPC())
                    irItemRaceManager.Instance.OnHostBeAttacked(IR_ITEM_RESULT.IR_ITEM_RESULT_GHOST, _damage, _damageTime, _killer, _killerOwner, _bType);
                
                return;
            }
            if (monsterTruckTransforming.Value)
            {
                if (!IsNPC())
                    irItemRaceManager.Instance.OnHostBeAttacked(IR_ITEM_RESULT.IR_ITEM_RESULT_MONSTER_TRUCK, _damage, _damageTime, _killer, _killerOwner, _bType);
                
                return;
            }
			
			
            if (irIsInDamageCd.Value == true)
            {
                if (!IsNPC())
                    irItemRaceManager.Instance.OnHostBeAttacked(IR_ITEM_RESULT.IR_ITEM_RESULT_PROTECTED, _damage, _damageTime, _killer, _killerOwner, _bType);

                return;
            }
        }


        if (IsNPC())
        {
            if(irItemRaceManager.Instance.SinglePlayerMode || _bType == DamageType.ITEM_RACE_ROADBLOCK)
                irRealApplyDamage(_damage, _damageTime, _killer, _killerOwner, _bType);
        }
        else
        {
            irRealApplyDamage(_damage, _damageTime, _killer, _killerOwner, _bType);
            irItemRaceManager.Instance.OnHostBeAttacked(IR_ITEM_RESULT.IR_ITEM_RESULT_ATTACKED, _damage, _damageTime, _killer, _killerOwner, _bType);
        }
    }
    public virtual void irRealApplyDamage(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType)
    {
        ssLogger.Log("irRealApplyDamage  Velocity: " + Velocity.z + "  Damage:" + _damage);

        // canceil skill fly
        irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_SKILL_FLY);


        Dictionary<DisplayType, object> paramDict = null;
        if (irDamageDisplayParam.paramDict.TryGetValue(_bType, out paramDict))
            RealApplyDamageImpl(_damage, _damageTime, _killer, _killerOwner, _bType, paramDict);
    }
    protected virtual void RealApplyDamageImpl(float _damage, float _damageTime, GameObject _killer, GameObject _killerOwner, DamageType _bType, Dictionary<DisplayType, object> _param)
    {
        float invulnerableTime = 0.5f;
        if (_param != null)
        {
            object tmpValue = null;
            if (_param.TryGetValue(DisplayType.EDT_Animation, out tmpValue))
            {
                string animName = tmpValue as string;
                if (animName != null)
                {
                    if (animName == "DirectionHit")
                    {
                        if (_killer)
                        {
                            if (_killer.transform.position.z > transform.position.z)
                                invulnerableTime = PlayAnimation("PlayerCar_Hit01", 1f, 1f);
                            else
                                invulnerableTime = PlayAnimation("PlayerCar_Hit03", 1f, 1f);
                        }
                    }
                    else
                        invulnerableTime = PlayAnimation(animName, 1f, 1f);
                }
            }
            float height = gameWorld.TrackHeight;
            float disY = Position.y - height;
            if(disY <= 0)
            {
                if (_param.TryGetValue(DisplayType.EDT_TireTrack, out tmpValue) && tmpValue is float)
                {                
                    float continueTime = (float)tmpValue;
                    continueTime = continueTime > 0 ? continueTime : _damageTime;
                    PlayTireTrack(continueTime);
                }
            }
            if (_param.TryGetValue(DisplayType.EDT_Lightning, out tmpValue) && tmpValue is float)
            {
                float duration = (float)tmpValue;
                duration = duration > 0 ? duration : _damageTime;
                PlayHitByLightningEff(duration);
            }
            if (_param.TryGetValue(DisplayType.EDT_LightningBlot, out tmpValue) && tmpValue is float)
            {
                float duration = (float)tmpValue;
                duration = duration > 0 ? duration : _damageTime;
                PlayLightningBlotEff(duration);
            }
            if (_param.TryGetValue(DisplayType.EDT_VehicleSound, out tmpValue) && tmpValue is VehicleSoundType)
            {
                VehicleSoundType vehicleSound = (VehicleSoundType)tmpValue;
                if(vehicleSound > VehicleSoundType.none && vehicleSound < VehicleSoundType.count)
                    PlayVehicleSound(vehicleSound, false, 1, true);
            }
        }
        
        if (_damageTime <= 0)
        {
            this.Velocity.z -= _damage;
            if (Velocity.z < 0f)
            {
                Velocity.z = 0f;
            }
        }
        else
        {
            float sumforce = this.MaxSpeed * _damage;
            if (Velocity.z > sumforce)
            {
                Velocity.z = sumforce;
            }
            Velocity.LockZ(true, sumforce);
            irDamageContinueTime.Value = _damageTime;
        }
        irIsInDamageCd.Value = true;
        CancelInvoke("irResetDamageCd");
        Invoke("irResetDamageCd", invulnerableTime);
    }

    protected virtual void irResetDamageCd()
    {
        irIsInDamageCd.Value = false;
    }

    protected virtual void irUpdateModelAngle()
    {
        if (irVehiclePaused())
        {
            CrossModelAngle = Mathf.Lerp(CrossModelAngle, 0, CrossModelAngleLerp * Time.deltaTime);
            DestZaw = 0;
            return;
        }
    }
    protected virtual void irCalculateModelAngle(float Factor)
    {
        CrossModelAngle = Mathf.Lerp(CrossModelAngle, MaxCrossModelAngle * Factor, CrossModelAngleLerp * Time.deltaTime);
        if (FlyStatus)
        {
            DestZaw = -FlyModeTurningAngleZ * Factor;
        }
        else
        {
            DestZaw = 0;
        }
    }

    public virtual Vector3 irGetWorldPos()
    {
        Vector3 localPos = transform.localPosition;
        return irItemRaceManager.Instance.CompassLocal2World(localPos);
    }
    public virtual void irSetWorldPos(Vector3 localPos)
    {
        transform.position = irItemRaceManager.Instance.CompassLocal2World(localPos);
    }

    protected float LastSyncTime;
    protected uint LastReceivedSyncTimeStamp = 0;
    private int LastSyncPosZ = -10000;

    public virtual Protocol.irTransferPackage irGetSyncInfo()
    {
        Protocol.irTransferPackage info = new Protocol.irTransferPackage();
        info.dwTimeStamp = (uint)(irItemRaceInfo.GetTimeSinceCountDownBegin() * irItemRaceInfo.SYNC_FLOAT_PRICISE);

        Vector3 curWorldPos = irGetWorldPos();
        info.iPosX = (int)(curWorldPos.x * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        info.iPosY = (int)(curWorldPos.y * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        info.iPosZ = (int)(curWorldPos.z * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        info.iVecX = (int)(Velocity.x * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        info.iVecZ = (int)(Velocity.z * irItemRaceInfo.SYNC_FLOAT_PRICISE);
        info.wRacerState = 0;

        if (IRItemType == IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE)
            ssUtil.MarkFlag(ref info.wRacerState, 0);
        if(IRItemType == IR_ITEM_TYPE.IR_ITEM_TYPE_MINE)
            ssUtil.MarkFlag(ref info.wRacerState, 1);
        if(IRItemType == IR_ITEM_TYPE.IR_ITEM_TYPE_SHIELD)
            ssUtil.MarkFlag(ref info.wRacerState, 2);
        if(IRItemType == IR_ITEM_TYPE.IR_ITEM_TYPE_NITRO)
            ssUtil.MarkFlag(ref info.wRacerState, 3);
        if (ShieldStatus)
            ssUtil.MarkFlag(ref info.wRacerState, 4);
        if (NitroStatus)
            ssUtil.MarkFlag(ref info.wRacerState, 5);

        return info;
    }

    public virtual void irSetSyncInfo(ref Protocol.irTransferPackage info)
    {
        if (LastReceivedSyncTimeStamp >= info.dwTimeStamp)
            return;

        LastSyncTime = Time.time;
        LastReceivedSyncTimeStamp = info.dwTimeStamp;

        if (info.iPosZ < LastSyncPosZ)
            ssLogger.LogErrorFinalDistribution("irSetSyncInfo Wrong TCP Sequence");

        Vector3 tmpPos = new Vector3((float)info.iPosX / irItemRaceInfo.SYNC_FLOAT_PRICISE, (float)info.iPosY / irItemRaceInfo.SYNC_FLOAT_PRICISE, (float)info.iPosZ / irItemRaceInfo.SYNC_FLOAT_PRICISE);

        Vector3 tmpVec = new Vector3((float)info.iVecX / irItemRaceInfo.SYNC_FLOAT_PRICISE, 0f, (float)info.iVecZ / irItemRaceInfo.SYNC_FLOAT_PRICISE);

        float SyncTimeDiff = irItemRaceInfo.GetTimeSinceCountDownBegin() - (float)info.dwTimeStamp/irItemRaceInfo.SYNC_FLOAT_PRICISE;
        if (SyncTimeDiff < 0)
            SyncTimeDiff = 0;
        
        Vector3 AdditionalPosOffset = tmpVec * SyncTimeDiff;
        AdditionalPosOffset *= 1f / irItemRaceManager.Instance.MinSyncNumPerSecond; 
        AdditionalPosOffset.x = 0;

        Vector3 syncedPos = tmpPos + AdditionalPosOffset;

        SyncAdditionalVecl = (syncedPos - irGetWorldPos()) / (1f / irItemRaceManager.Instance.MinSyncNumPerSecond);
        Velocity.x = tmpVec.x;
        Velocity.z = tmpVec.z;

        if (ssUtil.HasFlag(info.wRacerState, 0))
            IRItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE;
        if (ssUtil.HasFlag(info.wRacerState, 1))
            IRItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_MINE;
        if (ssUtil.HasFlag(info.wRacerState, 2))
            IRItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_SHIELD;
        if (ssUtil.HasFlag(info.wRacerState, 3))
            IRItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_NITRO;
    }

    protected virtual void irUpdateMaxSpeedFactor()
    {
        if (NitroStatus)
            irMaxSpeedFactor = MaxSpeedFactorLimit;
        else
            irMaxSpeedFactor = Mathf.Clamp(CatchingUpFactor, 1f, MaxSpeedFactorLimit);
    }

    protected virtual void irCalcVelocity()
    {
        if (irVehiclePaused() || mPauseVehicle)
        {
            Velocity.x = 0f;
            float speedZ = Velocity.z;
            if (speedZ > 0f)
            {
                speedZ -= 20f * Time.deltaTime;
                speedZ = Mathf.Max(0f, speedZ);
                Velocity.z = speedZ;
            }
        }
    }

    public virtual bool irOnUseSkill(Protocol.IR_PLAYER_SKILL irSkillType)
    {
        if (irVehiclePaused())
            return false;
        if (!irItemRaceManager.Instance.IsValidSkill(irSkillType))
            return false;

        EBufferType bufferType = irItemRaceManager.Instance.GetBufferTypeBySkillType(irSkillType);
        if (bufferType != EBufferType.EBT_NONE)
        {
            irBaseSkillBuffer buffer = irBufferMgr.GetBufferItem(bufferType) as irBaseSkillBuffer;
            if (buffer)
            {
                if (buffer.GetCDTimeRatio() <= 0f || irItemRaceManager.Instance.IsDebugMode())
                {
                    if (irBufferMgr.IsBufferActive(bufferType))
                        irBufferMgr.DeActiveBuffer(bufferType);

                    irBaseSkillBuffer skillBuffer = irBufferMgr.GetBufferItem(bufferType) as irBaseSkillBuffer;
                    if (skillBuffer)
                    {
                        if (bufferType != EBufferType.EBT_IR_SKILL_HIDE && irBufferMgr.IsBufferActive(EBufferType.EBT_IR_SKILL_HIDE))
                            irBufferMgr.DeActiveBuffer(EBufferType.EBT_IR_SKILL_HIDE);

                        PVPSkill skillParam = GetSkillParam(irSkillType);
                        if (skillParam != null && buffer != null)
                            buffer.irSetSkillParam(skillParam);

                        irBufferMgr.ActiveBuffer(bufferType, true, false);
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public bool irIsBulletOwner(BulletBase bullet)
    {
        if (bullet.Owner == gameObject)
            return true;
        return false;
    }

    public virtual void irUpdateOnlineState()
    {
        if (irItemRaceManager.Instance.SinglePlayerMode)
            return;
        if (irOnlineStatus)
        {
            bool online = irNetworkManager.Instance.IsPlayerOnline(UID);
            irOnlineStatus = online;
        }
    }

    public float GetZDistanceToPlayer()
    {
        return Position.z - ssPlayerVehicle.Instance.Position.z;
    }
    public virtual void OnBulletLaunch(BulletBase bullet)
    {
        if (bullet)
        {
            if (bullet.bulletTrack)
            {
                PropParam param = GetPropParam(Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE);
                if (!irItemRaceManager.Instance.SinglePlayerMode)
                    bullet.irSetPropParam(param);
            }
            else if (bullet.bulletMine)
            {
                PropParam param = GetPropParam(Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MINE);
                if (!irItemRaceManager.Instance.SinglePlayerMode)
                    bullet.irSetPropParam(param);
            }
        }
    }

    [HideInInspector]
    public IR_MISSLE_LOCK_STATE irMissleLockState = IR_MISSLE_LOCK_STATE.IR_MISSLE_LOCK_STATE_NONE;
    [HideInInspector]
    public bool irIsLockByMissle = false;
    [HideInInspector]
    public ssVehicle irMissleTargetVehicle = null;
    protected virtual void irUpdateMissleLocking()
    {
        if (IsNPC() && !irItemRaceManager.Instance.SinglePlayerMode)
            return;

        if (IRItemType == IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE || IrCopyItemType == IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE)
        {
            Vector3 mePos = transform.position;
            float minDistance = float.MaxValue;
            ssVehicle target = null;
            int totalPlayerNum = irItemRaceManager.Instance.GetTotalPlayerNum();
            for (int i = 0; i < totalPlayerNum; ++i)
            {
                ssVehicle vh = irItemRaceManager.Instance.GetPlayerByPlayerInex(i);
                if (vh != null && vh.gameObject != gameObject)
                {
                    Vector3 hisPos = vh.transform.position;
                    Vector3 viewDir = (hisPos-mePos).normalized;
                    float viewCosAngle = Vector3.Dot(viewDir, Vector3.forward);
                    float cosRange = Mathf.Cos(Mathf.Deg2Rad * irItemRaceManager.Instance.MissleLockAngleRange);
                    if (viewCosAngle > cosRange 
                        && mePos.z + irItemRaceManager.Instance.MissleLockZRange < hisPos.z 
                        && hisPos.z < mePos.z + 3000 
                        && Mathf.Abs(hisPos.x - mePos.x) < irItemRaceManager.Instance.MissleLockWidthRange 
                        && minDistance > hisPos.z)
                    {
                        minDistance = hisPos.z;
                        target = vh;
                    }
                }
            }

            //Do lock
            if (irMissleTargetVehicle != target)
            {
                if (target != null)
                {
                    irMissleTargetVehicle = target;
                    bEnterMisileDelay = false;
                }
                else
                {
                    if (!bEnterMisileDelay)
                    {
                        bEnterMisileDelay = true;
                        MissileDelayTime = MISSILE_DELAY_TIME;
                    }
                    else
                    {
                        MissileDelayTime -= Time.deltaTime;

                        if (MissileDelayTime < 0 || ((irMissleTargetVehicle != null) && irMissleTargetVehicle.Position.z < mePos.z + irItemRaceManager.Instance.MissleLockZRange))
                        {
                            irMissleTargetVehicle = target;
                            bEnterMisileDelay = false;
                        }
                    }
                }
            }
        }
        if ((!IsNPC()) && irItemRaceManager.Instance.gameState != IR_GAME_STATE.IR_GAME_STATE_LOADING && MenuComponent<MenuInGameIR>.HasInstance)
        {
            MenuComponent<MenuInGameIR>.Instance.ShowMissleWarning(irIsLockByMissle);
            MenuComponent<MenuInGameIR>.Instance.ShowMissleTarget(IRItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE || IrCopyItemType == Protocol.IR_ITEM_TYPE.IR_ITEM_TYPE_MISSILE);
        }
    }

    public bool HitByTornado(irTornado _tornado)
    {
        if (_tornado && _tornado.Owner != this)
        {
            ApplyDamage(_tornado.SlowDownValue, _tornado.gameObject, _tornado.Owner.gameObject, DamageType.ITEM_RACE_TORNADO);
        }
        return false;
    }

    public bool IsRushing { get { return rushDamage.Value > 0; } }
    public FloatCrypto rushDamage = new FloatCrypto(0);
    FloatCrypto _fLastDistance = new FloatCrypto(0);
    public float MinCatchUpBufferActiveTime = 1.0f;

    void ProcessRushHit(ssVehicle _otherVehicle)
    {
        if(_otherVehicle)
        {
            if(IsRushing)
                ProcessRushHit(this, _otherVehicle);
            else
                ProcessRushHit(_otherVehicle, this);
        }
    }

    //not export IsRushing because this function is used by itemrace
    void ProcessRushHit(ssVehicle _activeVehicle, ssVehicle _passiveVehicle)
    {
        if( 
            _activeVehicle.IsRushing && !_passiveVehicle.IsRushing)
        {
            _passiveVehicle.ApplyDamage(_activeVehicle.rushDamage.Value, _activeVehicle.CachedGO, _activeVehicle.CachedGO, DamageType.ITEM_RACE_RUSH);
        }
    }

    public override float ApplyDamage(float _damage, GameObject _killer, GameObject _killerOwner, DamageType bType)
    {
        if (irItemRaceManager.Instance)
        {
            irApplyDamage(_damage, 0, _killer, _killerOwner, bType);
            return 0;
        }
        else
        {
            base.ApplyDamage(_damage, _killer, _killerOwner, bType);
            return _damage;
        }
    }

    #region OtherEffects elements
    protected virtual GameObject HitByLightningEffTemplate { get { return null; } }
    private GameObject hitByLightningEff = null;
    public void PlayHitByLightningEff(float _duration)
    {
        if (!hitByLightningEff && HitByLightningEffTemplate)
            hitByLightningEff = ssGameWorld.Clone(HitByLightningEffTemplate, meshObjTransform);
        if (hitByLightningEff)
            hitByLightningEff.SetActiveRecursively(true);
        if (_duration > 0)
            Invoke("StopHitByLightningEff", _duration);
    }
    public void StopHitByLightningEff()
    {
        if (hitByLightningEff)
            hitByLightningEff.SetActiveRecursively(false);
    }

    protected Animation gundamWing = null; 
    protected virtual void CreateGundamWing()
    { }
    protected GameObject gundamWingBeHitedEff = null;
    protected virtual void CreateGundamWingBeHitedEff()
    { }

    public void PlayGundamWingAnim()
    {
        if (!gundamWing)
            CreateGundamWing();
        if (gundamWing)
        {
            gundamWing.gameObject.SetActiveRecursively(true);
            playGundamWingAnim(true);
        }
    }
    public void StopGundamWingAnim()
    {
        if (gundamWing)
        {
            float transTime = playGundamWingAnim(false);
            Invoke("HideGundamWing", transTime);
        }
    }
    private void HideGundamWing()
    {
        if (gundamWing)
            gundamWing.gameObject.SetActiveRecursively(false);
    }
    private float playGundamWingAnim(bool _forwardAnim)
    {
        if (gundamWing.clip)
        {
            AnimationState anim = gundamWing[gundamWing.clip.name];
            anim.weight = 1;
            anim.time = _forwardAnim ? 0 : anim.length;
            anim.speed = _forwardAnim ? 1 : -1;
            gundamWing.Play(anim.name, PlayMode.StopAll);
            return anim.length;
        }
        return 0;
    }
    public void PlayGundamWingBeHitedEff(float _time) 
    {
        if (!gundamWingBeHitedEff)
            CreateGundamWingBeHitedEff();
        if (gundamWingBeHitedEff)
        {
            gundamWingBeHitedEff.SetActiveRecursively(true);
            if(_time > 0)
                Invoke("StopGundamWingBeHitedEff", _time);
        }
    }
    public void StopGundamWingBeHitedEff()
    {
        if (gundamWingBeHitedEff)
            gundamWingBeHitedEff.SetActiveRecursively(false);
    }

    protected GameObject lightningBlot;
    protected virtual void CreateLightningBlot()
    {
    }
    public void PlayLightningBlotEff(float _duration)
    {
        if (!lightningBlot)
            CreateLightningBlot();
        if (lightningBlot)
        {
            lightningBlot.SetActiveRecursively(true);
        }
        if (_duration > 0)
            Invoke("StopLightningBlotEff", _duration);
    }
    public void StopLightningBlotEff()
    {
        if (lightningBlot)
        {
            lightningBlot.SetActiveRecursively(false);
        }
    }

    protected GameObject lightningBlotThrow;
    protected virtual void CreateLightningBlotThrow()
    {
    }
    public void PlayLightningBlotEffThrow(float _duration)
    {
        if (!lightningBlotThrow)
            CreateLightningBlotThrow();
        if (lightningBlotThrow)
        {
            lightningBlotThrow.SetActiveRecursively(true);
        }
        if (_duration > 0)
            Invoke("StopLightningBlotEffThrow", _duration);
    }
    public void StopLightningBlotEffThrow()
    {
        if (lightningBlotThrow)
        {
            lightningBlotThrow.SetActiveRecursively(false);
        }
    }
    #endregion

    Dictionary<IR_ITEM_TYPE, PropParam> m_PropParams = new Dictionary<IR_ITEM_TYPE, PropParam>();
    [HideInInspector]
    public IR_ITEM_TYPE IRLastItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_INVALID;

    Dictionary<IR_PLAYER_SKILL, PVPSkill> m_SkillParams = new Dictionary<IR_PLAYER_SKILL, PVPSkill>();
    public PropParam GetPropParam(Protocol.IR_ITEM_TYPE type)
    {
        PropParam param = null;
        m_PropParams.TryGetValue(type, out param);
        return param;
    }
    public void SetPropParam(Protocol.IR_ITEM_TYPE type, PropParam para)
    {
        if (m_PropParams.ContainsKey(type))
            m_PropParams[type] = para;
        else
            m_PropParams.Add(type, para);
    }
    public PVPSkill GetSkillParam(Protocol.IR_PLAYER_SKILL type)
    {
        PVPSkill param = null;
        m_SkillParams.TryGetValue(type, out param);
        return param;
    }
    public void SetSkillParam(Protocol.IR_PLAYER_SKILL type, PVPSkill para)
    {
        if (m_SkillParams.ContainsKey(type))
            m_SkillParams[type] = para;
        else
            m_SkillParams.Add(type, para);
    }

    public virtual void irInitParams(STPVPPlayerGameData param)
    {
        ssPlayerProfile profile = ssPlayerProfile.Instance;
        float minSpreadPos = 0;
        float maxSpreadPos = 0;

        if (irItemRaceInfo.LoginReadyPara.bPlayerNum == 2)
        {
            minSpreadPos = -5;
            maxSpreadPos = 5;
        }
        else
        {
            minSpreadPos = -10;
            maxSpreadPos = 10;
        }
        
        int startIndex = irItemRaceInfo.GetPlayerStartPosIndex(param.dwPlayerUID);
        irPlayerRank = startIndex + 1;

        float startPosX = irItemRaceManager.Instance.CalcSpread(minSpreadPos, maxSpreadPos, startIndex, irItemRaceInfo.LoginReadyPara.bPlayerNum);
        transform.position = new Vector3(startPosX, 0, 1);
        irPlayerSkill = new Protocol.IR_PLAYER_SKILL[irItemRaceManager.IR_MAX_SKILL_NUM_PER_PLAYER];

        ssLogger.Log(name + " param.bPVPSkillNum:" + param.bPVPSkillNum);
        for (int i = 0; i < irPlayerSkill.Length && i < param.bPVPSkillNum; ++i)
        {
            uint skillId = param.astPVPSkill[i].bPVPSkillID;
            if (skillId >= IRCar.IR_PLAYER_SKILL_MAX)
                skillId = 0;
            irPlayerSkill[i] = (Protocol.IR_PLAYER_SKILL)skillId;
            ssLogger.Log(name + " skill index :" + i + " skill type:" + irPlayerSkill[i]);
            SetSkillParam((IR_PLAYER_SKILL)param.astPVPSkill[i].bPVPSkillID, param.astPVPSkill[i]);
        }

        foreach (PropParam prop in param.astPropParam)
        {
            SetPropParam((IR_ITEM_TYPE)prop.bPropID, prop);
        }

        PVPMulGameVehicleParam vParam = param.stPVPMulGameVehicleParam;
        AccelerationCurve = profile.GetAccelCurve(vParam.bAccelerationCurveID);
        MaxSpeed = vParam.dwMaxSpeed * 0.001f;
        Damping = vParam.dwDamping * 0.001f;
        AccelCoef = vParam.dwAccelCoef * 0.001f;
        MaxCrossSpeed = vParam.dwMaxCrossSpeed * 0.001f;
        MaxCrossModelAngle = vParam.dwMaxCrossModelAngle * 0.001f;
        CrossModelAngleLerp = vParam.dwCrossModelAngleLerp * 0.001f;
        MaxSpeedFactorLimit = vParam.dwMaxSpeedFactorLimit * 0.001f;
        AntiSlowdown = vParam.dwAntiSlowdown * 0.001f;

        this.HideAntiCollider();
    }

    public virtual void irSetWeaponsTarget(GameObject target)
    {
        WeaponController controller = GetWeaponController();
        if (controller != null)
        {
            foreach (LauncherBase base_class in controller.WeaponLists)
            {
                if (base_class != null)
                {
                    base_class.Target = target;
                }
            }
        }
    }

    public virtual void irUpdateFinish()
    {
        if (!irItemRaceManager.Instance.SinglePlayerMode && IsNPC())
            return;

        if (_fLastDistance.Value <= irItemRaceManager.Instance.FinishDistance
            && ssGameWorld.Instance.fCurDistance > irItemRaceManager.Instance.FinishDistance)
        {
            if (!IsNPC())
            {
                irItemRaceInfo.RequestEndMultipleGame();
                irItemRaceInfo.RequestMulHelloCurRacerInfo(1);

                if (irItemRaceManager.Instance.gameState == IR_GAME_STATE.IR_GAME_STATE_RACING)
                    irItemRaceManager.Instance.gameState = IR_GAME_STATE.IR_GAME_STATE_OVER_COUNTING;
            }
            if (irItemRaceManager.Instance.SinglePlayerMode || irItemRaceManager.bTutorialMode)
                irItemRaceManager.Instance.OnPlayerFinished(UID, irPlayerRank);
        }
        _fLastDistance.Value = ssGameWorld.Instance.fCurDistance;
    }

    public virtual BufferItem[] GetDynamicBufferItemArray()
    {
        return null;
    }

    [HideInInspector]
    public bool ShieldStatus { get { return _ShieldStatus.Value > 0; } set { if (value) _ShieldStatus.Value ++; else _ShieldStatus.Value--; } }
    private IntCrypto _ShieldStatus = new IntCrypto(0);
    [HideInInspector]
    public bool DevilStatus { get { return _DevilStatus.Value; } set { _DevilStatus.Value = value; } }
    private BoolCrypto _DevilStatus = new BoolCrypto(false);
    protected IR_ITEM_TYPE m_irItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_INVALID;
    [HideInInspector]
    public virtual IR_ITEM_TYPE IRItemType { get { return m_irItemType; } set { m_irItemType = value; } }
    protected IR_ITEM_TYPE m_irCopyItemType = IR_ITEM_TYPE.IR_ITEM_TYPE_INVALID;
    [HideInInspector]
    public virtual IR_ITEM_TYPE IrCopyItemType { get { return m_irCopyItemType; } set { m_irCopyItemType = value; } }

    protected Vector3 SyncAdditionalVecl
    {
        get
        {
            return _SyncAdditionalVecl.ToVec3();
        }
        set
        {
            _SyncAdditionalVecl.SetVec3(value);
        }
    }

    private CryptVector _SyncAdditionalVecl = new CryptVector();
    [HideInInspector]
    public bool CatchingUpStatus { get { return _CatchingUpStatus.Value; } set { _CatchingUpStatus.Value = value; } }
    
    private BoolCrypto _CatchingUpStatus = new BoolCrypto(false);
    public float CatchingUpFactor { get { return _CatchingUpFactor.Value; } set { _CatchingUpFactor.Value = value; } }
    private FloatCrypto _CatchingUpFactor = new FloatCrypto(1);  // >=1
    public float irMaxSpeedFactor { get { return _irMaxSpeedFactor.Value; } set { _irMaxSpeedFactor.Value = value; } }
    private FloatCrypto _irMaxSpeedFactor = new FloatCrypto(1);  // >=1
    [HideInInspector]
    public int irPlayerRank { get { return _irPlayerRank.Value; } set { _irPlayerRank.Value = value; } }
    private IntCrypto _irPlayerRank = new IntCrypto(0);  // >=1
    [HideInInspector]
    public Protocol.IR_PLAYER_SKILL[] irPlayerSkill = new Protocol.IR_PLAYER_SKILL[0];
    [HideInInspector]
    public bool irOnlineStatus { get { return _irOnlineStatus.Value; } set { _irOnlineStatus.Value = value; } }
    private BoolCrypto _irOnlineStatus = new BoolCrypto(true);
    [HideInInspector]
    public bool irFinishedStatus { get { return _irFinishedStatus.Value; } set { _irFinishedStatus.Value = value; } }
    private BoolCrypto _irFinishedStatus = new BoolCrypto(false);

    public float MaxCrossSpeed { get { return _MaxCrossSpeed.Value; } set { _MaxCrossSpeed.Value = value; } }
    private FloatCrypto _MaxCrossSpeed = new FloatCrypto(11);
    public float MaxSpeedFactorLimit { get { return _MaxSpeedFactorLimit.Value; } set { _MaxSpeedFactorLimit.Value = value; } }
    private FloatCrypto _MaxSpeedFactorLimit = new FloatCrypto(1.2f);
    public float AntiSlowdown { get { return _AntiSlowdown.Value; } set { _AntiSlowdown.Value = value; } }
    private FloatCrypto _AntiSlowdown = new FloatCrypto(0);
    protected float MaxCrossModelAngle = 15;
    protected float CrossModelAngleLerp = 5;

    public ssNPCVehicle GetNearestNpc(float MinRelativeZ, float MaxRelativeZ, float MaxRelativeX, float MinAbsoluteX, float MaxAbsoluteX)
    {
        Vector3 center = transform.position;
        Vector3 extend = new Vector3(MaxRelativeX, 10, MaxRelativeZ);
        int QueryCount = CollisionEngine.OverlapTest(ref center, ref extend, CollisionBehaviour.EColliderGroup.NpcVehicle);
        ssNPCVehicle Vh = null;
        float MinDistance = float.MaxValue;
        CollisionEngine.FHitObject[] QueryResult = CollisionEngine.QueryResult;
        for (int i = 0; i < QueryCount; ++i)
        {
            var ret = QueryResult[i];
            CollisionBehaviour owner = CollisionEngine.GetColliderOwner<CollisionBehaviour>(ret.Index);
            if (owner == null || !owner.CachedGO.active)
                continue;
            ssNPCVehicle tmpVh = owner.GetComponent<ssNPCVehicle>();
            if (tmpVh)
            {
                Vector3 tmpP = tmpVh.transform.position;
                Vector3 tmpDistance = tmpP - center;
                if (tmpDistance.z >= MinRelativeZ
                    && MinAbsoluteX <= tmpP.x && tmpP.x <= MaxAbsoluteX)
                {
                    float tmpDistanceZ = tmpDistance.magnitude;
                    if (tmpDistanceZ < MinDistance)
                    {
                        MinDistance = tmpDistanceZ;
                        Vh = tmpVh;
                    }
                }
            }
        }
        return Vh;
    }

    public virtual void OnCutIn(Vector3 position, ChaLevelType eChaLevel = ChaLevelType.None) { }
	GameObject LastChaVehicle = null;
    public void ProcessCloneGhostCollision(ssNPCVehicle hitedVehicle, bool bGhost)
    {
        if (hitedVehicle && IsNPC())
        {
            if (!bGhost)
            {
                if (hitedVehicle.IsCloneGhost)
                {
                    hitedVehicle.OnCloneGhostBufferCha(gameObject);
                }
            }
            else
            {
                ssNPCVehicle myVh = this as ssNPCVehicle;
                if (myVh.IsCloneGhost && !hitedVehicle.GhostMode)
                {
                    myVh.OnCloneGhostBufferCha(hitedVehicle.gameObject);
                }
            }
        }
    }
    public void OnCloneGhostBufferCha(GameObject HitedTarget)
    {
        if (OnBufferCha(HitedTarget))
        {
            CloneGhostBuffer _buff = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_CLONE_GHOST) as CloneGhostBuffer;
            if (_buff)
            {
                _buff.OnCloneGhostCha();
            }
        }
    }

    public bool OnBufferCha(GameObject HitedTarget)
    {
        if (HitedTarget)
        {
            if (LastChaVehicle == HitedTarget)
                return false;
            LastChaVehicle = HitedTarget;
            CutTester chaTester = HitedTarget.GetComponent<CutTester>();
            if (chaTester)
            {
                ssNPCVehicle.PlayPassingRandomSound();
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, this, transform.position, true, false, -1, false, ssGameWorld.EnableComboLevel ? 3.0f : 0);
                chaTester.RecordRealComboTimesAndDistance();
                return true; 
            }
        }
        return false;
    }
    public virtual void TransformCarToRobot(bool bForce = false ,bool bSpecialEvent = false)
    {
    }
    public virtual void TransformRobotToCar(bool bForce = false ,bool isCrossfade = true)
    {
    }
    #endregion
}
