/*
 * Detects and resolves collisions for one race car. _UpdateCollisionDetect sweeps the car's
 * rigidbody along its current track velocity, first against scene and nitro objects and then
 * against nearby later-indexed cars. It passes the first accepted hit to HandleCollision, which
 * lets the hit object process it and then calls ProcessCollision. ProcessCollision turns the hit
 * into a velocity change, a rotation speed, a collision type, effects and possibly a destroyed
 * state, then stamps mStartShakeTime and sets mbCollision. UpdateCollisionInfo forwards the shared
 * mRaceCollisionInfo to mCollisionProc while inside the shake window after that stamp, and
 * ProcessSafeDistance separately adjusts mHitDeltaPose when the path to the track target is
 * blocked.
 */
using System.Linq;
using UnityEngine;
public class NssRaceCarCollisionDetector
{
    private IDwInGameTutorialMgr _mTutorialMgr;
    /// <summary>
    /// Looks up the tutorial module on first read and caches it; a null lookup result is not
    /// cached, so the lookup is repeated on every later read until it returns a module.
    /// </summary>
    private IDwInGameTutorialMgr mTutorialMgr
    {
        get 
        {
            if(_mTutorialMgr == null)
            {
                _mTutorialMgr = GamePub.GetInstance().GetModule<IDwInGameTutorialMgr>();
            }
            return _mTutorialMgr;
        }
    }

    private NssRaceCar mRaceCar;
    private NssRaceCarTrackMotionCtrl mMotionCtrl;
    /// <summary>
    /// A single instance reused for every collision: each one overwrites its type and
    /// delta-velocity fields, so a reference obtained from RaceCollisionInfo always shows the
    /// latest collision.
    /// </summary>
    private RaceCarCollisionInfo mRaceCollisionInfo = new RaceCarCollisionInfo();
    public RaceCarCollisionInfo RaceCollisionInfo
    {
        get { return mRaceCollisionInfo; }
    }
    /// <summary>
    /// Callback invoked by UpdateCollisionInfo with mRaceCollisionInfo; it may be null, and that
    /// case is checked before the call.
    /// </summary>
    public RaceCarCollideProc mCollisionProc;
    private IVehicleMgr mVehicleMgr;

    /// <summary>
    /// Set to true at the end of a resolved scene or car collision in ProcessCollision; no method
    /// in this class sets it back to false.
    /// </summary>
    public bool mbCollision = false;
    /// <summary>
    /// Magnitude of the cross product of the velocity change with the lever arm from the collider
    /// centre to the hit point, divided by CarInertness, so it is never negative.
    /// </summary>
    public float mCollisionRotateSpeed = 0;
    /// <summary>
    /// Only ProcessSafeDistance changes it, subtracting the vector toward the track target on each
    /// blocked sweep; this class never resets it, so the offsets accumulate.
    /// </summary>
    public Vector3 mHitDeltaPose = Vector3.zero;
    /// <summary>
    /// World-space velocity change for this car, written by both collision branches and zeroed when
    /// the car is destroyed or is under the No2Perfect effect.
    /// </summary>
    public Vector3 mCollisionDeltaVel = Vector3.zero;

    /// <summary>
    /// With a value of zero, the test in UpdateCollisionInfo passes only while Time.time still
    /// equals mStartShakeTime, which in practice means the same frame as the collision.
    /// </summary>
    private const float mCollisionShakeTime = 0.0f;
    /// <summary>
    /// In the scene branch this is compared with the magnitude of the velocity change; in the car
    /// branch it is compared with the difference between the two cars' speed magnitudes.
    /// </summary>
    private const float COLLISION_DESTROY_DELTA_SPEED = 25.0f;

