using UnityEngine;

/// <summary>
/// Tyre smoke of a drift car: a smoke effect at each rear wheel, shown while the car drifts.
/// </summary>
public class TyreSmokeCtrl
{
    NssRaceCar mRaceCar;
    GameObject[] mSmokes;

    public void Init(NssRaceCar car, NssRaceCarEffectParams effParams)
    {
        mRaceCar = car;
        // mRaceCar is kept even on early return. mSmokes stays null, so LateUpdate then does
        // nothing.
        if (car == null || effParams == null || effParams.SmokeEff == null)
        {
            return;
        }
        NssRaceCarParams carParams = car.GetRaceCarParams();
        // Without car params there are no wheels, and so no smoke.
        Transform[] wheels = carParams != null ? new Transform[] { carParams.BLWheel, carParams.BRWheel } : new Transform[0];
        mSmokes = new GameObject[wheels.Length];
        for (int i = 0; i < wheels.Length; ++i)
        {
            // A missing wheel transform falls back to the car's own transform.
            Transform parent = wheels[i] != null ? wheels[i] : car.GetTransform();
            GameObject smoke = Object.Instantiate(effParams.SmokeEff) as GameObject;
            if (smoke == null)
            {
                continue;
            }
            smoke.transform.parent = parent;
            smoke.transform.localPosition = Vector3.zero;
            smoke.transform.localRotation = Quaternion.identity;
            // Starts hidden; LateUpdate shows it only while drifting.
            smoke.SetActiveRecursively(false);
            mSmokes[i] = smoke;
        }
    }

    public void LateUpdate(float deltaTime)
    {
        if (mSmokes == null || mRaceCar == null || mRaceCar.ECU == null)
        {
            return;
        }
        bool show = mRaceCar.ECU.GetVehicleState() == VehicleState.Drifting;
        for (int i = 0; i < mSmokes.Length; ++i)
        {
            // The active state is set only when it differs, so no call is made on frames where
            // nothing changes.
            if (mSmokes[i] != null && mSmokes[i].active != show)
            {
                mSmokes[i].SetActiveRecursively(show);
            }
        }
    }
}
