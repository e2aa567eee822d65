using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// CountDown is a unity behavior attached on the countdown actor.
/// </summary>
public class dwCountDown : MonoBehaviour {

	// Total time
	private const float TotalTime = 3.0f;
	// Begin time
	private float BeginTime;
	// Activated
	private bool Activated;
	// Trigger small boost
	private bool TriggerSmallBoost;

	/// <summary>
	/// Start-boost windows, in seconds after the countdown reaches zero: a key press within
	/// PerfectDelta is perfect, within GoodDelta great, any later press is good.
	/// </summary>
	public float PerfectDelta = 0.2f;
	public float GoodDelta = 0.4f;
	/// <summary>
	/// If no key is pressed by BadDelta, the good boost is still granted automatically, so every
	/// player gets at least the smallest boost.
	/// </summary>
	public float BadDelta = 0.6f;
	
	/// <summary>
	/// Raises the awake event.
	/// </summary>
    void Awake() 
	{
		// Update runs before StartCountDown; with Activated false and BeginTime set far ahead,
		// neither the end-of-countdown branch nor the boost window can fire early.
		Activated = false;
		BeginTime = float.MaxValue;
	}
	
	/// <summary>
	/// Starts the count down.
	/// </summary>
	public void StartCountDown()
	{
		Activated = true;
		BeginTime = Time.time;
		// Trigger particle system.
		gameObject.GetComponent<ParticleSystem>().Play();
		
		if( ssGame.Instance )
		{
			// The coroutine runs on ssGame, not on this object, so the sounds keep playing after
			// this object is destroyed.
			ssGame.Instance.StartCoroutine( PlayCountDownSound() );
		}
	}
	
	public IEnumerator PlayCountDownSound()
	{
		if(ssAudioManager.Instance != null){		
			// 新增音效 车子噗噗声1
			ssAudioManager.Instance.playEffect(SoundEffectType.CarEngine, Vector3.zero, false);
			
			// 新增音效 倒数1
			ssAudioManager.Instance.playEffect(SoundEffectType.CountDownIng, Vector3.zero, false);
			
			// One-second steps: three count sounds and then "go" at three seconds, matching
			// TotalTime.
			yield return new  WaitForSeconds(1f);		
			
			// 新增音效 倒数2
			ssAudioManager.Instance.playEffect(SoundEffectType.CountDownIng, Vector3.zero, false);
			
			yield return new  WaitForSeconds(1f);
			
			// 新增音效 倒数3
			ssAudioManager.Instance.playEffect(SoundEffectType.CountDownIng, Vector3.zero, false);
		
			yield return new  WaitForSeconds(1f);
			
			// 新增音效 go!
			ssAudioManager.Instance.playEffect(SoundEffectType.CountDownGo, Vector3.zero, false);
			
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Ends the count down.
	/// </summary>
	public void EndCountDown()
	{
		if (MenuComponent<dwMenuInGame>.HasInstance == true)
		{
			MenuComponent<dwMenuInGame>.Instance.EndCountDown();
		}
	}
	
	/// <summary>
	/// Raises the update event.
	/// </summary>
	void Update() 
	{
		// Elapsed seconds since StartCountDown; the countdown ends and the boost window opens once
		// this reaches TotalTime (3.0).
		float CurTime = Time.time - BeginTime;
		
		if (Activated == true && CurTime >= TotalTime)
		{
			Activated = false;	
			EndCountDown();
			// The delay keeps this object alive long enough for the boost window, which closes by
			// BadDelta (0.6 s), and for the particles to finish.
			Destroy(gameObject, 5.0f);
		}
		
		// The boost window opens only after zero: any key pressed during the countdown itself is
		// ignored.
		if (TriggerSmallBoost == false && (CurTime - TotalTime) > 0.0f)
		{
			// These defaults are the good boost values; the automatic grant at BadDelta uses them
			// too.
			float AccTime = 1.5f;
			float LastTime = 2.0f;
			
			if (Input.anyKeyDown == true)
			{
				// Hit
				EDriftWorldBubbleType Type = EDriftWorldBubbleType.EDBT_START_QTE_GOOD;
				
				// Example: a press 0.15 s after zero gives perfect (2.5, 4.0); at 0.3 s great
				// (2.0, 3.0); at 0.5 s good (1.5, 2.0).
				if (CurTime - TotalTime <= PerfectDelta)
				{
					AccTime = 2.5f;
					LastTime = 4.0f;
					Type = EDriftWorldBubbleType.EDBT_START_QTE_PERFECT;
				}
				else if (CurTime - TotalTime <= GoodDelta)
				{
					AccTime = 2.0f;
					LastTime = 3.0f;
					Type = EDriftWorldBubbleType.EDBT_START_QTE_GREAT;
				}
				else
				{
					AccTime = 1.5f;
					LastTime = 2.0f;
					Type = EDriftWorldBubbleType.EDBT_START_QTE_GOOD;
				}
				
				// Show FX
				if (MenuComponent<dwMenuInGame>.HasInstance == true)
				{
					IVehicleEffectMgr VehicleEffectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
					IVehicleMgr VehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
					IVehicle Vehicle = VehicleMgr.GetMyVehicle();
					if (VehicleEffectMgr != null)
					{
						VehicleEffectMgr.AddVehicleEffect(NssVehicleEffectType.BoostStart, Vehicle, AccTime, LastTime);
					}
					
					// The flag is set only when the menu exists, so without the menu the check
					// runs again on later frames.
					MenuComponent<dwMenuInGame>.Instance.ShowBubble(Type);
					
					// Set flag
					TriggerSmallBoost = true;
				}
			}
			else if (CurTime - TotalTime >= BadDelta)
			{
				if (MenuComponent<dwMenuInGame>.HasInstance == true)
				{
					IVehicleEffectMgr VehicleEffectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
					IVehicleMgr VehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
					IVehicle Vehicle = VehicleMgr.GetMyVehicle();
					// Show vehicle effect.
					if (VehicleEffectMgr != null)
					{
						VehicleEffectMgr.AddVehicleEffect(NssVehicleEffectType.BoostStart, Vehicle, AccTime, LastTime);
					}
					
					MenuComponent<dwMenuInGame>.Instance.ShowBubble(EDriftWorldBubbleType.EDBT_START_QTE_GOOD);
				
					// Set flag
					TriggerSmallBoost = true;
				}
			}
		}
	}
}
