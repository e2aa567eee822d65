/// <summary>
/// Tail flame of a drift car's exhaust, for the car it belongs to.
/// </summary>
public class VehicleTailframeCtrl
{
    readonly NssRaceCar mRaceCar;

    public VehicleTailframeCtrl(NssRaceCar car)
    {
        mRaceCar = car;
    }

    public NssRaceCar RaceCar
    {
        get { return mRaceCar; }
    }
}
