//车辆当前状态
public enum VehicleState
{
	Parking,
	Running,
	Leaping,
	Drifting,
	Destroyed,
	Reset,
}

//方向盘操作
public enum VehicleSteerDir
{
	None,
	SteerLeft,
	SteerRight,
	/// <summary>
	/// Left, Right, ToNone and SteerNone are aliases, so each one compares equal to SteerLeft,
	/// SteerRight or None.
	/// </summary>
	Left = SteerLeft,
	Right = SteerRight,
	ToNone = None,
	SteerNone = None,
}

//车辆漂移状态				   
public enum VehicleDriftState
{
	NoDrift,
	PreDrift,
	PreDriftL,
	PreDriftR,
	DriftTurning,
	DriftSliding,
}

public enum VehicleDriftEndType
{
	/// <summary>
	/// Drift end reasons carry explicit values from 0 to 3, with None as 0.
	/// </summary>
	None = 0,
	CollideBound = 1,
	OppSteerOverHead = 2,
	CodeForceEnd = 3,
}

public enum VehicleLaneMoveType
{
	None,
	Relative,
	Absolute,
}
