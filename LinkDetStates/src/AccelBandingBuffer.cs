/*
 * Applies a timed acceleration change to a vehicle. Positive Acceleration goes into the vehicle's
 * AdditionAccel when the buffer starts, while negative Acceleration is returned through
 * GetAcceleration as braking. PlayEffects clones the visuals once, shows the one that matches the
 * sign, plays sound, sets the speed coefficient, nitro mode and camera distance, and sets
 * BufferLife. StopEffects undoes those vehicle changes and records the speed gained since the
 * start. Both return early while the player is flying.
 */
using UnityEngine;

public class AccelBandingBuffer : BufferItem
{
	public float Acceleration;
	private float _MaxSpeedCoef = 1.0f;
	BoolCrypto _needNitroEffect = new BoolCrypto(false);
	
	/// <summary>
	/// Write-only; the value takes effect on the next PlayEffects and is reset to 1 by StopEffects.
	/// </summary>
	public float MaxSpeedCoef
	{
		set
		{
			_MaxSpeedCoef = value;
		}
	}
	
	public bool NitroEffect
	{
		get
		{
			return _needNitroEffect.Value;
		}
		set
		{
			_needNitroEffect.Value = value;
		}
	}
	
	private float VehicleBeforeBoostSpeed;
	/// <summary>
	/// Remembers whether this buffer switched No2Mode on, so StopEffects only switches off what it
	/// set.
	/// </summary>
	private bool bNitroEffect = false;
	
	public override float GetAcceleration (float fCurrentSpeed)
	{
		// Only braking counts here, scaled by mass; e.g. Acceleration -5 on Mass 1000 gives -5 /
		// 1000 * 1000 = -5. Positive values are applied through AdditionAccel in PlayEffects
		// instead.
		if (Acceleration < 0 && fCurrentSpeed > 10)
		{
			return Acceleration / Target.Mass * 1000;
		}
		else
		{
			return 0;
		}
	}
	

	public override EBufferType Type
	{
		get
		{
			return EBufferType.EBT_ACCEL_BANDING;
		}
	}
	
	protected override void PlaySound( Vector3 eventPos )
	{
		if( soundEffect != SoundEffectType.NONE )
		{
			SoundEffectType finalType = soundEffect;
			// Negative acceleration picks the next sound enum value; the voice below picks its
			// next value for zero as well, since it only tests for greater than zero.
			if( Acceleration < 0 )
			{
				finalType = soundEffect + 1;
			}
			
			ssAudioManager.Instance.playEffect( finalType, eventPos, false );
		}
		
		if( voice != VoiceType.NONE )
		{
			if( Acceleration > 0 )
			{
				ssAudioManager.Instance.playVoice( voice, eventPos );
			}
			else
			{
				ssAudioManager.Instance.playVoice( voice + 1, eventPos );
			}
		}
	}
	
	public override void PlayEffects( ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.EBTT_NONE )
	{
		if( ssPlayerVehicle.Instance.FlyStatus )
		{
			return;
		}
		
		if( TheVehicle.IsJumping )
		{
			return;
		}
		
		gameObject.SetActiveRecursively(true);
		if (!BActive)
		{
			if (EffectInsts == null)
			{
				EffectInsts = new GameObject[EffectTemplates.Length];
			}
			
			Target = TheVehicle;
			Transform socketTrans = null;
			for(int i = 0; i < EffectTemplates.Length; ++ i)
			{
				// Instances are cloned once per slot and reused afterwards; each goes under the
				// named socket when one exists at that index, otherwise under the vehicle root.
				if (EffectInsts[i] == null)
				{
					socketTrans = null;
					if(i < EffectSocketNames.Length)
					{
						socketTrans = TheVehicle.selfTransform.Find(EffectSocketNames[i]);
					}

					if(socketTrans != null)
					{
						EffectInsts[i] = ssGameWorld.Clone(EffectTemplates[i], socketTrans);
					}
					else
					{
						EffectInsts[i] = ssGameWorld.Clone(EffectTemplates[i], TheVehicle.selfTransform);
					}
				}
				
				// Slot 0 shows for speed-up, slot 1 for slow-down, and every other slot is hidden.
				if(Acceleration > 0 && i == 0 || Acceleration < 0 && i == 1)
				{
					EffectInsts[i].SetActiveRecursively(true);
				}
				else
				{
					EffectInsts[i].SetActiveRecursively(false);
				}
			}
			
		}
			
		PlaySound(eventPos);
		BActive = true;
		
		if (EnableEffect)
		{
			Target.CustomSpeedCoef = _MaxSpeedCoef;
			if (NitroEffect)
			{
				Target.No2Mode = true;
				bNitroEffect = true;
			}
			AccumTime = 0;
			if( TheVehicle != null )
			{
				VehicleBeforeBoostSpeed = TheVehicle.Velocity.z;
			}
			
			if( Acceleration > 0 )
			{
				Target.AdditionAccel = Acceleration / Target.Mass * 1000;
			}
			if (Acceleration > 12)
			{
				Target.AdditionCameraDistance = false;
			}
			else
			{
				Target.AdditionCameraDistance = true;
			}
		}
		
		// A null or negative life falls back to BufferDuration; nitro then adds half a second.
		if( bufferLife == null || bufferLife.Value < 0 )
		{
			BufferLife = BufferDuration;
		}
		else
		{
			BufferLife = bufferLife.Value;
		}
		
		if (NitroEffect)
		{
			BufferLife += 0.5f;
		}
	}
	
	public override void StopEffects ()
	{
		if( ssPlayerVehicle.Instance.FlyStatus )
		{
			return;
		}
		
		if( BActive && EnableEffect )
		{
			Target.AdditionAccel = 0;
			Target.AdditionCameraDistance = true;
			_MaxSpeedCoef = 1.0f;
			Target.CustomSpeedCoef = _MaxSpeedCoef;
			if (bNitroEffect)
			{
				Target.No2Mode = false;
				bNitroEffect = false;
			}
			// Speed gained during the buffer, times 1000 and truncated; e.g. 20 before and 25.5
			// now gives 5500.
			int nDValue = (int)((Target.Velocity.z - VehicleBeforeBoostSpeed) * 1000);
			if( Acceleration > 0 )
			{
				GameDataStaticMgr.AddItemEffectInfo( Type, AccumTime, nDValue, 0, 0 );
			}
		}

		base.StopEffects();
	}
}
