/*
 * Turns car speed into engine power: while the engine state is Forward it samples the car's engine
 * curve at that speed, otherwise power output is zero.
 */
using UnityEngine;

public class NssRaceCarEngine : NssVehicleEngine {
	protected float mAccelerate = 0f;
	NssRaceCar		mRaceCar;

	public NssRaceCarEngine( NssRaceCar car, NssRaceCarParams carParams ) {
		mRaceCar = car;
	}

	public void UpdateEngine( float carSpeed, NssVehicleEngine.State engineState, float deltaTime ) {
		if ( engineState == NssVehicleEngine.State.Forward ) {
			mAccelerate = mRaceCar.GetParamsWrap().SampleEnginePower(carSpeed);
		}
		else {
			mAccelerate = 0f;
		}
	}

	public override float GetPowerOutput() {
		return mAccelerate;
	}
}
