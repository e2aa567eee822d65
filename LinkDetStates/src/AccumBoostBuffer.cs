/*
 * Runs a levelled boost. The first activation sets effectLevel to maxEffectLevel, shows that
 * level's jet effects and takes its boostAccel as the value GetAcceleration returns. At the top
 * level it also gives the player a shield and a machine gun. Visual objects are cloned lazily on
 * the first PlayEffects and are only toggled after that, so StopOnlyEffect relies on PlayEffects
 * having run. The camera boom, the mini-boost cooldown and the skill button are switched for the
 * buffer's duration, and StopEffects records the machine-gun kills made since activation.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccumBoostBuffer : BufferItem
{
	/// <summary>
	/// Per-level settings; Effect holds one clone of the template per jet socket, and bActived
	/// tracks whether those clones are currently shown.
	/// </summary>
	[System.Serializable]
	public class BoostEffect
	{
		public GameObject Effecttemplate;
		[HideInInspector][System.NonSerialized]
		public GameObject[] Effect;
		[HideInInspector][System.NonSerialized]
		public bool bActived;
		public float ConsumeSpeed = 10;
		public float boostAccel = 1.0f;
	}
	
	public string JetSocketName = "JetSocket";
	public string GunSocketName = "GunSocket";
	public string TransGunSocketName = "TransGunSocket";
	public BoostEffect [] boostEffects;
	private List<Transform> sockets;
	public GameObject MachineGunTemplate;
	private GameObject machineGun;
	int effectLevel = 0;
	public int maxEffectLevel = 3;
	float boostAccel = 0;

	
	private ssTransformVehicle transVehicle;
	private Transform gunSocket;
	private Transform transGunSocket;

	public override EBufferType Type
	{
		get
		{
			return EBufferType.EBT_ACCUM_BOOST;
		}
	}
	
	protected override void Start ()
	{
		base.Start();
		if(ssPlayerVehicle.Instance.bTransformCar)
		{
			transVehicle = ssPlayerVehicle.Instance as ssTransformVehicle;
		}
	}
	
	/// <summary>
	/// Resolves the transforming vehicle on demand, which covers the case where Start did not set
	/// it; it stays null for other cars.
	/// </summary>
	public ssTransformVehicle _TransVehicle
	{
		get
		{
			if( transVehicle == null && ssPlayerVehicle.Instance.bTransformCar )
			{
				transVehicle = ssPlayerVehicle.Instance as ssTransformVehicle;
			}
			return transVehicle;
		}
	}

	public override float GetAcceleration (float fCurrentSpeed)
	{
		return boostAccel;
	}
	
	public override void StopEffects ()
	{
		if( EnableEffect )
		{
			player.bHasShield = false;
			if( GameDataStaticMgr.Instance != null && BActive )
			{
				// Kills are counted as the running total minus the snapshot taken in PlayEffects;
				// e.g. 17 now and 12 at activation gives 5.
				GameDataStaticMgr.AddItemEffectInfo( Type, AccumTime, GameDataStaticMgr.Instance.mGainThisGame.MachineGunDestroyCarNum - bufferGain.MachineGunDestroyCarNum, 0, 0 );
			}
		}
		
		base.StopEffects ();
		
		if( MenuInGame.HasInstance && GameDataStaticMgr.RCarHasNpcToPanny )
		{
			MenuInGame.Instance.ShowVehicleSkillButton( true );
		}
		
	}
	
	/// <summary>
	/// Shows only the effects of the given level and hides the rest; bActived skips levels already
	/// in the wanted state, and levels with no clones are left alone.
	/// </summary>
	void ActiveEffect( int level )
	{
		int count = boostEffects.Length;
		for( int i = 0; i < count; ++ i )
		{
			if( i == level )
			{
				if( !boostEffects[i].bActived && boostEffects[i].Effect != null )
				{
					int effectCount = boostEffects[i].Effect.Length;
					for( int j = 0; j < effectCount; ++j )
					{
						if( boostEffects[i].Effect[j] )
						{
							boostEffects[i].Effect[j].SetActiveRecursively(true);
						}
					}
					
					boostEffects[i].bActived = true;
				}
			}
			else
			{
				if( boostEffects[i].bActived && boostEffects[i].Effect != null )
				{
					int effectCount = boostEffects[i].Effect.Length;
					for( int j = 0; j < effectCount; ++j )
					{
						if( boostEffects[i].Effect[j] )
						{
							boostEffects[i].Effect[j].SetActiveRecursively(false);
						}
					}
					
					boostEffects[i].bActived = false;
				}
			}
		}
	}
	
	protected override void StopOnlyEffect ()
	{
		int count = boostEffects.Length;
		for( int i = 0; i < count; ++ i )
		{
			if( boostEffects[i].bActived )
			{
				int effectCount = boostEffects[i].Effect.Length;
				for( int j = 0; j < effectCount; ++j )
				{
					if( boostEffects[i].Effect[j] )
					{
						boostEffects[i].Effect[j].SetActiveRecursively(false);
					}
				}
				
				boostEffects[i].bActived = false;
			}
		}
		
		if( EnableEffect && BActive && ssMainCamera.Instance )
			ssMainCamera.Instance.Boom( boostAccel, false );	
		
		// Assumes PlayEffects has already created machineGun.
		machineGun.SetActiveRecursively(false);
		
		gameObject.SetActiveRecursively(false);
	}
	
	public override void PlayEffects( ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.EBTT_NONE )
	{
		Target = TheVehicle;
		// A repeat call while active only raises the level, capped at maxEffectLevel; the
		// activation block below is skipped, so the visuals and boostAccel keep their current
		// values.
		if( BActive )
		{
			if( effectLevel < maxEffectLevel )
				effectLevel += 1;
		}
		else
		{
			effectLevel = maxEffectLevel;
		}
		
		if( !machineGun )
		{
			gunSocket = TheVehicle.meshWithAnimTrans.Find( GunSocketName );
			transGunSocket = TheVehicle.meshWithAnimTrans.Find( TransGunSocketName );
			machineGun = ssGameWorld.Clone( MachineGunTemplate, gunSocket );
			machineGun.SetActiveRecursively(false);
		}
		
		// Jet sockets are gathered once, and each template gets one hidden clone per socket,
		// scaled to match that socket.
		if( sockets == null )
		{
			sockets = new List<Transform>();
			player.GetSocketTransforms( ref sockets, TheVehicle.meshObjTransform, JetSocketName );
			int socketCount = sockets.Count;
			if( boostEffects != null )
			{
				foreach( BoostEffect boostEffect in boostEffects )
				{
					if( boostEffect.Effecttemplate != null )
					{
						boostEffect.Effect  = new GameObject[socketCount];
						for( int i = 0; i < socketCount; ++ i )
						{
							boostEffect.Effect[i] = ssGameWorld.Clone( boostEffect.Effecttemplate, sockets[i]);
							boostEffect.Effect[i].transform.localScale = sockets[i].localScale;
							boostEffect.Effect[i].SetActiveRecursively(false);
						}
						boostEffect.bActived = false;
					}
				}
			}
		}
		
		PlaySound( eventPos );
		
		if (mEnableEffect.Value && !BActive)
		{
			if( GameDataStaticMgr.Instance != null )
			{
				// Snapshot of the kill total, so StopEffects can report the difference.
				bufferGain.MachineGunDestroyCarNum = GameDataStaticMgr.Instance.mGainThisGame.MachineGunDestroyCarNum;
			}
			
			( ssBufferMgr.Instance.GetBufferItem( EBufferType.EBT_MINIBOOST ) as MiniBoostBuffer ).DisableCoolDown = true;

			if( effectLevel == maxEffectLevel )
			{
				player.bHasShield = true;
				machineGun.SetActiveRecursively(true);
				
				// Reading _TransVehicle fills transVehicle, which the next line uses to place the
				// gun for the current car or robot form.
				if (_TransVehicle != null)
				{
					SwitchGunSocket( transVehicle.bRobotForm );
				}
			}
			
			BEffectActive = true;

			lastNPCPos = player.selfTransform.localPosition.z + npcBeginBornPos;
			ActiveEffect( effectLevel );
			// Requires boostEffects to have an entry at effectLevel; with maxEffectLevel 3 that
			// means at least four entries.
			boostAccel = boostEffects[effectLevel].boostAccel;
			gameObject.SetActiveRecursively( true );
			// A null or negative life uses BufferDuration.
			if( bufferLife == null || bufferLife.Value < 0 )
			{
				BufferLife = BufferDuration;
			}
			else
			{
				BufferLife = bufferLife.Value;
			}
						
			if( ssMainCamera.Instance )
				ssMainCamera.Instance.Boom( boostAccel, true );	
			
			AccumTime = 0;
			if( MenuInGame.HasInstance && GameDataStaticMgr.RCarHasNpcToPanny )
			{
				MenuInGame.Instance.ShowVehicleSkillButton( false );
			}
		}
		BActive = true;
	}	

	/// <summary>
	/// Reparents the gun between the car and robot sockets and zeroes its local position so it sits
	/// exactly on the chosen socket.
	/// </summary>
	public void SwitchGunSocket(bool robotActive = false)
	{
		if( robotActive )
		{
			machineGun.transform.parent = transGunSocket;
			machineGun.transform.localPosition = Vector3.zero;
		}
		else
		{
			machineGun.transform.parent = gunSocket;
			machineGun.transform.localPosition = Vector3.zero;
		}
	}
}
