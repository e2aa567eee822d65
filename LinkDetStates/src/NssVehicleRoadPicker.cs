using UnityEngine;

/// <summary>
/// Base of the ground picking of a drift car: the hit of each wheel's ray and the ground object
/// under the car, on the layers set.
/// </summary>
public abstract class NssVehicleRoadPicker
{
    public class PickInfo
    {
        public int mWheelIndex;
        public bool mIsPicked;
        public RaycastHit mHitInfo;

        public PickInfo(int wheelIndex)
        {
            mWheelIndex = wheelIndex;
        }
    }

    protected LayerMask mPickLayers;
    protected Transform mGroundObj;

    public LayerMask PickLayers
    {
        get { return mPickLayers; }
        set { mPickLayers = value; }
    }

    public Transform GetGroundObj()
    {
        return mGroundObj;
    }

    public abstract NssVehicleRoadPicker.PickInfo[] GetCurrentPickInfo();
}
