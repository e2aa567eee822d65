/*
 * Robot-form skill that grabs a nearby NPC car. CanPlay asks the vehicle's ssAntiGraBeamDetector
 * for a target and caches both. PlayEffects consumes that cache: it copies the NPC's mesh and pose
 * onto fakeVehicle, destroys the real car, takes control from the player and spawns more NPCs
 * ahead. Animation events then show the combo count, hide the beam line and score the explosion.
 * StopEffects resets the fake vehicle, returns control, resumes the detector and reports the
 * result.
 */
using UnityEngine;

public class AntiGravityBeamBuffer : TCarSkillBuffer
{
	public string socketName;
	public string handSocketName;
	public ssBulletVehicle fakeVehicle;
	public float startCatchDistance = 30f;
	public float endCatchDistance = 50f;
	public int addNpcNum = 30;
	public IntCrypto MaxDestroyNpcNum = new IntCrypto(0);
	IntCrypto destroyNpcNum = new IntCrypto(0);	
	IntCrypto destroyScore = new IntCrypto(0);
	
	ssNPCVehicle targetNpc;
	ssAntiGraBeamDetector detector;
	public override EBufferType Type
	{
		get
		{
			return EBufferType.EBT_TCarAntiGravityBeam;
		}
	}
	
	public override void PlayEffects (ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.EBTT_NONE)
	{
		if (EnableEffect && !BActive && fakeVehicle && TheVehicle && TheVehicle.bTransformCar && TheVehicle.bRobotForm)
		{
			// A target left by an earlier CanPlay is used as is; otherwise CanPlay is tried, and
			// failure clears both cached references.
			if (!targetNpc && !CanPlay(TheVehicle))
			{
				targetNpc = null;
				detector = null;
				return;
			}
			
			if (targetNpc)
			{
				// The detector is paused while the skill runs and resumed in StopEffects.
				detector.Pause();
				base.PlayEffects (TheVehicle, eventPos, bufferLife, eTriggerType);
				
				Transform jetSocket = TheVehicle.meshWithAnimTrans.Find(socketName);
				Transform handSocket = TheVehicle.meshWithAnimTrans.Find(handSocketName);
				Vector3 shadowScale = Vector3.zero;
				// Without a fake shadow, a zero scale is passed on.
				if(targetNpc.fakeShadow)
				{
					shadowScale = targetNpc.fakeShadow.transform.localScale;
				}
				fakeVehicle.Init(targetNpc.name, targetNpc.meshWithAnimTrans, targetNpc.Position,
								targetNpc.CachedTM.rotation, shadowScale, jetSocket, handSocket);
				targetNpc.DestroyNPCCar();
	
				TheVehicle.bOutOfControl = true;

				for (int i = 0; i < addNpcNum; ++ i)
				{
					npcMgr.AddMoreNPCInfrontOfPlayer( ref lastNPCPos, minDistance, true );
				}
				
				// Random.Range on ints excludes the upper bound, so this is a one-in-ten chance;
				// the second roll picks one of three consecutive buffer types.
				int probability = Random.Range(0, 10);
				if (probability <= 0)
				{
					BufferAdded bufferAdded = ssGameWorld.Instance ? ssGameWorld.Instance.uiBufferAdded : null;
					if (bufferAdded)
					{
						probability = Random.Range(0, 3);
						bufferAdded.OnAddBuffer((EBufferType)(1011 + probability), fakeVehicle.transform, 0, 0, 0, false, 1);
					}
				}
				
				// E.g. MaxDestroyNpcNum 11 and Mass 1000 give (int)(4 + 5) = 9.
				destroyNpcNum.Value = (int)( MaxDestroyNpcNum.Value / 2.75f + targetNpc.Mass / 200.0f );
				destroyScore.Value = 0;
				targetNpc = null;
				detector = null;
				
				if (ssAudioManager.Instance != null)
				{
					ssAudioManager.Instance.playEffect( SoundEffectType.ray, Vector3.zero, false);
				}
			}
		}
	}

	public override void StopEffects ()
	{
		if (EnableEffect && BActive)
		{
			if (fakeVehicle)
			{
				fakeVehicle.Reset();
			}
			
			if (Target)
			{
				Target.bOutOfControl = false;
				// Looked up again, because PlayEffects clears the cached detector field.
				ssAntiGraBeamDetector detector = Target.GetComponent<ssAntiGraBeamDetector>();
				if (detector)
				{
					detector.Resume();
				}
			}
		}
		
		base.StopEffects ();
		
		// Only reported when the explosion event produced a score.
		if( destroyScore.Value > 0 )
		{
			GameDataStaticMgr.AddTCarAntiGraBeamInfo( RealAccumTime, destroyNpcNum.Value, destroyScore.Value );
		}
		destroyNpcNum.Value = 0;
		destroyScore.Value = 0;
	}

	protected override void Update()
	{
		base.Update();
	}
	
	public void OnAnimEvent( TransformAnimEvent _event )
	{
	 	switch( _event )
		{
		case TransformAnimEvent.ETAE_AntiGravityBeam_OnTrowCar:
			if( MenuInGame.HasInstance )
			{
				MenuInGame.Instance.ShowSkillComboNum( destroyNpcNum.Value );
			}
			break;
		case TransformAnimEvent.ETAE_AntiGravityBeam_HideLinkedLine:
			if( fakeVehicle )
			{
				fakeVehicle.HideLinkedLine();
			}
			break;
		case TransformAnimEvent.ETAE_AntiGravityBeam_Explosion:
			if( Target )
			{
				ScoreMgr.SetTCarSkillDestroyNum( ( uint )destroyNpcNum.Value, 1000 );
				destroyScore.Value = ScoreMgr.AddScore(Protocol.ScoreType.TT_TCarAntiGraBeam, Target.Velocity.z, Vector3.zero, 0, 1, false, true);		
			}
			if( fakeVehicle )
			{
				fakeVehicle.Explosion();
			}
			break;
		}
	}
	
	/// <summary>
	/// Has side effects: it stores the detector and its target, which PlayEffects then uses; it
	/// returns false when either is missing.
	/// </summary>
	public override bool CanPlay(ssVehicle theVehicle)
	{
		if( theVehicle )
		{
			detector = theVehicle.GetComponent<ssAntiGraBeamDetector>();
			if( detector )
			{
				targetNpc = detector.TargetNpc;
				return targetNpc != null;
			}
		}
		return false;
	}
}
