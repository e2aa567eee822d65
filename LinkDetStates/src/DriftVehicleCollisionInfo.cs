using UnityEngine;

/// <summary>
/// A collision of a drift car (with the track border, for example), as the curve collider
/// reports it.
/// </summary>
public class DriftVehicleCollisionInfo
{
    public DriftVehicleCollisionType mType;
    public NssCurveBoundCollType mBoundCollType;
    public NssCurveBoundCollDir mBorderCollDir;
    public Vector3 mCollPos;
    /// <summary>
    /// Sequence number of the collision.
    /// </summary>
    public ulong mCollStamp;
    /// <summary>
    /// Sideways speed of the car when it hit.
    /// </summary>
    public float mRelativeSpeed;
    public bool mIsDrifting;
}
