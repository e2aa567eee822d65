/*
 * Defines car-to-car collision zones, with FrontCenter and BackCenter aliasing Front and Back, and
 * a record of one collision's data.
 */
using UnityEngine;

public enum CarCarCollisionType
{
    Front,
    Back,
    Middle,
    FrontCenter = Front,
    BackCenter = Back,
    FrontLeft = Middle + 1,
    FrontRight,
    SideLeft,
    SideRight,
    BackLeft,
    BackRight,
    Max,
}

public class RaceCarCollisionInfo
{
    public CarCarCollisionType mType = CarCarCollisionType.Max;
    public ulong mCollStamp;
    public float mCollisionDeltaVelF;
    public float mCollisionDeltaVelH;
}
