/*
 * Moves the camera each frame to follow the player vehicle: it sits at a set height above the
 * player, at a z offset driven by acceleration, while the side offset and field of view ease
 * toward their targets. Start caches the transform and child camera, and InitHeight raises the
 * height for listed vehicle IDs. The first LateUpdate snaps the distance and position, and later
 * frames lerp toward them.
 */
using UnityEngine;

public class irCamera : MonoBehaviour {

	protected ssPlayerVehicle _player;
	public ssPlayerVehicle player
	{
		get
		{
			if(_player == null)
			{
				_player = ssPlayerVehicle.Instance;
			}
			return _player;
		}
		set
		{
			_player = value;
		}
	}
	
	Transform selfTrans;
	Camera Cam;
	public AnimationCurve FovCurve = new AnimationCurve();
	public float FovLerpSpeed = 1;
	
	public AnimationCurve DistanceCurve = new AnimationCurve();
	public float DisLerpSpeed = 1;
	float fCurDistance;
	public float CatchUpLerpSpeed = 0.3f;
	
	public float Height = 4;
	public float SideLerpSpeed = 3;
	public float NormalAccelFactor = 0.3f;

	public int[] HeightCameraCarIDs = new int[0];
	public float HeightCameraY = 8;

	bool bFirstUpdate = true;
	public void InitHeight()
	{
		int NowID = (int)ssPlayerInfo.CurVehicleID;
		foreach(int ID in HeightCameraCarIDs)
		{
			if(ID == NowID)
			{
				Height = HeightCameraY;
				break;
			}
		}
	}
	void Start () {
		
		selfTrans = transform;
		Cam = GetComponentInChildren<Camera>();
		InitHeight();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(ssGame.Paused)
			return;
		
		float deltaTime = Time.deltaTime;
		Transform playerTans = player.transform;
		
		Vector3 pos = playerTans.position;
		Vector3 selfPos = selfTrans.position;

		// Only the non-additional part of the acceleration is scaled. For example, with
		// Acceleration 10, AdditionAccel 4 and a factor of 0.3, the result is 6*0.3+4 = 5.8.
		float accel = (player.Acceleration - player.AdditionAccel)*NormalAccelFactor + player.AdditionAccel;
		if(player.irVehiclePaused())
		{
			accel = 0;
		}

		// The value is negated, so a positive curve value puts the camera at a lower z than the
		// player.
		float distance = -DistanceCurve.Evaluate(accel);

		if(bFirstUpdate)
		{
			fCurDistance = distance;
		}
		else
		{
			fCurDistance = Mathf.Lerp(fCurDistance, distance, DisLerpSpeed*deltaTime);
		}
		
		Vector3 NewPos = pos + new Vector3(0, Height, fCurDistance);
		
		if(bFirstUpdate)
		{
			selfPos = NewPos;
		}
		else
		{
			// Height and distance follow at once; only the x position is eased.
			selfPos.y = NewPos.y;
			selfPos.z = NewPos.z;
			selfPos.x = Mathf.Lerp(selfPos.x, NewPos.x, SideLerpSpeed*deltaTime);

		}
		selfTrans.position = selfPos;
		
		float FrictionSpeedKMH = player.GetKMH();

		Cam.fov = Mathf.Lerp(Cam.fov, FovCurve.Evaluate(FrictionSpeedKMH), deltaTime*FovLerpSpeed);
		
		bFirstUpdate = false;
	}
	
}
