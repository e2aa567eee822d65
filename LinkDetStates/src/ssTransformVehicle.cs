/*
 * Drives a player vehicle that switches between a car form and a robot form by animating three
 * models: robot, car and shadow. Fake copies of these models are used while possessing another
 * vehicle. SetTransformState is the single gate for every form animation: it checks the lock,
 * records curAnimType and plays clips. Its RTC and CTR cases flip bRobotForm, whose setter pauses
 * or resumes gas use and logs robot-form time. TransformCarToRobot and TransformRobotToCar cancel
 * conflicting buffers, set a locked transition and notify the skill detectors. ActiveTransformMode
 * releases that lock when it shows the matching final model.
 */
using System.Collections.Generic;
using UnityEngine;

public class ssTransformVehicle : ssPlayerVehicle
{
	/// <summary>
	/// Time.time at which robot form was entered, or 0 while in car form; the bRobotForm setter
	/// subtracts it from the current time to log how long robot form lasted.
	/// </summary>
	public FloatCrypto fStartRobotTime = new FloatCrypto(0.0f);

	public float lastTime;

	/// <summary>
	/// Backing store for bRobotForm; false means car form.
	/// </summary>
	private BoolCrypto _bRobotForm = new BoolCrypto(false);

	//robot= human, car=vehicle

	private bool beStopMode = false;

	/// <summary>
	/// The robot, car and shadow models are animated together during RTC and CTR transitions, while
	/// other animation types only play on robotMode.
	/// </summary>
	public TransformAnimMode robotMode;

	public TransformAnimMode carMode;

	public TransformAnimMode shadowMode;

	/// <summary>
	/// Shield object used in robot form in place of the base AntiCollider; SwitchCollider and
	/// ShowShieldNormal pick between the two by form.
	/// </summary>
	public GameObject transAntiCollider;

	/// <summary>
	/// Animation component driven by PlaySkillSocketAnim and StopSKillSocketAnim; both do nothing
	/// while it is unassigned.
	/// </summary>
	public Animation skillSocketController;

	public TransAnimGroup animGroup;

	/// <summary>
	/// Flipped in Update when a cut test fires and flipped back 0.1 s later by reverseCharAnimOn.
	/// </summary>
	private bool charAnimOn = false;

	/// <summary>
	/// The three fake models are filled by PrepareFakeVehicle and stay null until then, while
	/// ActiveCorpMode and SetCorpState use them without null checks.
	/// </summary>
	private TransformAnimMode fakeRobotMode;

	private TransformAnimMode fakeCarMode;

	private TransformAnimMode fakeShadowMode;

	/// <summary>
	/// Created on the first AddTCarSkillDetector call, so it stays null when no skill detector was
	/// attached; every notification loop checks for that.
	/// </summary>
	private List<ssTCarSkillDetector> detectorList;

	public SoundEffectType iLeftStepType = SoundEffectType.left_foot;

	public SoundEffectType iRightStepType = SoundEffectType.right_foot;

	/// <summary>
	/// Every instance of this class reports itself as a transforming car.
	/// </summary>
	public override bool bTransformCar
	{
		get { return true; }
	}

	/// <summary>
	/// Side effects run only on a real change, so assigning the current value does nothing.
	/// </summary>
	public override bool bRobotForm
	{
		get { return _bRobotForm.Value; }
		set
		{
			if (_bRobotForm.Value != value)
			{
				_bRobotForm.Value = value;
				// Entering robot form starts the timer, stops gas consumption and silences all
				// three engine sounds. Leaving it logs the elapsed time, for example 20.5 − 12.0 =
				// 8.5 s, then clears the timer and resumes gas.
				if (value)
				{
					fStartRobotTime.Value = Time.time;
					StopGasConsume();
					StopVehicleSound(VehicleSoundType.engineSound1);
					StopVehicleSound(VehicleSoundType.engineSound2);
					StopVehicleSound(VehicleSoundType.engineSound3);
				}
				else
				{
					GameDataStaticMgr.RecordRobotFormTime(Time.time - fStartRobotTime.Value);
					fStartRobotTime.Value = 0f;
					ResumeGasConsume();
				}
			}
		}
	}

	/// <summary>
	/// While this is not TR_NONE, SetTransformState accepts only this same type; it is cleared by
	/// Unlock or ForceUnlock.
	/// </summary>
	private TransformAnimType lockType = TransformAnimType.TR_NONE;

	/// <summary>
	/// Last type accepted by SetTransformState, after RUN and RUSH have been resolved. CanFly,
	/// EnterFlyMode, OnAnimationEnd and the energy and incline properties read it.
	/// </summary>
	public TransformAnimType curAnimType = TransformAnimType.TR_NONE;

	//飞行逻辑
	private readonly ssVehicle.CryptVector normalCutBoxSize = new ssVehicle.CryptVector();

	/// <summary>
	/// These saved sizes are written by SetCutColliderToFlyMode and read back by
	/// SetCutColliderToNormal.
	/// </summary>
	private readonly ssVehicle.CryptVector normalGreateBoxSize = new ssVehicle.CryptVector();

	private readonly ssVehicle.CryptVector normalPerfectBoxSize = new ssVehicle.CryptVector();

	public override bool WingFlyStatus
	{
		get { return wingFlyStatus.Value; }
		set { wingFlyStatus.Value = value; }
	}

