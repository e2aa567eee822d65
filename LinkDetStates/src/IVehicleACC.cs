/// <summary>
/// Contract for a vehicle's cruise and auto-navigation aid: cruise on or off at a set speed, the
/// curve group and bend group it follows, lane and turn counts, and distances to the track border,
/// to obstacles ahead and along the round.
/// </summary>
public interface IVehicleACC
{
    void SetCruice(bool isCruice, float cruiceSpeed);
	bool IsCruise { get; }
	float CruiseSpeed { get; }

	void SetAutoNaviCurveGroup(ITrackCurveGroup trackGroup);
    ITrackCurve GetCurrentAutoNaviCurve();
	float GetCurrentAutoNaviCurveOffset();
    UnityEngine.Vector3 GetCurrentAutoNaviCurveDir();
    int GetCurrentAutoNaviTurnsNum();
    int GetTotalLanesNum();
    int GetTargetLaneOffsetIndex();

	void SetTrackBendGroup(ITrackBendGroup bendGroup);
	ITrackBendGroup GetCurrentTrackBendGroup();
	ITrackBend GetCurrentTrackBend();
	float GetEnterTrackBendMPS();

	/// <summary>
	/// Despite the Is prefix, this returns an IACCBlockInfo object rather than a bool.
	/// </summary>
	IACCBlockInfo IsBlockForward(float forwardDist);

	RoadPosition GetRoadPosition();
	float GetDistToTrackBorder(VehicleSteerDir borderDir);
	float GetDistanceWithRound();
}
