/*
 * Finds the ground under the car by raycasting down from each of the four wheel positions. When a
 * hit surface is tilted, the wheel casts again along that surface's normal. The normal is then
 * kept as that wheel's up direction for the next frame, so rays follow slopes. The per-wheel hit
 * results are exposed through GetCurrentPickInfo, and the front-left wheel's hit sets the ground
 * object.
 */
using UnityEngine;

public class NssRaceCarPicker : NssVehicleRoadPicker {
	/// <summary>
	/// Rays start 1 unit above the wheel along its up direction and reach 15 units, so they cover
	/// 14 units below the wheel.
	/// </summary>
	private const float				PICK_UP_LEN = 1f;
	private const float				PICK_DN_LEN = 15f;

	private NssRaceCar				mRaceCar;
	private NssRaceCarParams		mCarParams;

	private Vector3[]				mPickPointLocal = new Vector3[4];
	/// <summary>
	/// Starts as world up and is then replaced by the last hit normal. A wheel that misses keeps
	/// its previous direction.
	/// </summary>
	private Vector3[]				mPickPointUpDir = new Vector3[4];
	
	private NssVehicleRoadPicker.PickInfo[] mPickInfo 
		= new NssVehicleRoadPicker.PickInfo[4] {
		new NssVehicleRoadPicker.PickInfo(0),
		new NssVehicleRoadPicker.PickInfo(1),
		new NssVehicleRoadPicker.PickInfo(2),
		new NssVehicleRoadPicker.PickInfo(3),
	};

	public NssRaceCarPicker(NssRaceCar car, NssRaceCarParams carParams) {
		mRaceCar = car;
		mCarParams = carParams;
		
		mPickPointLocal[0] = mCarParams.FLWheel.localPosition;
		mPickPointLocal[1] = mCarParams.FRWheel.localPosition;
		mPickPointLocal[2] = mCarParams.BLWheel.localPosition;
		mPickPointLocal[3] = mCarParams.BRWheel.localPosition;
		
		mPickPointUpDir[0] = Vector3.up;
		mPickPointUpDir[1] = Vector3.up;
		mPickPointUpDir[2] = Vector3.up;
		mPickPointUpDir[3] = Vector3.up;
	}

	public void UpdateCarPick(float deltaTime) {
		// 四个轮子向下射线开始进行Pick
		Transform carTrans = mRaceCar.GetTransform();

		for (int i = 0; i < 4; i++) {
			Vector3 pickPointWorld = carTrans.TransformPoint(mPickPointLocal[i]) 
										+ mPickPointUpDir[i] * PICK_UP_LEN;
			
			mPickInfo[i].mIsPicked = Physics.Raycast(pickPointWorld, 
				mPickPointUpDir[i] * -1f, 
				out mPickInfo[i].mHitInfo, 
				PICK_DN_LEN, 
				(int)mPickLayers);
			
			if (mPickInfo[i].mIsPicked) {
				// When the hit normal is not aligned with the ray's up direction, as measured by
				// NssTools.CalcuDirDotAngle, a second ray is cast from the same origin along the
				// reversed normal. This gives a hit measured straight into the surface.
				if (Mathf.Abs(NssTools.CalcuDirDotAngle(
						mPickPointUpDir[i], mPickInfo[i].mHitInfo.normal)) > 0.001f) {
					mPickInfo[i].mIsPicked = Physics.Raycast(
						pickPointWorld,
						mPickInfo[i].mHitInfo.normal * -1f,
						out mPickInfo[i].mHitInfo,
						PICK_DN_LEN,
						(int)mPickLayers);
				}

				if (mPickInfo[i].mIsPicked) {
					mPickPointUpDir[i] = mPickInfo[i].mHitInfo.normal;
				}

				// The ground object comes from the front-left wheel only, and only when that
				// wheel's final ray hit.
				if (i == 0 && mPickInfo[i].mIsPicked) { // 只需要Pick一次
					mGroundObj = mPickInfo[i].mHitInfo.transform;
				}
			}
		}
	}

	public override NssVehicleRoadPicker.PickInfo[] GetCurrentPickInfo() {
		return mPickInfo;	
	}
}