	/// <summary>
	/// A cut test runs only in normal control mode. Horizontal velocity picks the animation with a
	/// ±0.1 dead zone: x = −0.3 gives left, 0.3 gives right, and 0.05 gives front.
	/// </summary>
	protected override void Update()
	{
		base.Update();

		if (StartCutTest)
		{
			if (ControlMode == EPlayerVehicleControlMode.PVCM_Normal)
			{
				if (Velocity.x < -0.1f)
				{
					SetTransformState(TransformAnimType.TR_CHARLEFT, false);
				}
				else if (Velocity.x > 0.1f)
				{
					SetTransformState(TransformAnimType.TR_CHARRIGHT, false);
				}
				else
				{
					SetTransformState(TransformAnimType.TR_CHARFRONT, false);
				}
				charAnimOn = !charAnimOn;
				// StartCutTest is true here, so toggling it clears it and each request plays one
				// animation.
				StartCutTest = !StartCutTest;
				Invoke("reverseCharAnimOn", 0.1f);
			}
		}
	}

	void reverseCharAnimOn()
	{
		charAnimOn = !charAnimOn;
	}

	protected override void Awake()
	{
		base.Awake();

		InitAnim();
	}

	/// <summary>
	/// Order matters: weapon sockets are collected before ImmediatelyTransform hides them, and the
	/// vehicle snaps to car form before the detectors start.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		EquipRobotItems();
		// Jumps straight to the end of the robot-to-car transition, so the vehicle starts as a car
		// with no visible animation.
		ImmediatelyTransform(false);
		AttachSkillDetector();

