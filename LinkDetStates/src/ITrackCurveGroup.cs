/// <summary>
/// Contract for a set of track curves: create one from a Unity object, pick one by world position
/// and velocity, or fetch one by index.
/// </summary>
public interface ITrackCurveGroup
{
	ITrackCurve CreateTrackCurve(UnityEngine.Object _paramObj);
	ITrackCurve PickCurve(UnityEngine.Vector3 worldPos, UnityEngine.Vector3 vel);
	ITrackCurve GetCurve(int index);
}