    private float mStartShakeTime;
    /// <summary>
    /// The vehicle manager is fetched once here; if it is null, ProcessCollision returns before any
    /// response is computed.
    /// </summary>
    public NssRaceCarCollisionDetector(NssRaceCar c, NssRaceCarTrackMotionCtrl m)
    {
        mMotionCtrl = m;
        mRaceCar = c;
        mVehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
    }
    /// <summary>
    /// Reports through bCol whether a collision was handled this step; objDet is the object swept
    /// in both passes. The early return below happens before bCol is cleared, so in that case the
    /// caller's value is left unchanged.
    /// </summary>
    public void _UpdateCollisionDetect(ref bool bCol, GameObject objDet, float deltaTime)
    {
        if (deltaTime < 0.00001f)   //时间差太小，会导致下面的位置方向为零向量
            return;

        bCol = false;
        RaycastHit hitInfoDet;
        RaycastHit hitInfo;

        Transform hitTransform = null;
        GameObject hitGo = null;
        // Uses the motion controller's velocity rather than the rigidbody's, so the sweep follows
        // the track-driven motion.
        Vector3 vn = mMotionCtrl.LinearVel;
        Vector3 vdir = vn.normalized;
        // Distance covered this step plus a 0.1 margin; for example, speed 50 and deltaTime 0.02
        // give 50*0.02+0.1 = 1.1.
        float fMaxDis = vn.magnitude * deltaTime + 0.1f;

        // SweepTest reports only the nearest hit, so if the nearest object is a car or an untagged
        // object, this pass accepts nothing and the car pass below still runs.
        if (objDet.rigidbody.SweepTest(vdir, out hitInfoDet, fMaxDis))
        {
            hitGo = hitInfoDet.collider.gameObject;
            hitTransform = hitInfoDet.transform;
            NssCollisionBaseObject collision = hitGo.GetComponent<NssCollisionBaseObject>();
            if (collision != null)
            {
                // Only scene and nitro objects are accepted here; other collision types fall
                // through to the car pass.
                if (collision.mCollisionType == CollisionObjectType.ScenceObject || collision.mCollisionType == CollisionObjectType.N2oObject)
                {
                    hitInfo = hitInfoDet;
                    bCol = true;
                    HandleCollision(hitInfo, deltaTime);
                    return;
                }
            }
        }

        IVehicleMgr vehicleMgr = mVehicleMgr;
        IVehicle myself = mRaceCar;
        // Turns true when the loop reaches this car's own index, so only vehicles listed after it
        // are tested and earlier ones are skipped.
        bool bLowerVec = false;
        // Maximum road-distance lead of a target for it to be tested; cars behind give a negative
        // difference and always pass. With own distance 100, a target at 106 is tested, 110 is
        // skipped and 90 is tested.
        float distCheck = 8.0f;
        for (int i = 0; i < vehicleMgr.GetVehicleCount(); i++)
        {
            // Depends only on this car, so a destroyed or reset car runs the loop but tests
            // nothing.
            if(mRaceCar != null && mRaceCar.ECU.GetVehicleState() != VehicleState.Destroyed && mRaceCar.ECU.GetVehicleState() != VehicleState.Reset)
            {
                IVehicle pTarget = vehicleMgr.GetVehicleByIndex(i);
                if(pTarget == myself)
                {
                    bLowerVec = true;
                }

                if(bLowerVec && myself != pTarget && pTarget.ACC.GetRoadPosition().fDistance - myself.ACC.GetRoadPosition().fDistance <= distCheck)
                {
                    if(pTarget != null && pTarget.ECU.GetVehicleState() != VehicleState.Destroyed && pTarget.ECU.GetVehicleState() != VehicleState.Reset)
                    {
                        GameObject temp = pTarget.GetModelGO();
                        RaycastHit hitInfoDetRaceCar = new RaycastHit();
                        // Sweeps along the velocity relative to the target, so a car closing
                        // slowly from behind uses a short sweep; own (0,0,30) against target
                        // (0,0,25) gives (0,0,5), and with deltaTime 0.02 that is 5*0.02+0.3 =
                        // 0.4.
                        Vector3 vn1 = vn - pTarget.ECU.ReadVehicleLinearVel();
                        Vector3 vdir1 = vn1.normalized;
                        float fMaxDis1 = vn1.magnitude * deltaTime + 0.3f;
                        // The sweep can hit any collider; the hit is accepted only when the
                        // nearest one belongs to this target's model object, otherwise the loop
                        // moves on to the next vehicle.
                        if(objDet.rigidbody.SweepTest(vdir1, out hitInfoDetRaceCar, fMaxDis1))
                        {
                            GameObject hitGoRaceCar = hitInfoDetRaceCar.collider.gameObject;
                            if(temp == hitGoRaceCar)
                            {
                                hitInfo = hitInfoDetRaceCar;
                                bCol = true;
                                HandleCollision(hitInfo, deltaTime);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Acts only when the hit object carries NssCollisionBaseObject. It first lets that object
    /// react, then resolves the response with this car's model as the source, which selects the
    /// source path in the car branch of ProcessCollision.
    /// </summary>
    private void HandleCollision(RaycastHit hitInfo, float deltaTime)
    {
        NssCollisionBaseObject collision = hitInfo.collider.gameObject.GetComponent<NssCollisionBaseObject>();
        if (collision != null)
        {
            collision.ProcessHit(mRaceCar.GetModelGO(), hitInfo);
            ProcessCollision(mRaceCar.GetModelGO(), hitInfo);
        }
    }
    /// <summary>
    /// sourceObject may be this car's model, as when called from HandleCollision, or another car's
    /// model; in the car branch that choice decides whether this car's response comes from the
    /// source or the hit side. Collision types other than scene and car do nothing.
    /// </summary>
    public void ProcessCollision(GameObject sourceObject, RaycastHit hitInfo)
    {
        if (mRaceCar != null)
        {
            NssCollisionBaseObject collisionSource = mRaceCar.GetModelGO().GetComponent<NssCollisionBaseObject>();
            // A car whose own model is tagged as a scene object gets no collision response at all.
            if (collisionSource != null && collisionSource.mCollisionType == CollisionObjectType.ScenceObject)
            {

                return;
            }
        }

        /// 碰撞影响自己的ECU，并且反馈自身的CollisionDetector
        if (mVehicleMgr == null)
            return;

        NssCollisionBaseObject collision = hitInfo.collider.gameObject.GetComponent<NssCollisionBaseObject>();
        if (collision != null)
        {
            if (collision.mCollisionType == CollisionObjectType.ScenceObject)
            {
                IVehicleMgr vehicleMgr = mVehicleMgr;
                IVehicle racecar = mRaceCar;
                Vector3 _mLinearVel = mMotionCtrl.LinearVel;

                //根据当前速度方向和碰撞法线计算碰撞的角度，和方向
                Vector3 vforward = Vector3.zero;
                // Splits the velocity into its component along the hit normal and the tangential
                // remainder used for friction.
                Vector3 vProjectnormal = Vector3.Project(_mLinearVel, hitInfo.normal);
                Vector3 vNormal2 = _mLinearVel - vProjectnormal;

                // Returning here leaves mCollisionDeltaVel and every other field from the previous
                // collision unchanged.
                if (racecar.ECU == null || racecar.ECU.GetRaceCarCollisionParam() == null)
                {
                    return;
                }
                float projectValueOnNormal = Mathf.Abs(Vector3.Dot(_mLinearVel, hitInfo.normal));
                // The push always points along hit.normal because the projection is taken as an
                // absolute value; for example, v·n = -10 with BackCollisionLoseRatio 0.3 gives a
                // push of 10*1.5 = 15.
                Vector3 vForce = projectValueOnNormal * (1.8f - racecar.ECU.GetRaceCarCollisionParam().BackCollisionLoseRatio) * hitInfo.normal;
                Vector3 vForce2 = Vector3.zero;
                // Friction cap: at most mu of tangential speed is removed; with a push of 15 and
                // friction 0.5, mu is 7.5.
                float mu = vForce.magnitude * racecar.ECU.GetRaceCarCollisionParam().BackCollisionFriction;
                // A tangential speed of 20 is reduced by 7.5, while a tangential speed of 5 (below
                // mu) is cancelled completely by the else branch.
                if (vNormal2.magnitude > mu)
                {
                    vForce2 = -mu * vNormal2.normalized;
                }
                else
                {
                    vForce2 = -vNormal2;
                }
                mCollisionDeltaVel = vForce + vForce2;
                //新的最终速度施加的地方还是在 nss 的rigidbody上 

                BoxCollider carobj = (sourceObject as GameObject).GetComponent<BoxCollider>();

                // Without a BoxCollider on the source, nothing below runs, so no rotation,
                // collision info, destroy check or mbCollision is set.
                if (carobj != null)
                {
                    Vector3 vbeginLocation = racecar.GetModelGO().transform.position + carobj.center.x * racecar.ECU.ReadVehicleRightDir()
                        + carobj.center.y * racecar.ECU.ReadVehicleUpDir() + carobj.center.z * racecar.ECU.ReadVehicleForwardDir();//求碰撞模型初始位置
                    // Lever arm from the box centre, placed in world space using the vehicle's
                    // axes, to the contact point; the cross product with the velocity change gives
                    // the turning effect.
                    Vector3 CollisionPoint = hitInfo.point - vbeginLocation;
                    Vector3 DeltaCollisionVel = Vector3.Cross(mCollisionDeltaVel, CollisionPoint);
                    mCollisionRotateSpeed = DeltaCollisionVel.magnitude / racecar.ECU.GetRaceCarCollisionParam().CarInertness;
                    // Any drift in progress is cancelled on impact.
                    if (mRaceCar.ActionMgr != null)
                    {
                        IDriftActionParam param = mRaceCar.ActionMgr.NewActionParam<IDriftActionParam>();
                        mRaceCar.ActionMgr.TerminateAction(param);
                    }
                    // The chase detector is reset with the object that was hit.
                    IChaseDetectorMgr chaseDetectMgr = GamePub.GetInstance().GetModule<IChaseDetectorMgr>();
                    if (chaseDetectMgr != null)
                    {
                        IRaceCarChaseDetector detector = chaseDetectMgr.GetChaseDetector(racecar);
                        if (detector != null)
                        {
                            detector.ResetDetector(hitInfo.collider.gameObject);
                        }
                    }


                    // Scene hits are always reported as FrontCenter, whatever the geometry of the
                    // contact.
                    mRaceCollisionInfo.mType = CarCarCollisionType.FrontCenter;
                    mStartShakeTime = Time.time;

                    // Splits the velocity change into forward and sideways components for the
                    // callback; this happens before the destroy check, so a destroyed car still
                    // reports the nonzero components.
                    mRaceCollisionInfo.mCollisionDeltaVelF = Vector3.Dot(mCollisionDeltaVel, mRaceCar.ECU.ReadVehicleForwardDir());
                    mRaceCollisionInfo.mCollisionDeltaVelH = Vector3.Dot(mCollisionDeltaVel, mRaceCar.ECU.ReadVehicleRightDir());
                    // For example, a velocity change of magnitude 30 exceeds 25, so the car is
                    // destroyed and its stored velocity change is zeroed; a change of 20 only
                    // plays the light clash sound.
                    if (mCollisionDeltaVel.magnitude > COLLISION_DESTROY_DELTA_SPEED)
                    {
                        bool bActive = true;
                        bool bTimeScale = false;
                        // Time scaling on destruction is requested only for the host car, and only
                        // the host car logs.
                        if (vehicleMgr.IsHost(racecar))
                        {
                            bTimeScale = true;
                        }
                        racecar.ECU.SetRaceCarDestroyed(bActive, bTimeScale);
                        if (vehicleMgr.IsHost(racecar))
                            ssLogger.Log("SetRaceCarDestroyed  bActive=" + bActive + " bTimeScale=" + bTimeScale);//for scence object collision
                        mCollisionDeltaVel = Vector3.zero;
                    }
                    else
                    {
                        if (ssAudioManager.Instance != null)
                            ssAudioManager.Instance.playEffect(SoundEffectType.SlightClash, Vector3.zero, false);
                    }
                    // Reached only when a box collider was found, whichever way the destroy check
                    // went.
                    mbCollision = true;
                }
            }
            else if (collision.mCollisionType == CollisionObjectType.Car)
            {
                if (collision.mCollisionType == CollisionObjectType.Car)
                {

                    IVehicleMgr vehicleMgr = mVehicleMgr;

                    // mRaceCar0 is the vehicle that owns the source object and mRaceCar1 the
                    // vehicle that was hit; if either lookup fails, the whole block is skipped,
                    // but the shared steps after it still run with the previous
                    // mCollisionDeltaVel.
                    IVehicle mRaceCar0 = vehicleMgr.GetVehicleByModelObject(sourceObject);
                    IVehicle mRaceCar1 = vehicleMgr.GetVehicleByModelObject(hitInfo.collider.gameObject);
                    if (mRaceCar0 != null && mRaceCar1 != null)
                    {
                        // A car hit during the SuperN2o_End tutorial step moves the tutorial on
                        // when either car belongs to the player.
                        if (mTutorialMgr != null &&
                            mTutorialMgr.InTutorial() &&
                            mTutorialMgr.InStep(EDWTUTORIALSTEP.SuperN2o_End))
                        {
                            if (mRaceCar0.GetActorType() == ActorType.ActorTypePlayer || mRaceCar1.GetActorType() == ActorType.ActorTypePlayer)
                            {
                                mTutorialMgr.TryEnterTutorialStep(EDWTUTORIALSTEP.Crash_Talk);
                            }
                        }
                        /////求出最终碰撞点在自己的加一上的位置///
                        BoxCollider collider0 = hitInfo.collider.gameObject.GetComponent<BoxCollider>();
                        // A hit car without a BoxCollider ends the method before any state, effect
                        // or flag is updated.
                        if (collider0 == null)
                        {
                            return;
                        }
                        Vector3 _offset = collider0.center;
                        // Vector from the contact point to the hit car's box centre, expressed
                        // through that car's axes; note its direction is centre minus point.
                        Vector3 deltaPose0 =
                            mRaceCar1.GetModelGO().transform.position + _offset.x * mRaceCar1.ECU.ReadVehicleRightDir()
                            + _offset.y * mRaceCar1.ECU.ReadVehicleUpDir()
                            + _offset.z * mRaceCar1.ECU.ReadVehicleForwardDir()
                            - hitInfo.point;

                        // A contact at the rear gives a large positive x0 because the centre then
                        // lies ahead of the contact point.
                        float x0 = Vector3.Dot(deltaPose0, mRaceCar1.ECU.ReadVehicleForwardDir());//与aa车前向的夹角
                        // Positive y0 means the contact is on the car's left, which is why the
                        // flags named Right below map to the Left collision types.
                        float y0 = Vector3.Dot(deltaPose0, mRaceCar1.ECU.ReadVehicleRightDir());
                        ////求出另一个观察车在自己坐标系下的碰撞点位置
                        BoxCollider collider1 = mRaceCar0.GetModelGO().GetComponent<BoxCollider>();
                        if (collider1 == null)
                        {
                            return;
                        }
                        // The same centre-minus-contact vector for the source car, used to
                        // classify where that car was struck.
                        Vector3 deltaPose1 =
                            mRaceCar0.GetModelGO().transform.position + collider1.center.x * mRaceCar0.ECU.ReadVehicleRightDir()
                            + collider1.center.y * mRaceCar0.ECU.ReadVehicleUpDir()
                            + collider1.center.z * mRaceCar0.ECU.ReadVehicleForwardDir()
                            - hitInfo.point;
                        float x1 = 0, y1 = 0;

                        // Tests the world z component, not a local axis. If it is near zero, x1 is
                        // the plain forward offset and y1 stays 0, which classifies the hit as a
                        // centred one.
                        if (Mathf.Abs(deltaPose1.z) > 0.001f)
                        {
                            // If the lateral offset is 0.001 or less, x1 and y1 both stay 0.
                            float fL = Mathf.Abs(Vector3.Dot(deltaPose1, mRaceCar0.ECU.ReadVehicleRightDir()));
                            if (fL > 0.001f)
                            {
                                // Rescales the offset so its lateral part equals half the box
                                // width, projecting the contact onto the box side; forward 1,
                                // right 0.5 and size.x 2 give fL 0.5, x1 = 2 and y1 = 1.
                                x1 = Vector3.Dot(deltaPose1, mRaceCar0.ECU.ReadVehicleForwardDir()) / fL * collider1.size.x / 2.0f;
                                y1 = Vector3.Dot(deltaPose1, mRaceCar0.ECU.ReadVehicleRightDir()) / fL * collider1.size.x / 2.0f;
                                // If the rescaled point lies past half the box length, y1 is
                                // rescaled again using the up component and half the length, while
                                // x1 keeps its value.
                                if (Mathf.Abs(x1) > collider1.size.z / 2.0f)
                                {
                                    fL = Mathf.Abs(Vector3.Dot(deltaPose1, mRaceCar0.ECU.ReadVehicleUpDir()));
                                    if (fL > 0.001f)
                                    {
                                        y1 = Vector3.Dot(deltaPose1, mRaceCar0.ECU.ReadVehicleRightDir()) / fL * collider1.size.z / 2.0f;
                                    }
                                }
                            }
                        }
                        else
                        {
                            x1 = Vector3.Dot(deltaPose1, mRaceCar0.ECU.ReadVehicleForwardDir());
                        }
                        // Both types default to BackCenter, so any zone pair not listed below (for
                        // example centre-length with centre-width) is reported as BackCenter.
                        string eCollisionAniName0 = string.Empty;
                        string eCollisionAniName1 = string.Empty;
                        CarCarCollisionType ct1 = CarCarCollisionType.BackCenter;
                        CarCarCollisionType ct0 = CarCarCollisionType.BackCenter;
                        bool bInBackA = false;
                        bool bInFrontA = false;
                        bool bInCenterA = false;
                        bool bInRightA = false;
                        bool bInCenterB = false;
                        bool bInLeftB = false;

                        // ft is the lengthwise margin and fs the sideways margin; with CarLength
                        // 4, x0 of 1.9 is back, 0 is centre and -1.9 is front, since the
                        // thresholds are ±1.8.
                        float ft = 0.2f;
                        float fs = 0.1f;
                        // Zones use the hit car's CarLength and CarWidth, not its box size; with
                        // CarWidth 2 the side thresholds are ±0.9.
                        if (x0 >= mRaceCar1.ECU.GetRaceCarCollisionParam().CarLength / 2.0f - ft)
                        {
                            bInBackA = true;
                        }
                        else if (x0 < mRaceCar1.ECU.GetRaceCarCollisionParam().CarLength / 2.0f - ft &&
                            x0 >= ft - mRaceCar1.ECU.GetRaceCarCollisionParam().CarLength / 2.0f)
                        {
                            bInCenterA = true;
                        }
                        else if (x0 < ft - mRaceCar1.ECU.GetRaceCarCollisionParam().CarLength / 2.0f)
                        {
                            bInFrontA = true;
                        }

                        if (y0 >= mRaceCar1.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f - fs)
                        {
                            bInRightA = true;
                        }
                        else if (y0 < mRaceCar1.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f - fs &&
                            y0 >= fs - mRaceCar1.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f)
                        {
                            bInCenterB = true;
                        }
                        else if (y0 < fs - mRaceCar1.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f)
                        {
                            bInLeftB = true;
                        }
                        // Each flag pair maps to one enum value; the Right and Left flags follow
                        // the sign of y0, so the enum names the side of the car where the contact
                        // lies.
                        if (bInBackA && bInCenterB)
                        {
                            ct0 = CarCarCollisionType.BackCenter;
                        }
                        else if (bInBackA && bInRightA)
                        {
                            ct0 = CarCarCollisionType.BackLeft;
                        }
                        else if (bInBackA && bInLeftB)
                        {
                            ct0 = CarCarCollisionType.BackRight;
                        }
                        else if (bInCenterA && bInRightA)
                        {
                            ct0 = CarCarCollisionType.SideLeft;
                        }
                        else if (bInCenterA && bInLeftB)
                        {
                            ct0 = CarCarCollisionType.SideRight;
                        }
                        else if (bInFrontA && bInCenterB)
                        {
                            ct0 = CarCarCollisionType.FrontCenter;
                        }
                        else if (bInFrontA && bInRightA)
                        {
                            ct0 = CarCarCollisionType.FrontLeft;
                        }
                        else if (bInFrontA && bInLeftB)
                        {
                            ct0 = CarCarCollisionType.FrontRight;
                        }
                        // The animation array is indexed by the enum's integer value, so it must
                        // hold an entry for every CarCarCollisionType; this name is later played
                        // on the hit car.
                        eCollisionAniName0 = mRaceCar1.ECU.GetRaceCarCollisionParam().CollisionAnimations[(int)ct0];
                        bool bInBack1 = false;
                        bool bInCenter1 = false;
                        bool bInFront1 = false;
                        bool bInRight1 = false;
                        bool bInLeft1 = false;
                        bool bInCenterSide1 = false;
                        // Classifies the source car's contact with x1 and y1, using the same
                        // margins but that car's own parameters.
                        if (x1 >= mRaceCar0.ECU.GetRaceCarCollisionParam().CarLength / 2.0f - ft)
                        {
                            bInBack1 = true;
                        }
                        else if (x1 < mRaceCar0.ECU.GetRaceCarCollisionParam().CarLength / 2.0f - ft && x1 >= ft - mRaceCar0.ECU.GetRaceCarCollisionParam().CarLength / 2.0f)
                        {
                            bInCenter1 = true;
                        }
                        else if (x1 < ft - mRaceCar0.ECU.GetRaceCarCollisionParam().CarLength / 2.0f)
                        {
                            bInFront1 = true;
                        }

                        if (y1 >= mRaceCar0.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f - fs)
                        {
                            bInRight1 = true;
                        }
                        else if (y1 < mRaceCar0.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f - fs && y1 >= fs - mRaceCar0.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f)
                        {
                            bInCenterSide1 = true;
                        }
                        else if (y1 < fs - mRaceCar0.ECU.GetRaceCarCollisionParam().CarWidth / 2.0f)
                        {
                            bInLeft1 = true;
                        }
                        if (bInBack1 && bInCenterSide1)
                        {
                            ct1 = CarCarCollisionType.BackCenter;
                        }
                        else if (bInBack1 && bInRight1)
                        {
                            ct1 = CarCarCollisionType.BackLeft;
                        }
                        else if (bInBack1 && bInLeft1)
                        {
                            ct1 = CarCarCollisionType.BackRight;
                        }
                        else if (bInCenter1 && bInRight1)
                        {
                            ct1 = CarCarCollisionType.SideLeft;
                        }
                        else if (bInCenter1 && bInLeft1)
                        {
                            ct1 = CarCarCollisionType.SideRight;
                        }
                        else if (bInFront1 && bInCenterSide1)
                        {
                            ct1 = CarCarCollisionType.FrontCenter;
                        }
                        else if (bInFront1 && bInRight1)
                        {
                            ct1 = CarCarCollisionType.FrontLeft;
                        }
                        else if (bInFront1 && bInLeft1)
                        {
                            ct1 = CarCarCollisionType.FrontRight;
                        }
                        // Taken from the source car's parameters and played on the source car.
                        eCollisionAniName1 = mRaceCar0.ECU.GetRaceCarCollisionParam().CollisionAnimations[(int)ct1];
                        /////ModelMesh的碰撞反馈//
                        Vector3 vLinear0 = mRaceCar0.ECU.ReadVehicleLinearVel();
                        Vector3 vLinear1 = mRaceCar1.ECU.ReadVehicleLinearVel();
                        float fMass0 = mRaceCar0.ECU.GetRaceCarCollisionParam().CarMass;
                        float fMass1 = mRaceCar1.ECU.GetRaceCarCollisionParam().CarMass;
                        // Front and back hits use the Back ratio and friction, and side hits use
                        // the Side values, all taken from the hit car.
                        float fMuRatio1 = (bInBackA || bInFrontA) ? mRaceCar1.ECU.GetRaceCarCollisionParam().BackCollisionLoseRatio :
mRaceCar1.ECU.GetRaceCarCollisionParam().SideCollisionLoseRatio;
                        if (fMuRatio1 > 0 && fMuRatio1 < 1)
                        {
                            // Maps a ratio inside (0,1) to a value of zero or below: 0.5 becomes
                            // -1 and 0.2 becomes -0.25; values outside that range, including 0,
                            // pass through unchanged.
                            fMuRatio1 = 1 - 1 / (1 - fMuRatio1);
                        }
                        float fMu = (bInBackA || bInFrontA) ? mRaceCar1.ECU.GetRaceCarCollisionParam().BackCollisionFriction :
mRaceCar1.ECU.GetRaceCarCollisionParam().SideCollisionFriction;
                        // The normal axis is the hit car's forward axis for front and back hits
                        // and its right axis for side hits; the tangent is the other horizontal
                        // axis.
                        Vector3 vnormal = (bInBackA || bInFrontA) ? mRaceCar1.ECU.ReadVehicleForwardDir() : mRaceCar1.ECU.ReadVehicleRightDir();
                        Vector3 vtangent = (bInBackA || bInFrontA) ? mRaceCar1.ECU.ReadVehicleRightDir() : mRaceCar1.ECU.ReadVehicleForwardDir();
                        Vector3 vNormalHit0 = Vector3.Project(vLinear0, vnormal);
                        Vector3 vTangentHit0 = Vector3.Project(vLinear0, vtangent);
                        // The remainder outside both axes is carried through unchanged into the
                        // final velocities.
                        Vector3 vOtherTangentHit0 = vLinear0 - vNormalHit0 - vTangentHit0;
                        Vector3 vNormalHit1 = Vector3.Project(vLinear1, vnormal);
                        Vector3 vTangentHit1 = Vector3.Project(vLinear1, vtangent);
                        Vector3 vOtherTangentHit1 = vLinear1 - vNormalHit1 - vTangentHit1;
                        // With ratio 0 this is the standard one-dimensional elastic collision.
                        // With equal masses, ratio -1 (from 0.5), normal speeds 10 and 0: vNormalA
                        // = (0.5*10 + 1.5*0)/2 = 2.5 and vNormalB = (1.5*10 + 0.5*0)/2 = 7.5, so
                        // the total of 10 is kept.
                        Vector3 vNormalA = (fMass0 - fMass1 / (1 - fMuRatio1)) * vNormalHit0 + (2 - fMuRatio1) / (1 - fMuRatio1) * fMass1 * vNormalHit1;
                        vNormalA /= (fMass0 + fMass1);
                        Vector3 vNormalB = (2 - fMuRatio1) / (1 - fMuRatio1) * fMass0 * vNormalHit0 + (fMass1 - fMass0 / (1 - fMuRatio1)) * vNormalHit1;
                        vNormalB /= (fMass0 + fMass1);
                        // The friction sign is flipped when the source car is slower along the
                        // tangent, so friction always pulls each car's tangential speed toward the
                        // other's.
                        if (Vector3.Dot(vTangentHit0 - vTangentHit1, vtangent) < 0)
                            fMu = -fMu;

                        //////////////////////////////////
                        ////获取动量守恒下，初始速度切向方向的速度分量（方向与另一个车的切向速度一样）
                        Vector3 vUA = (fMass0 * vTangentHit0 + fMass1 * vTangentHit1) / (fMass0 + fMass1);
                        float ProjectTangentUA = Vector3.Dot(vUA, vtangent);
                        //////////////////////////////////
                        float u = 0;
                        // Applies friction in proportion to the normal change, clamped so the
                        // result cannot pass the shared speed. With tangent speeds 10 and 0, equal
                        // masses, fMu 0.5 and a normal change of -7.5, u = max(10 - 3.75, 5) =
                        // 6.25.
                        if (Vector3.Dot(vTangentHit0, vtangent) >= ProjectTangentUA)
                        {
                            u = Mathf.Max(Vector3.Dot(vTangentHit0, vtangent) + fMu * Vector3.Dot(vNormalA - vNormalHit0, vnormal), ProjectTangentUA);
                        }
                        else
                        {
                            u = Mathf.Min(Vector3.Dot(vTangentHit0, vtangent) + fMu * Vector3.Dot(vNormalA - vNormalHit0, vnormal), ProjectTangentUA);
                        }
                        Vector3 vTangentA = u * vtangent;
                        float v = 0;
                        // Same rule for the hit car: in the example above, v = min(0 + 0.5*7.5, 5)
                        // = 3.75.
                        if (Vector3.Dot(vTangentHit1, vtangent) >= ProjectTangentUA)
                        {
                            v = Mathf.Max(Vector3.Dot(vTangentHit1, vtangent) + fMu * Vector3.Dot(vNormalB - vNormalHit1, vnormal), ProjectTangentUA);
                        }
                        else
                        {
                            v = Mathf.Min(Vector3.Dot(vTangentHit1, vtangent) + fMu * Vector3.Dot(vNormalB - vNormalHit1, vnormal), ProjectTangentUA);
                        }
                        Vector3 vTangentB = v * vtangent;
                        // Final velocities combine the new normal and tangent parts with each
                        // car's untouched remainder.
                        Vector3 vFinalVela = vNormalA + vTangentA + vOtherTangentHit0;
                        Vector3 vFinalVelb = vNormalB + vTangentB + vOtherTangentHit1;
                        // When this car is the source it takes vFinalVela; otherwise this car is
                        // treated as the hit car and takes vFinalVelb.
                        if (sourceObject == mRaceCar.GetModelGO())
                        {
                            //计算碰撞车的碰撞点在自己加一上的位置（为了找到施加力所在的坐标位置）
                            mCollisionDeltaVel = vFinalVela - vLinear0;
                            Vector3 vbeginLocation = mRaceCar0.GetModelGO().transform.position + collider1.center.x * mRaceCar0.ECU.ReadVehicleRightDir()
                                + collider1.center.y * mRaceCar0.ECU.ReadVehicleUpDir() + collider1.center.z * mRaceCar0.ECU.ReadVehicleForwardDir();
                            Vector3 CollisionPoint = hitInfo.point - vbeginLocation;
                            Vector3 DeltaCollisionVel = Vector3.Cross(mCollisionDeltaVel, CollisionPoint);
                            // A CarInertness of 0.0001 or less skips the update and keeps the
                            // previous rotation speed.
                            if (mRaceCar0.ECU.GetRaceCarCollisionParam().CarInertness > 0.0001f)
                            {
                                mCollisionRotateSpeed = DeltaCollisionVel.magnitude / mRaceCar0.ECU.GetRaceCarCollisionParam().CarInertness;
                            }
                            if (mRaceCar0 != null)
                            {
                                IVehicleVisualCtrl collisionController = mRaceCar0.VisualCtrl;
                                if (collisionController != null)
                                {
                                    collisionController.PlayAnimation(eCollisionAniName1, 1.0f);
                                    // FrontCenter and all Back types use the front effect; the
                                    // Left and Right types use the side effects.
                                    CollisionEffectType te = CollisionEffectType.CollisionFront;
                                    if (ct1 == CarCarCollisionType.FrontCenter)
                                    {
                                        te = CollisionEffectType.CollisionFront;
                                    }
                                    else if (ct1 == CarCarCollisionType.SideLeft || ct1 == CarCarCollisionType.FrontLeft)
                                    {
                                        te = CollisionEffectType.CollisionLeft;
                                    }
                                    else if (ct1 == CarCarCollisionType.SideRight || ct1 == CarCarCollisionType.FrontRight)
                                    {
                                        te = CollisionEffectType.CollisionRight;
                                    }
                                    // The effect position is given relative to the source car's
                                    // model position.
                                    collisionController.PlayCollisionEffect(hitInfo.point - mRaceCar0.GetModelGO().transform.position, te);
                                }
                            }
                            // Destroy checks and sounds are skipped only when both cars are boss
                            // NPCs.
                            if (mRaceCar0.GetActorType() != ActorType.ActorTypeBossNPC || mRaceCar1.GetActorType() != ActorType.ActorTypeBossNPC)
                            {
                                IVehicleEffectMgr effectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
                                // The source car is destroyed when the hit car is faster by more
                                // than 25, for example 60 against 30, or when the hit car is under
                                // the No2Perfect effect.
                                if (vLinear1.magnitude - vLinear0.magnitude > COLLISION_DESTROY_DELTA_SPEED || effectMgr.IsVehicleInEffect(mRaceCar1, NssVehicleEffectType.No2Perfect))
                                {
                                    bool bActive = false;
                                    bool bTimeScale = false;
                                    // Time scaling is requested when either car is the host, but
                                    // only a non-host source car is actually marked destroyed; the
                                    // log is written either way.
                                    if (vehicleMgr.IsHost(mRaceCar0) || vehicleMgr.IsHost(mRaceCar1))
                                    {
                                        bTimeScale = true;
                                    }
                                    if (!vehicleMgr.IsHost(mRaceCar0))
                                    {
                                        mRaceCar0.ECU.SetRaceCarDestroyed(bActive, bTimeScale);
                                    }
                                    ssLogger.Log("SetRaceCarDestroyed  bActive=" + bActive + " bTimeScale=" + bTimeScale);
                                }
                                else
                                {//第二辆自己本地快撞击，播放碰撞音效
                                    // The light clash sound is played only when the source car is
                                    // the host.
                                    if (vehicleMgr.IsHost(mRaceCar0))
                                        if (ssAudioManager.Instance != null)
                                            ssAudioManager.Instance.playEffect(SoundEffectType.SlightClash, Vector3.zero, false);
                                }
                                // A source car under No2Perfect gets no velocity change, even
                                // though its rotation speed was already computed.
                                if (effectMgr.IsVehicleInEffect(mRaceCar0, NssVehicleEffectType.No2Perfect))
                                {
                                    mCollisionDeltaVel = Vector3.zero;
                                }
                            }
                            // Reports the zone where the source car was struck.
                            mRaceCollisionInfo.mType = ct1;
                        }
                        else
                        {
                            //计算碰撞车的碰撞点在自己加一上的位置（为了找到施加力所在的坐标位置）
                            mCollisionDeltaVel = vFinalVelb - vLinear1;
                            Vector3 vbeginLocation = mRaceCar1.GetModelGO().transform.position + _offset.x * mRaceCar1.ECU.ReadVehicleRightDir()
                                + _offset.y * mRaceCar1.ECU.ReadVehicleUpDir() + _offset.z * mRaceCar1.ECU.ReadVehicleForwardDir();
                            Vector3 CollisionPoint = hitInfo.point - vbeginLocation;
                            Vector3 DeltaCollisionVel = Vector3.Cross(mCollisionDeltaVel, CollisionPoint);
                            if (mRaceCar1.ECU.GetRaceCarCollisionParam().CarInertness > 0.0001f)
                            {
                                mCollisionRotateSpeed = DeltaCollisionVel.magnitude / mRaceCar1.ECU.GetRaceCarCollisionParam().CarInertness;
                            }
                            if (mRaceCar1 != null)
                            {
                                IVehicleVisualCtrl collisionController = mRaceCar1.VisualCtrl;
                                if (collisionController != null)
                                {
                                    collisionController.PlayAnimation(eCollisionAniName0, 1.0f);
                                }
                            }
                            if (mRaceCar0.GetActorType() != ActorType.ActorTypeBossNPC || mRaceCar1.GetActorType() != ActorType.ActorTypeBossNPC)
                            {
                                IVehicleEffectMgr effectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
                                // The hit car is destroyed when the source car is faster by more
                                // than 25 or is itself under No2Perfect.
                                if (vLinear0.magnitude - vLinear1.magnitude > COLLISION_DESTROY_DELTA_SPEED || effectMgr.IsVehicleInEffect(mRaceCar0, NssVehicleEffectType.No2Perfect))
                                {
                                    bool bActive = false;
                                    bool bTimeScale = false;
                                    if (vehicleMgr.IsHost(mRaceCar0) || vehicleMgr.IsHost(mRaceCar1))
                                    {
                                        bTimeScale = true;
                                    }
                                    // As on the source path, a host hit car is never marked
                                    // destroyed here.
                                    if (!vehicleMgr.IsHost(mRaceCar1))
                                    {
                                        mRaceCar1.ECU.SetRaceCarDestroyed(bActive, bTimeScale);
                                    }
                                    ssLogger.Log("SetRaceCarDestroyed  bActive=" + bActive + " bTimeScale=" + bTimeScale);
                                }
                                else
                                {//第二辆自己本地快撞击，播放碰撞音效
                                    if (vehicleMgr.IsHost(mRaceCar1))
                                    {
                                        if (ssAudioManager.Instance != null)
                                            ssAudioManager.Instance.playEffect(SoundEffectType.SlightClash, Vector3.zero, false);
                                    }
                                }
                                if (effectMgr.IsVehicleInEffect(mRaceCar1, NssVehicleEffectType.No2Perfect))
                                {
                                    mCollisionDeltaVel = Vector3.zero;
                                }
                            }
                            // Reports the zone where the hit car was struck.
                            mRaceCollisionInfo.mType = ct0;
                        }
                    }
                }
                // Runs for every car-type hit that did not return early, including when either
                // vehicle lookup was null.
                if (mRaceCar.ActionMgr != null)
                {
                    IDriftActionParam param = mRaceCar.ActionMgr.NewActionParam<IDriftActionParam>();
                    mRaceCar.ActionMgr.TerminateAction(param);
                }


                IChaseDetectorMgr chaseDetectMgr = GamePub.GetInstance().GetModule<IChaseDetectorMgr>();
                if (chaseDetectMgr != null)
                {
                    IRaceCarChaseDetector detector = chaseDetectMgr.GetChaseDetector(mRaceCar);
                    if (detector != null)
                    {
                        // Resets the chase detector with the other car: the hit object when this
                        // car was the source, and the source object otherwise.
                        GameObject cObj = sourceObject;
                        if (cObj == mRaceCar.GetModelGO())
                        {
                            cObj = hitInfo.collider.gameObject;
                        }
                        detector.ResetDetector(cObj);
                    }
                }
                // Starts the shake window that UpdateCollisionInfo checks.
                mStartShakeTime = Time.time;

                // Forward and sideways components are taken after any zeroing above, so a car
                // under No2Perfect reports zero.
                mRaceCollisionInfo.mCollisionDeltaVelF = Vector3.Dot(mCollisionDeltaVel, mRaceCar.ECU.ReadVehicleForwardDir());
                mRaceCollisionInfo.mCollisionDeltaVelH = Vector3.Dot(mCollisionDeltaVel, mRaceCar.ECU.ReadVehicleRightDir());
                mbCollision = true;
            }

        }
    }
    /// <summary>
    /// Sweeps this car's model from its position toward the track target point (curve point plus
    /// offset), 0.3 beyond it. On the first hit that carries NssCollisionBaseObject, the whole
    /// vector toward the target is subtracted from mHitDeltaPose once, and the loop stops.
    /// </summary>
    public void ProcessSafeDistance()
    {
        Vector3 vforward = mRaceCar.ECU.ReadVehicleForwardDir();
        Vector3 vright = mRaceCar.ECU.ReadVehicleRightDir();
        float extend = 0.3f;

        Vector3 vfront = mMotionCtrl.TrackCurvePoint + mMotionCtrl.TrackCurveOffset - mRaceCar.GetTransform().position;
        Vector3 vpt = Vector3.zero;

        // For example, a target 2 units away gives a sweep length of 2.3.
        float fdis = vfront.magnitude + extend;

        RaycastHit[] hitInfos = mRaceCar.GetModelGO().rigidbody.SweepTestAll(vfront.normalized, fdis);
        foreach (RaycastHit hitInfo in hitInfos)
        {
            GameObject hitGo = hitInfo.collider.gameObject;
            NssCollisionBaseObject collision = hitGo.GetComponent<NssCollisionBaseObject>();
            if (collision != null)
            {
                mHitDeltaPose -= vfront;
                break;
            }
        }
    }
    /// <summary>
    /// Calls the callback on each call that falls inside the shake window after the last collision;
    /// the deltaTime argument is not read.
    /// </summary>
    public void UpdateCollisionInfo(float deltaTime)
    {
        float fNow = Time.time;
        if ((fNow - mStartShakeTime <= mCollisionShakeTime) && mCollisionProc != null)
        {
            mCollisionProc(mRaceCollisionInfo);
        }
    }
}