		this.WingFlyStatus = false;
	}

	public void EquipRobotItems()
	{
		// The socket scan runs after the garage equip, so it finds sockets under whatever was
		// attached, and then all weapons are hidden.
		Transform_Garage.EquipRobotItems(this.robotMode.transform, VehicleID);
		InitWeaponSocket();
		CloseWeapon();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Shows the model matching bRobotForm 0.3 s after the object is enabled.
		Invoke("EableCheck", 0.3f); //暂时性的修改
	}

	protected override void PrepareFakeVehicle()
	{
		// Runs only once per fake vehicle and only when PossessData.Native is set. The fake must
		// have children named RC_R, RC_C and FakeShadow(Clone), each carrying a TransformAnimMode.
		if (FakeVehicle || !PossessData.Native)
		{
			return;
		}

		base.PrepareFakeVehicle();

		Transform child = null;

		child = FakeVehicle.transform.Find("RC_R");
		this.fakeRobotMode = child.GetComponent<TransformAnimMode>();

		child = FakeVehicle.transform.Find("RC_C");
		this.fakeCarMode = child.GetComponent<TransformAnimMode>();

		child = FakeVehicle.transform.Find("FakeShadow(Clone)");
		this.fakeShadowMode = child.GetComponent<TransformAnimMode>();
	}

	public override bool TryToPossess(ssNPCVehicle targetVehicle)
	{
		// The clone beast is killed before base possession is attempted, whether or not possession
		// then succeeds.
		BeforeToPossess();

		if (base.TryToPossess(targetVehicle))
		{
			// On success the fake plays the possession clip for the current form, and the real
			// model snaps to the end of that form's transition.
			if (this.bRobotForm)
			{
				SetCorpState(TransformAnimType.TR_POSSESS_R);
			}
			else
			{
				SetCorpState(TransformAnimType.TR_POSSESS_C);
			}

			ImmediatelyTransform(this.bRobotForm);
			return true;
		}
		return false;
	}

	private void BeforeToPossess()
	{
		// Each step is null-checked, so a missing manager, buffer item or buffer of another type
		// just skips the kill.
		if (ssBufferMgr.Instance != null && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_TCarCloneBeast))
		{
			var bufferItem = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarCloneBeast);
			if (bufferItem != null)
			{
				CloneBeastBuffer cloneBeastBuffer = bufferItem as CloneBeastBuffer;
				if (cloneBeastBuffer != null)
				{
					cloneBeastBuffer.KillBeast();
				}
			}
		}
	}

	protected override bool ProcessCollision(RaycastHit HitInfo)
	{
		bool result = base.ProcessCollision(HitInfo);

		// Only robot form reacts, and only to collisions the base accepted. Left and right hits
		// play the destroy-car clips without blending, a front hit blends into the collision clip,
		// and other directions change nothing.
		if (result)
		{
			if (bRobotForm)
			{
				ssVehicle.Direction dir = GetCollisionDir(HitInfo);

				if (dir == ssVehicle.Direction.Left)
				{
					SetTransformState(TransformAnimType.TR_DESTORYCAR_LEFT, false);
				}
				else if (dir == ssVehicle.Direction.Right)
				{
					SetTransformState(TransformAnimType.TR_DESTORYCAR_RIGHT, false);
				}
				else if (dir == ssVehicle.Direction.Front)
				{
					SetTransformState(TransformAnimType.TR_COLLISION, true);
				}
			}
		}

		return result;
	}

	private void EableCheck()
	{
		if (this.bRobotForm)
		{
			ActiveTransformMode(TransformModeState.TRS_ROBOT);
		}
		else
		{
			ActiveTransformMode(TransformModeState.TRS_CAR);
		}
	}

	protected override void HideAntiCollider()
	{
		base.HideAntiCollider();
		// Also hides the robot-form shield so the base hide covers both forms.
		if (transAntiCollider)
		{
			transAntiCollider.SetActiveRecursively(false);
		}
	}

	public override void ShowShieldNormal(bool active)
	{
		// Does nothing at all while an irItemRaceManager instance exists.
		if(irItemRaceManager.Instance)
		{
			return;
		}

		// The shield for the current form is shown with its position and rotation reset, and any
		// pending hide is cancelled. With active false it plays its fly-off clip and hides after 1
		// s; with active true it stays visible.
		if (bRobotForm)
		{
			if (transAntiCollider)
			{
				Animation anim = transAntiCollider.GetComponent<Animation>();
				transAntiCollider.SetActiveRecursively(true);
				anim.Stop("Aniticollider_Fly");
				transAntiCollider.transform.localPosition = ssUtil.ZeroVect;
				transAntiCollider.transform.localEulerAngles = ssUtil.ZeroVect;

				CancelInvoke("HideAntiCollider");

				if (!active)
				{
					anim.Play("Aniticollider_Fly");
					Invoke("HideAntiCollider", 1.0f);
				}
			}
		}
		else
		{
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
					Invoke("HideAntiCollider", 1.0f);
				}
			}
		}
	}

	public override void OnLanded()
	{
		IsJumping = false;
		bInitiativeJumping = false;
		// The car landing clip plays only in car form, and only for a non-NPC or a fall faster
		// than 2 downward. An NPC landing at y = −1 plays nothing.
		if (!bRobotForm && (Velocity.y < -2.0f || !IsNPC()) )
		{
			PlayAnimation("PlayerCar_Landing", 1.0f);
		}
		Velocity.y = 0f;
		delegateGravity = -1f;

		//Instantiate Land Effect
		if (JumpCDTimer < 0)
		{
			//high
			if (jumpHighInst)
			{
				jumpHighInst.SetActiveRecursively(true);
			}
		}
		else
		{
			//normal
			if (JumpNormal)
			{
				jumpNormalInst.SetActiveRecursively(true);
			}
		}
		Invoke("StopJumpEffect", 1.0f);

		// Blends to the landing clip, which plays only in robot form; OnAnimationEnd later returns
		// it to run.
		SetTransformState(TransformAnimType.TR_ONLAND, true);

		PlayLandSound();
	}

	protected override void PlayLandSound()
	{
		// Robot form uses its own thud effect instead of the base car landing sound.
		if (bRobotForm)
		{
			if (ssAudioManager.Instance != null)
			{
				ssAudioManager.Instance.playEffect(SoundEffectType.down, this.Position);
			}
		}
		else
		{
			base.PlayLandSound();
		}
	}

	protected override void PlayFrontCollision()
	{
		// Robot form plays the impact effect at the vehicle position.
		if (bRobotForm)
		{
			if (ssAudioManager.Instance != null)
			{
				ssAudioManager.Instance.playEffect(SoundEffectType.impact, this.Position);
			}
		}
		else
		{
			base.PlayLandSound();
		}
	}

	protected override void PostMoveNormal()
	{
		base.PostMoveNormal();
		// In robot form the target pitch is forced to 0 after every normal move.
		if(bRobotForm)
		{
			DestPitch = 0.0f;
		}
	}

	public override void Jump()
	{
		// A jump needs jumping enabled, a cooldown below 0.01, no jump in progress and fewer than
		// 3 counted no-oil jumps. NoOilJumpCount grows only when there is no gas, no nitro and no
		// award level, so once it reaches 3 every jump is refused.
		if (mEnableJump && JumpCDTimer < 0.01f && !bJumping && NoOilJumpCount < 3)
		{
			if (!mGasStatus && !No2Mode && !ssPlayerVehicle.InAwardLevelStatus)
			{
				NoOilJumpCount++;
			}

			GameDataStaticMgr.totalJumpCount++;
			Velocity.y += this.JumpSpeed;
			IsJumping = true;
			bInitiativeJumping = true;
			InitiativeJumpStartTime = Time.time;
			JumpCDTimer = JumpCD;

			if (!bRobotForm)
			{
				// Clip names containing JumpShake are collected once, on the first car-form jump,
				// and reused afterwards.
				if (animJumpName.Count <= 0)
				{
					foreach (AnimationState state in VehicleAnimation)
					{
						if(state.clip.name.Contains("JumpShake"))
						{
							animJumpName.Add(state.clip.name);
						}
					}
				}
				// Range(0, Count) with int bounds excludes Count; nothing is played when no
				// JumpShake clip exists.
				if (animJumpName.Count > 0)
				{
					int randomID = UnityEngine.Random.Range(0, animJumpName.Count);
					PlayAnimation(animJumpName[randomID].ToString());
				}
			}

			// Blends to the jump clip, which animates only in robot form, but the jump sound plays
			// in both forms.
			SetTransformState(TransformAnimType.TR_JUMP, true);
            PlayVehicleSound(VehicleSoundType.jumpSound);
		}
	}

	public override void OnRootMotionEnd()
	{
		base.OnRootMotionEnd();
		// TR_RUN is turned into TR_RUSH inside SetTransformState while nitro mode is on.
		SetTransformState(TransformAnimType.TR_RUN, true);
	}

	public override void EnterFlyMode(float bufferlife, float flySpeed, bool generateCoin)
	{
		// When no state is set, or a car-to-robot transition is still running, the model first
		// snaps to the end of the current form.
		if (curAnimType == TransformAnimType.TR_CTR || curAnimType == TransformAnimType.TR_NONE)
		{
			ImmediatelyTransform(bRobotForm);
		}

		// Flight starts only if the TR_FLY state is accepted, so a lock on another type blocks the
		// whole fly mode, including the detector notifications.
		if (SetTransformState(TransformAnimType.TR_FLY, true))
		{
			base.EnterFlyMode(bufferlife, flySpeed, generateCoin);

			//Notify Detectors
			if (detectorList != null)
			{
				for (int i = 0, imax = detectorList.Count; i < imax; i++)
				{
					var detector = detectorList[i];
					if (detector)
					{
						detector.OnEnterFlyMode();
					}
				}
			}
		}
	}

	public override void LeaveFlyMode()
	{
		// Leaving flight hands over to the jump state so that landing follows through OnLanded.
		base.LeaveFlyMode();
		SetTransformState(TransformAnimType.TR_JUMP, true);

		//Notify Detectors
		if (detectorList != null)
		{
			for (int i = 0, imax = detectorList.Count; i < imax; i++)
			{
				var detector = detectorList[i];
				if (detector)
				{
					detector.OnExitFlyMode();
				}
			}
		}
	}

	//奖励关飞行模式下
	public override void EnterAwardLevelFlyMode(float flySpeed)
	{
		// Unlike EnterFlyMode, this always snaps and enters the base award flight; the TR_FLY
		// request may still be refused by a lock.
		ImmediatelyTransform(bRobotForm);
		base.EnterAwardLevelFlyMode(flySpeed);
		SetTransformState(TransformAnimType.TR_FLY, true);
	}

	public override void LeaveAwardLevelFly()
	{
		base.LeaveAwardLevelFly();
		SetTransformState(TransformAnimType.TR_JUMP, true);
	}

	public void EnterWingFlyMode(float bufferlife, float flySpeed, bool generateCoin)
	{
		if (curAnimType == TransformAnimType.TR_CTR || curAnimType == TransformAnimType.TR_NONE)
		{
			ImmediatelyTransform(bRobotForm);
		}

		// Same flow as EnterFlyMode, but with the skill flight clip, while still using the base
		// EnterFlyMode.
		if (SetTransformState(TransformAnimType.TR_FLY_SKILL, true))
		{
			base.EnterFlyMode(bufferlife, flySpeed, generateCoin);

			//Notify Detectors
			if (detectorList != null)
			{
				for (int i = 0, imax = detectorList.Count; i < imax; i++)
				{
					var detector = detectorList[i];
					if (detector)
					{
						detector.OnEnterFlyMode();
					}
				}
			}
		}
	}

	//修改CutTesterRB在空中无死角
	public void SetCutColliderToFlyMode()
	{
		// Saves the current sizes, then stretches each box to twice the fly height, for example 5
		// → 10. Calling it twice before SetCutColliderToNormal overwrites the saved sizes with the
		// stretched ones.
		var BC = CutTesterRB.GetComponent<BoxCollider>();
		if (BC)
		{
			var boxSize = BC.size;
			normalCutBoxSize.SetVec3(boxSize);
			normalGreateBoxSize.SetVec3(GreatCheckBoxSize.ToVec3());
			normalPerfectBoxSize.SetVec3(PerfectCheckBoxSize.ToVec3());

			boxSize.y = m_FlyDestHeight * 2;
			BC.size = boxSize;

			GreatCheckBoxSize.y = m_FlyDestHeight * 2;
			PerfectCheckBoxSize.y = m_FlyDestHeight * 2;
		}
	}

	public void SetCutColliderToNormal()
	{
		var BC = CutTesterRB.GetComponent<BoxCollider>();
		if (BC)
		{
			// The cut box gets its full saved size back, but the great and perfect boxes only get
			// their height back.
			BC.size = normalCutBoxSize.ToVec3();
			GreatCheckBoxSize.y = normalGreateBoxSize.ToVec3().y;
			PerfectCheckBoxSize.y = normalPerfectBoxSize.ToVec3().y;
		}
	}

	public void SetPickupColliderToFlyMode()
	{
		if (PickupTesterCollider)
		{
			var center = PickupTesterCollider.center;
			var size = PickupTesterCollider.size;

			// The box spans from the vehicle down to one fly height below it. With a fly height of
			// 6, center y is −3 and size y is 6, covering local y 0 to −6.
			center.y = -m_FlyDestHeight / 2;
			size.y = m_FlyDestHeight;
			this.SetPickupColliderCfg(center, size);
		}
	}

	public void SetPickupColliderCfg(Vector3 center, Vector3 size)
	{
		if (PickupTesterCollider)
		{
			PickupTesterCollider.center = center;
			PickupTesterCollider.size = size;
		}
	}

	public void ActiveTransformMode(TransformModeState modeState)
	{
		// Each case shows or hides the car and robot models and calls SwitchSocket twice, ending
		// on the current form. It then releases the lock held by the transition into that mode,
		// and every case ends by hiding the weapons.
		switch (modeState)
		{
		case TransformModeState.TRS_BOTH:
			if (!carMode.gameObject.active)
			{
				carMode.gameObject.SetActiveRecursively(true);
			}

			SwitchSocket(false);

			if (!robotMode.gameObject.active)
			{
				robotMode.gameObject.SetActiveRecursively(true);
			}

			SwitchSocket(bRobotForm);

			break;
		case TransformModeState.TRS_CAR:
			//show car, hide robot and shadow
			if (!carMode.gameObject.active)
			{
				carMode.gameObject.SetActiveRecursively(true);
			}

			SwitchSocket(false);

			if (robotMode.gameObject.active)
			{
				robotMode.gameObject.SetActiveRecursively(false);
			}

			SwitchSocket(bRobotForm);

			// The shield is switched to the current form only while the protected state is on.
			if (BeProtectedState)
			{
				SwitchCollider(bRobotForm);
			}

			Unlock(TransformAnimType.TR_RTC);

			break;
		case TransformModeState.TRS_ROBOT:
			//show robot and shadow, hide car
			if (carMode.gameObject.active)
			{
				carMode.gameObject.SetActiveRecursively(false);
			}

			SwitchSocket(false);

			if (!robotMode.gameObject.active)
			{
				robotMode.gameObject.SetActiveRecursively(true);
			}

			SwitchSocket(bRobotForm);

			if (BeProtectedState)
			{
				SwitchCollider(bRobotForm);
			}

			// Reaching robot mode releases the car-to-robot lock and shows the robot skill buttons
			// when the in-game menu exists.
			Unlock(TransformAnimType.TR_CTR);
			if(MenuComponent<MenuInGame>.HasInstance)
			{
				MenuComponent<MenuInGame>.Instance.ShowTCarSkillButtons();
			}

			break;
		}

		CloseWeapon();
	}

	public void ActiveCorpMode(TransformModeState modeState)
	{
		// Toggles only the fake models used for possession; TRS_NONE hides all three.
		switch (modeState)
		{
		case TransformModeState.TRS_BOTH:
			fakeRobotMode.gameObject.SetActiveRecursively(true);
			fakeCarMode.gameObject.SetActiveRecursively(true);
			fakeShadowMode.gameObject.SetActiveRecursively(true);
			break;
		case TransformModeState.TRS_CAR:
			fakeRobotMode.gameObject.SetActiveRecursively(false);
			fakeCarMode.gameObject.SetActiveRecursively(true);
			fakeShadowMode.gameObject.SetActiveRecursively(true);
			break;
		case TransformModeState.TRS_ROBOT:
			fakeRobotMode.gameObject.SetActiveRecursively(true);
			fakeCarMode.gameObject.SetActiveRecursively(false);
			fakeShadowMode.gameObject.SetActiveRecursively(true);
			break;
		case TransformModeState.TRS_NONE:
			fakeRobotMode.gameObject.SetActiveRecursively(false);
			fakeCarMode.gameObject.SetActiveRecursively(false);
			fakeShadowMode.gameObject.SetActiveRecursively(false);
			break;
		}
	}

	//transform
	private bool CanChangeTransState(TransformAnimType _newAnimType)
	{
		// TR_NONE is never accepted. Under a lock only the locked type passes: with CTR locked,
		// RUN is refused and CTR is accepted.
		return
			_newAnimType != TransformAnimType.TR_NONE &&
			(lockType == TransformAnimType.TR_NONE || lockType == _newAnimType);
	}

	public bool SetTransformState(TransformAnimType animType, bool isCrossfade = true, bool isLock = false,
									string customAnimName = "", float customBlendTime = 0)
	{
		// Returns false and changes nothing when refused. Otherwise it records the type, applies
		// the lock if asked and plays the clips, and it returns true even when nothing plays, such
		// as a default-case type in car form.
		if (!CanChangeTransState(animType))
		{
			return false;
		}

		// Run and rush are the same request; nitro mode decides which clip is used.
		if (animType == TransformAnimType.TR_RUN ||
			animType == TransformAnimType.TR_RUSH)
		{
			if(this.bShowPlayRushAnim())
			{
				animType = TransformAnimType.TR_RUSH;
			}
			else
			{
				animType = TransformAnimType.TR_RUN;
			}
		}		

		ssLogger.Log("<<Transform>>SetTransformState_" + animType.ToString() + "_Time = " + Time.time);

		if (isLock)
		{
			lockType = animType;
		}

		curAnimType = animType;

		switch (animType)
		{
			case TransformAnimType.TR_RTC:
				//如果使用PlayAnim方法，dataAfterDelay里的数据会被清除
				ActiveTransformMode(TransformModeState.TRS_BOTH);
				// Both models are shown for the blend, and the form flag flips at the start of the
				// clip rather than at its end.
				if (isCrossfade)
				{
					robotMode.CrossfadeAnim(animType);
					carMode.PlayAnim(animType);
				}
				else
				{
					robotMode.PlayAnim(animType);
					carMode.PlayAnim(animType);
				}
				shadowMode.PlayAnim(animType);
				bRobotForm = false;
				if (BeProtectedState)
				{
					SwitchCollider(bRobotForm);
				}
				break;
			case TransformAnimType.TR_CTR:
				ActiveTransformMode(TransformModeState.TRS_BOTH);
				// Same pattern as RTC in the other direction, and it also moves the fly socket and
				// speed effect to robot form right away.
				if (isCrossfade)
				{
					robotMode.PlayAnim(animType);
					carMode.CrossfadeAnim(animType);
				}
				else
				{
					robotMode.PlayAnim(animType);
					carMode.PlayAnim(animType);
				}
				shadowMode.PlayAnim(animType);
				bRobotForm = true;
				if (BeProtectedState)
				{
					SwitchCollider(bRobotForm);
				}
				SwitchSocket(bRobotForm);
				break;
			case TransformAnimType.TR_SKILL:
				// Plays the named clip on the robot only, in robot form and only when a name is
				// given; the custom blend time is used only when crossfading.
				if (bRobotForm && customAnimName != string.Empty)
				{
					if (isCrossfade)
					{
						robotMode.CrossfadeAnim(customAnimName, customBlendTime);
					}
					else
					{
						robotMode.PlayAnimName(customAnimName);
					}
				}
				break;
			default:
				// Every other type animates only the robot, so in car form it only updates
				// curAnimType.
				if (bRobotForm)
				{
					if (isCrossfade)
					{
						robotMode.CrossfadeAnim(animType);
					}
					else
					{
						robotMode.PlayAnim(animType);
					}
				}
				break;
		}

		return true;
	}

	public void Unlock(TransformAnimType animType)
	{
		// Clears the lock only when it holds exactly this type.
		if (lockType == animType)
		{
			ForceUnlock();
		}
	}

	private void ForceUnlock()
	{
		lockType = TransformAnimType.TR_NONE;
	}

	public void SetCorpState(TransformAnimType animType)
	{
		// Only the two possession types do anything; the fake car or fake robot plays alongside
		// the fake shadow.
		switch (animType)
		{
			case TransformAnimType.TR_POSSESS_C:
				ActiveCorpMode(TransformModeState.TRS_CAR);
				fakeCarMode.PlayAnim(animType);
				fakeShadowMode.PlayAnim(animType);
				break;
			case TransformAnimType.TR_POSSESS_R:
				ActiveCorpMode(TransformModeState.TRS_ROBOT);
				fakeRobotMode.PlayAnim(animType);
				fakeShadowMode.PlayAnim(animType);
				break;
		}
	}

	public void DelayDeactiveCarMode()
	{
		carMode.gameObject.SetActiveRecursively(false);
	}

	public void ImmediatelyTransform(bool bRobot)
	{
		// Even if a lock refuses the state change, the three models are still moved to the end of
		// the transition clip and the final mode is shown, which also releases a matching lock.
		TransformAnimType animType = (bRobot) ? TransformAnimType.TR_CTR : TransformAnimType.TR_RTC;
		TransformModeState modeState = (bRobot) ? TransformModeState.TRS_ROBOT : TransformModeState.TRS_CAR;

		SetTransformState(animType, false);

		robotMode.MoveToAnimEnd(animType);
		carMode.MoveToAnimEnd(animType);
		shadowMode.MoveToAnimEnd(animType);
		ActiveTransformMode(modeState);
	}

	private void InitAnim()
	{
		// Hands the robot and car models to animGroup; skipped when it is unassigned.
		if (animGroup != null)
		{
			animGroup.InitAnim(robotMode, carMode);
		}
	}

	public void SwitchCollider(bool beRobot)
	{
		// Each collider is switched only when it is assigned.
		if (transAntiCollider)
		{
			transAntiCollider.SetActiveRecursively(beRobot);
		}
		if (AntiCollider)
		{
			AntiCollider.SetActiveRecursively(!beRobot);
		}

		// Resets the pose of the shield that was just shown. If robot form is requested but
		// transAntiCollider is missing, AntiCollider's pose is reset instead.
		if (beRobot && transAntiCollider)
		{
			transAntiCollider.transform.localPosition = ssUtil.ZeroVect;
			transAntiCollider.transform.localEulerAngles = ssUtil.ZeroVect;
		}
		else if (AntiCollider)
		{
			AntiCollider.transform.localPosition = ssUtil.ZeroVect;
			AntiCollider.transform.localEulerAngles = ssUtil.ZeroVect;
		}
	}

	public override BufferItem[] GetDynamicBufferItemArray()
	{
		// Base items come first and the robot-form items follow, so lengths 3 and 2 give 5 items
		// with the robot items at 3 and 4. When base is null or empty, the robot-form array is
		// returned as is and may be null.
		var raceDatas = base.GetDynamicBufferItemArray();
		var tCarDatas = playerBaseCfg.tCarBufferItemArray;

		if (raceDatas != null && raceDatas.Length > 0)
		{
			if (tCarDatas != null && tCarDatas.Length > 0)
			{
				BufferItem[] array = new BufferItem[raceDatas.Length + tCarDatas.Length];
				System.Array.Copy(raceDatas, 0, array, 0, raceDatas.Length);
				System.Array.Copy(tCarDatas, 0, array, raceDatas.Length, tCarDatas.Length);
				return array;
			}
			else
			{
				return raceDatas;
			}
		}
		else
		{
			return tCarDatas;
		}
	}

	private void OnAnimEvent(TransformAnimEvent _event)
	{
        // Routes each animation event to the buffer that owns it. If the item is missing or of
        // another type, the cast leaves null and the event is dropped.
        switch (_event)
        {
            case TransformAnimEvent.ETAE_AntiGravityBeam_OnTrowCar:
            case TransformAnimEvent.ETAE_AntiGravityBeam_HideLinkedLine:
            case TransformAnimEvent.ETAE_AntiGravityBeam_Explosion:
                {
                    var antiGravityBeam = BufferMgr.GetBufferItem(EBufferType.EBT_TCarAntiGravityBeam);
                    var buffer = antiGravityBeam as AntiGravityBeamBuffer;
                    if (buffer)
                    {
                        buffer.OnAnimEvent(_event);
                    }
                }
                break;
            case TransformAnimEvent.ETAE_Boomerang_ThrowBoomerang:
            case TransformAnimEvent.ETAE_Boomerang_CatchBoomerang:
                {
                    var boomerangBuffer = BufferMgr.GetBufferItem(EBufferType.EBT_TCarBoomerang);
                    var buffer = boomerangBuffer as BoomerangBuffer;
                    if (buffer)
                    {
                        buffer.OnAnimEvent(_event);
                    }
                }
                break;
            case TransformAnimEvent.ETAE_ICERAIN_ThrowRain:
                {
                    var iceRainBuffer = BufferMgr.GetBufferItem(EBufferType.EBT_TCarIceRain);
                    var buffer = iceRainBuffer as IceRainBuffer;
                    if(buffer)
                    {
                        buffer.OnAnimEvent(_event);
                    }
                }
                break;
            default:
                break;
        }
	}

	/// <summary>
	/// Filled by InitWeaponSocket with left-hand sockets first and then right-hand ones;
	/// GetWeaponList returns this same list.
	/// </summary>
	private readonly List<UnityEngine.Transform> listWeaponTransform = new List<UnityEngine.Transform>();

	//Skill Detector
	void AttachSkillDetector()
	{
		// Adds one detector per owned skill; both sword storm variants share a single detector,
		// which starts paused right after it is started.
		if (VehicleSkillBuffer.HasSkill(EBufferType.EBT_TCarAntiGravityBeam))
		{
			var detector = AddTCarSkillDetector<ssAntiGraBeamDetector>();
			if (detector)
			{
				detector.StartDetect(this, 0.3f);
			}
		}

		if (VehicleSkillBuffer.HasSkill(EBufferType.EBT_TCarSwordStorm) ||
			VehicleSkillBuffer.HasSkill(EBufferType.EBT_TCarSwordStormDw))
		{
			var detector = AddTCarSkillDetector<ssSwordStormSkillDetector>();
			if (detector)
			{
				detector.StartDetect(this, 0.1f);
				detector.Pause();
			}
		}
	}

	private T AddTCarSkillDetector<T>() where T : ssTCarSkillDetector
	{
		// Detectors are added as components on CachedGO and collected for the fly and transform
		// notifications.
		var detector = CachedGO.AddComponent<T>();
		if (detector)
		{
			if (detectorList == null)
			{
				detectorList = new List<ssTCarSkillDetector>();
			}

			detectorList.Add(detector);
		}
		return detector;
	}

	public override void TransformCarToRobot(bool bForce = false, bool bSpecialEvent = false)
	{
		// Already in robot form: nothing happens. During flight it goes ahead only when forced,
		// and then ends the fly buffer first.
		if (bRobotForm)
		{
			return;
		}

		if (FlyStatus)
		{
			if (bForce)
			{
				if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_FLY))
				{
					ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_FLY);
				}
			}
			else
			{
				return;
			}
		}

		if (ssPlayerVehicle.Instance.isMonsterTruck.Value)
		{
			ssPlayerVehicle.Instance.BackFromMonsterTruck();
		}

		if (ssRacer.Instance != null)
		{
			ssRacer.Instance.SetMonsterTrunkEnableState(false);
		}

		// Ends the accumulated boost before transforming.
		if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_ACCUM_BOOST))
		{
			ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_ACCUM_BOOST);
		}

		// Clears any leftover lock so the locked CTR request below cannot be refused.
		ForceUnlock();

		if (!bSpecialEvent)
		{
			GameDataStaticMgr.AddTransformNum();
		}

		// Locks on CTR, so other states such as landing or jump are refused until
		// ActiveTransformMode(TRS_ROBOT) releases it.
		SetTransformState(TransformAnimType.TR_CTR, true, true);
		base.TransformCarToRobot(bForce, bSpecialEvent);
		if (ssAudioManager.Instance != null)
		{
			ssAudioManager.Instance.playEffect(SoundEffectType.CarToRobot, this.Position);
		}

		//Notify Detectors
		if (detectorList != null)
		{
			for (int i = 0, imax = detectorList.Count; i < imax; i++)
			{
				var detector = detectorList[i];
				if (detector)
				{
					detector.OnTransformCarToRobot();
				}
			}
		}
	}

	public override void TransformRobotToCar(bool bForce = false, bool isCrossfade = true)
	{
		// Same guard as TransformCarToRobot: robot form is required, and flight blocks the change
		// unless it is forced.
		if (!bRobotForm)
		{
			return;
		}

		if (FlyStatus)
		{
			if (bForce)
			{
				if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_FLY))
				{
					ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_FLY);
				}
			}
			else
			{
				return;
			}
		}

		//停止所有机器人技能
		BufferMgr.StopAllForType<TCarSkillBuffer>();

		// force unlock
		ForceUnlock();
		// transfrom
		SetTransformState(TransformAnimType.TR_RTC, isCrossfade, true);
		// vehicle rebuild
		base.TransformRobotToCar(bForce, true);
		if (ssAudioManager.Instance != null)
		{
			ssAudioManager.Instance.playEffect(SoundEffectType.RobotToCar, this.Position);
		}

		if (MenuComponent<MenuInGame>.HasInstance)
		{
			MenuComponent<MenuInGame>.Instance.HideTCarSkillButtons();
		}

		if (ssRacer.Instance != null)
		{
			ssRacer.Instance.SetMonsterTrunkEnableState(true);
		}

		// Hides the skill buttons and re-enables the monster truck, reversing what the
		// car-to-robot path disabled.
		if (BufferMgr)
		{
			BufferMgr.StopComboCoolDown();
		}

		//Notify Detectors
		if (detectorList != null)
		{
			for (int i = 0, imax = detectorList.Count; i < imax; i++)
			{
				var detector = detectorList[i];
				if (detector)
				{
					detector.OnTransformRobotToCar();
				}
			}
		}
	}

	public override bool bCanConsumeTransformEnergy
	{
		get
		{
			// While a skill clip is playing, energy is consumed only if the ice rain buffer is
			// active.
			return base.bCanConsumeTransformEnergy &&
				(curAnimType != TransformAnimType.TR_SKILL || (ssBufferMgr.Instance != null && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_TCarIceRain)));
		}
	}

	public override bool SkipTargetInclinePlane
	{
		get
		{
			// In robot form the incline target is skipped only during a skill clip; car form keeps
			// the base rule.
			return bRobotForm ? curAnimType == TransformAnimType.TR_SKILL : base.SkipTargetInclinePlane;
		}
	}

	private void SwitchSocket(bool isRobot)
	{
		// The speed effect is shown only in car form.
		SwitchFlySocket(isRobot);

		if (speedEffect != null)
		{
			speedEffect.Show(!isRobot);
		}
	}

	private void SwitchFlySocket(bool isRobot)
	{
		if (isRobot)
		{
			// The two paths differ only by the _Robot suffix; FindWindSocket fills the {0}
			// placeholder.
			FindWindSocket("Mesh/MeshWithAnim/{0}FlySocket_Robot");
		}
		else
		{
			FindWindSocket("Mesh/MeshWithAnim/{0}FlySocket");
		}
	}

	public void PlaySkillSocketAnim(string _animName)
	{
		// Restarts an existing clip from its first frame at full weight and normal speed; unknown
		// names are ignored.
		if (skillSocketController && skillSocketController.GetClip(_animName))
		{
			var state = skillSocketController[_animName];
			if (state)
			{
				state.time = 0;
				state.weight = 1;
				state.speed = 1;
				state.enabled = true;
			}
		}
	}

	public void StopSKillSocketAnim(string _animName = "")
	{
		if (skillSocketController && skillSocketController.GetClip(_animName))
		{
			// A named stop samples the clip at time 0 so the socket returns to its first-frame
			// pose before the state is disabled.
			if (_animName != string.Empty)
			{
				skillSocketController.Stop(_animName);
				var state = skillSocketController[_animName];
				if (state)
				{
					state.enabled = true;
					state.time = 0;
					skillSocketController.Sample();
					state.enabled = false;
				}
			}
			else
			{
				skillSocketController.Stop();
			}
		}
	}

	private void InitWeaponSocket()
	{
		// Cleared first so repeated equips do not collect the same sockets twice.
		listWeaponTransform.Clear();

		if (robotMode)
		{
			//init left hand weapon

			List<Transform> listLeft = ssUtil.FindChildrenWithName("WeaponSocketL", this.robotMode.transform, true);

			for (int i = 0; i < listLeft.Count; i++)
			{
				listWeaponTransform.Add(listLeft[i]);
			}

			//init right hand weapon
			List<Transform> listRight = ssUtil.FindChildrenWithName("WeaponSocketR", this.robotMode.transform, true);

			for (int i = 0; i < listRight.Count; i++)
			{
				listWeaponTransform.Add(listRight[i]);
			}
		}
	}

	public void OpenWeapon()
	{
		// Acts only on sockets collected by the last InitWeaponSocket call.
		for (int i = 0; i < listWeaponTransform.Count; i++)
		{
			listWeaponTransform[i].gameObject.SetActiveRecursively(true);
		}
	}

	public void CloseWeapon()
	{
		for (int i = 0; i < listWeaponTransform.Count; i++)
		{
			listWeaponTransform[i].gameObject.SetActiveRecursively(false);
		}
	}

	public List<Transform> GetWeaponList()
	{
		return this.listWeaponTransform;
	}

	public void OnAnimationEnd(TransformAnimType animType = TransformAnimType.TR_NONE, bool bRobot = false)
	{
		ssLogger.Log("<<Transform>>OnAnimationEnd#" + animType.ToString() + "#bRobot = " + bRobot + "#Time = " + Time.time);

		// Only robot-side clip ends matching the current state count, and only these one-shot
		// types return to run; jump, fly and skill clips keep their state.
		if (bRobot && animType == curAnimType)
		{
			switch (animType)
			{
				case TransformAnimType.TR_CTR:
				case TransformAnimType.TR_ONLAND:
				case TransformAnimType.TR_CHARLEFT:
				case TransformAnimType.TR_CHARRIGHT:
				case TransformAnimType.TR_CHARFRONT:
				case TransformAnimType.TR_DESTORYCAR_LEFT:
				case TransformAnimType.TR_DESTORYCAR_RIGHT:
				case TransformAnimType.TR_COLLISION:
				case TransformAnimType.TR_ROTATION_LEFT:
				case TransformAnimType.TR_ROTATION_RIGHT:
					SetTransformState(TransformAnimType.TR_RUN, true);
					break;
			}
		}
	}

	public bool bShowPlayRushAnim()
	{
		// Rush is shown exactly while nitro mode is on.
		return this.No2Mode;
	}

	public override bool CanFly
	{
		get
		{
			// CTR and NONE report true because EnterFlyMode snaps to a finished form first;
			// otherwise the lock decides.
			if (curAnimType == TransformAnimType.TR_CTR || curAnimType == TransformAnimType.TR_NONE)
			{
				return true;
			}
			else
			{
				return CanChangeTransState(TransformAnimType.TR_FLY);
			}
		}
	}
}
