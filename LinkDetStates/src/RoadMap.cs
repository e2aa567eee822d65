/*
 * Scene component that builds the track data when the level starts. Start finds the "TrackObject",
 * reads its lane params and curve object, and builds the curve group. It then loads the bends from
 * a path, using a fallback path when none is set, and reads the level ID from network data. Last,
 * it prepares the "ScenceTriggers" hierarchy from the level specials config: start and finish
 * points, N2o pickups, dynamic obstacles with animation events, static obstacles and NPC spawn
 * events, each with its triggers registered through the scene action and trigger managers. Update
 * reactivates objects queued with AddScenceRefreshObject once their refresh time has passed. After
 * RefreshRoundShow it also runs UpdateRoundShow, after a delay, to toggle the start and finish
 * markers.
 */
using UnityEngine;
using System.Collections.Generic;
using SSRes;

public class RoadMap : MonoBaseModule, IRoadMap
{
	/// <summary>
	/// Bend data path used when the track curve object gives no TrackBendPath of its own.
	/// </summary>
	private const string TEMP_TRACK_BEND_PATH = "DriftMode/Track/SuperPick/SuperPickTrackBends";

	private const string START_SHOW_PATH = "MapPoints/StartShow";
	private const string FINISH_SHOW_PATH = "MapPoints/FinishShow";

    /// <summary>
    /// Upper bounds for the hide loops below; those loops start at 1, so for example only Object1
    /// to Object19 are hidden first.
    /// </summary>
    private const int MAX_N2O_NUM = 20;
    private const int MAX_STATIC_OBJECT_NUM = 10;
    private const int MAX_DYNAMIC_OBJECT_NUM = 10;
    private const string COLLISION_OBJECT_TAG = "DWCollisionObject";

    /// <summary>
    /// Seconds; this is both the delay before UpdateRoundShow runs and the animation time given to
    /// dynamic obstacles.
    /// </summary>
    private const float REFRESH_TIME = 10f;

    private IDataStatisticsMgr _mDataStatisticsMgr;
    /// <summary>
    /// Fetched from the module registry on first use and cached; while the registry returns null,
    /// each access tries again.
    /// </summary>
    private IDataStatisticsMgr mDataStatisticsMgr
    {
        get
        {
            if (_mDataStatisticsMgr == null)
            {
                _mDataStatisticsMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
            }
            return _mDataStatisticsMgr;
        }
    }

    /// <summary>
    /// Inspector toggle that Update polls to create or hide the debug track object.
    /// </summary>
    public bool DebugTrackBound = false;

	private GameObject mDebugTrack = null;

    private List<ScenceRefreshObject> mScenceRefreshObjectList = new List<ScenceRefreshObject>();

    /// <summary>
    /// Scratch list that lets Update pick expired entries first and remove them afterwards, because
    /// removing from a List during foreach over it throws InvalidOperationException.
    /// </summary>
    private List<ScenceRefreshObject> mRemoveList = new List<ScenceRefreshObject>();

	private ITrackCurveGroup mTrackCurveGroup = new NssTrackCurveGroup();

    private NssTrackBendGroup mBendGroup = new NssTrackBendGroup();

	private NssTrackLaneParams mTrackLaneParams = null;

	private Object mTrackCurveObj = null;

    /// <summary>
    /// Stays 0 when no network game data is present at Start.
    /// </summary>
    public int mLevelID = 0;

    private ITdrBinMgr mTdrBinMgr = null;

    /// <summary>
    /// Set by RefreshRoundShow and cleared once UpdateRoundShow has run.
    /// </summary>
    private bool mbRefreshRoundShow = false;

    private float mRefreshTime = 0;

	private void Start()
	{
		Logger.DebugLog("[RoadMap]Start!");

        mTdrBinMgr = mGamePub.GetModule<ITdrBinMgr>();

        // Start needs an active object named "TrackObject" carrying NssTrackLaneParams and
        // NssTrackCurveObj; GameObject.Find returns null otherwise.
        GameObject trackObj = GameObject.Find("TrackObject");

		// Track Lane Params
		mTrackLaneParams = trackObj.GetComponent<NssTrackLaneParams>();

		NssTrackCurveObj trackCurveObj = trackObj.GetComponent<NssTrackCurveObj>();
		mTrackCurveObj = trackCurveObj.TrackCurveObj;

		// Track Curves
		mTrackCurveGroup.CreateTrackCurve(mTrackCurveObj);

		// Track Bends
		string trackBendPath = TEMP_TRACK_BEND_PATH;
		if (!string.IsNullOrEmpty(trackCurveObj.TrackBendPath))
		{
			trackBendPath = trackCurveObj.TrackBendPath;
		}

        // Bends are built only against curve index 0 of the group just created, so
        // CreateTrackCurve must run first.
        mBendGroup.InitFromPath(mTrackCurveGroup.GetCurve(0), trackBendPath);

        if (dwNetWorkManager.DriftGameDataParam != null)
        {
            mLevelID = (int)dwNetWorkManager.DriftGameDataParam.dwRacingTrackID;
        }

        // Runs after the curve and bend setup; the start marker is shown last, and UpdateRoundShow
        // later hides it on round 1.
        LoadBossObj();
        LoadMapSpecialsObj();
        ShowStartPoint(true);
	}

    public void Release()
    {
    }
	
	// Update is called once per frame
	void Update ()
	{
		// Skips the whole frame when time is not advancing (for example at timeScale 0), so
		// refresh timers and the round-show delay do not fire then.
		if (Time.deltaTime <= 0.00001f)
		{
			return;
		}
	    // The debug object is created once; clearing the flag only deactivates it, and the object
	    // is kept.
	    if (DebugTrackBound && mDebugTrack == null)
        {
			mDebugTrack = new GameObject("DebugTrack");
            mDebugTrack.AddComponent<DebugTrackBound>();
        }
        if (!DebugTrackBound && mDebugTrack != null)
        {
			mDebugTrack.active = false;
        }
        float currentTime = Time.time;
        mRemoveList.Clear();
        foreach (ScenceRefreshObject gameobject in mScenceRefreshObjectList)
        {
            // Example: destroyTime 5 and refreshTime 10 reactivate the object on the first frame
            // at or after time 15.
            if (currentTime - gameobject.destroyTime >= gameobject.refreshTime)
            {
                mRemoveList.Add(gameobject);
            }
        }
        foreach (ScenceRefreshObject gameobject in mRemoveList)
        {
            gameobject.gameObject.SetActiveRecursively(true);
            mScenceRefreshObjectList.Remove(gameobject);
        }

        // The comparison is strict, so a request at time 20 runs on the first frame after time 30.
        if (mbRefreshRoundShow && currentTime - mRefreshTime > REFRESH_TIME)
        {
            UpdateRoundShow();
            mbRefreshRoundShow = false;
        }
	}

    /// <summary>
    /// Each queued object is checked every frame against its own destroyTime and refreshTime, then
    /// reactivated and dropped from the list.
    /// </summary>
    public void AddScenceRefreshObject(ScenceRefreshObject gameobject)
    {
        mScenceRefreshObjectList.Add(gameobject);
    }

	public ITrackCurveGroup GetTrackCurveGroup()
	{
		return mTrackCurveGroup;
	}
	
	public ITrackBendGroup GetTrackBendGroup()
	{
		return mBendGroup;
	}

	public NssTrackLaneParams GetTrackLane()
	{
		return mTrackLaneParams;
	}

	public Object GetTrackCurveObj()
	{
		return mTrackCurveObj;
	}

    public int GetCurLevelID()
    {
        return mLevelID;
    }

	public void ShowStartPoint(bool bShow)
	{
		GameObject scenceTriggerObject = GameObject.Find("ScenceTriggers");
		if (scenceTriggerObject != null)
		{
			// The path is relative to "ScenceTriggers"; SetActiveRecursively also switches every
			// child.
			Transform staticObjectTransform = scenceTriggerObject.transform.FindChild(START_SHOW_PATH);
			if (staticObjectTransform != null)
			{
				staticObjectTransform.gameObject.SetActiveRecursively(bShow);
			}
		}
	}
	
	public void ShowFinishPoint(bool bShow)
	{
		GameObject scenceTriggerObject = GameObject.Find("ScenceTriggers");
		if (scenceTriggerObject != null)
		{
			Transform staticObjectTransform = scenceTriggerObject.transform.FindChild(FINISH_SHOW_PATH);
			if (staticObjectTransform != null)
			{
				staticObjectTransform.gameObject.SetActiveRecursively(bShow);
			}
		}
	}
	
	/// <summary>
	/// Builds a collision condition (trigger name, host-only flag, round count), an action of the
	/// given type bound to the param's GameObject, and a trigger that fires that action on
	/// CollisionEnter. It returns false only when no scene action manager exists; the created
	/// trigger is not kept here, and callers ignore the result.
	/// </summary>
	private bool RegistTrigger(NssActionType actionType, NssActionParam actionParam, string triggername, bool bHostOnly, int roundCount = 0)
    {
        ISceneActionMgr SceneActionMgr = GamePub.GetInstance().GetModule<ISceneActionMgr>();
        if (SceneActionMgr != null)
        {
            NssCollisionTriggerCondition condition = new NssCollisionTriggerCondition();
            NssCollisionConditionParam conditionParam = new NssCollisionConditionParam();
            conditionParam.triggerName = triggername;
            conditionParam.hostOnly = bHostOnly;
            conditionParam.roundCount = roundCount;
            condition.Init(conditionParam);

            ISceneAction SceneAction = GamePub.GetInstance().GetModule<ISceneActionMgr>().CreatActionByType(actionType, actionParam.gameObject);

            ISceneTrigger Trigger = GamePub.GetInstance().GetModule<ISceneTriggerMgr>().CreatSceneTrigger(NssTriggerType.TriggerActionByCollision, condition,
                   SceneAction, NssEventType.CollisionEnter);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks the whole subtree, including the root. Every object tagged DWCollisionObject gets a
    /// scene-object collision component, reusing one that already exists, and all of them share the
    /// name "DynamicObject"+index.
    /// </summary>
    private void AddCollisionBaseObject(GameObject parrentGameObjec, int index)
    {
        if (parrentGameObjec.CompareTag(COLLISION_OBJECT_TAG))
        {
            NssCollisionBaseObject collisionbase = parrentGameObjec.gameObject.GetComponent<NssCollisionBaseObject>();
            if (collisionbase == null)
            {
                collisionbase = parrentGameObjec.gameObject.AddComponent<NssCollisionBaseObject>();
            }
            collisionbase.mCollisionType = CollisionObjectType.ScenceObject;
            collisionbase.TriggerName = "DynamicObject" + index;
        }
        foreach (Transform childtransform in parrentGameObjec.transform)
        {
            AddCollisionBaseObject(childtransform.gameObject, index);
        }
    }

    /// <summary>
    /// Depth-first search that returns the first object, root included, with an Animation
    /// component, or null if none has one.
    /// </summary>
    private GameObject GetChildAnimationObject(GameObject parrentGameObjec)
    {
        if (parrentGameObjec.GetComponent<Animation>() != null)
        {
            return parrentGameObjec;
        }
        foreach (Transform childtransform in parrentGameObjec.transform)
        {
            GameObject animationobject = GetChildAnimationObject(childtransform.gameObject);
            if (animationobject != null)
            {
                return animationobject;
            }
        }
        return null;
    }

    private void LoadBossObj()
    {
    }

    /// <summary>
    /// Re-applies dynamic obstacle visibility for the current round. It hides Object1 to Object9,
    /// then shows each configured obstacle whose TriggerRound is at or below the host vehicle's
    /// current round.
    /// </summary>
    public void RefreshSpecialWarnningShow()
    {
        DriftModeLevelSpecialsCfg scenceSpecialsInfo = null;
        if (dwNetWorkManager.DriftGameDataParam != null)
        {
            scenceSpecialsInfo = dwNetWorkManager.m_DriftModeLevelCfg;
        }
        if (scenceSpecialsInfo != null)
        {
            // scence triggers
            GameObject scenceTriggerObject = GameObject.Find("ScenceTriggers");
            if (scenceTriggerObject != null)
            {
                // dynamic objects && scence events
                Transform dynamicsObjectsTransform = scenceTriggerObject.transform.FindChild("DynamicObjects");
                if (dynamicsObjectsTransform != null)
                {
                    Transform objectsTransform = dynamicsObjectsTransform.FindChild("Objects");
                    for (int i = 1; i < MAX_DYNAMIC_OBJECT_NUM; i++)
                    {
                        Transform objct = objectsTransform.FindChild("Object" + i);
                        if (objct != null)
                        {
                            objct.gameObject.SetActiveRecursively(false);
                        }
                    }

                    if (objectsTransform != null)
                    {
                        for (int i = 0; i < scenceSpecialsInfo.bDynamicCollisionNum; i++)
                        {
                            Transform objct = objectsTransform.FindChild("Object" + scenceSpecialsInfo.DynamicCollisions[i]);
                            if (objct != null)
                            {
                                IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
                                if (vehicleMgr != null)
                                {
                                    IVehicle hostVehicle = vehicleMgr.GetMyVehicle();
                                    // Example: TriggerRound 2 keeps the obstacle hidden during
                                    // round 1 and shows it from round 2.
                                    if (scenceSpecialsInfo.TriggerRound[i] <= hostVehicle.ECU.GetCurRoundCount())
                                    {
                                        objct.gameObject.SetActiveRecursively(true);
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
        }
    }

    public void RefreshRoundShow()
    {
        // Only records the request; Update calls UpdateRoundShow after REFRESH_TIME has elapsed.
        mbRefreshRoundShow = true;
        mRefreshTime = Time.time;
    }

    public void UpdateRoundShow()
    {
        IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
        IVehicle hostVehicle = vehicleMgr.GetMyVehicle();
        if (hostVehicle != null)
        {
            // Hides the start marker on round 1 and shows the finish marker once the round count
            // reaches the total, e.g. round 3 of 3.
            if (hostVehicle.ECU.GetCurRoundCount() == 1)
            {
                ShowStartPoint(false);
            }
            if (hostVehicle.ECU.GetCurRoundCount() >= mDataStatisticsMgr.GetTotalRoundNum())
            {
                ShowFinishPoint(true);
            }
        }
    }

    /// <summary>
    /// Each section first hides every numbered child, then re-enables and wires up only the IDs
    /// listed in the level specials config; nothing happens when there is no network game data or
    /// no config.
    /// </summary>
    private void LoadMapSpecialsObj()
    {
        DriftModeLevelSpecialsCfg scenceSpecialsInfo = null;
        if (dwNetWorkManager.DriftGameDataParam != null)
        {
            scenceSpecialsInfo = dwNetWorkManager.m_DriftModeLevelCfg;
        }
        if (scenceSpecialsInfo != null)
        {

            // scence triggers
            GameObject scenceTriggerObject = GameObject.Find("ScenceTriggers");
            if (scenceTriggerObject != null)
            {
				// Start Point
				Transform mapsPointsTransform = scenceTriggerObject.transform.FindChild("MapPoints");
				if (mapsPointsTransform != null)
				{
					Transform startPointTransform = mapsPointsTransform.transform.FindChild("StartPoint");
					if (startPointTransform != null)
					{
						// The start and finish points both add a round on player collision; they
						// are not host-only and have round count 0.
						NssPlayerCollisionEnterEvent startEvent = startPointTransform.gameObject.AddComponent<NssPlayerCollisionEnterEvent>();
						startEvent.TriggerName = "StartPoint";
						NssAddRoundCountParams startRoundCount = startPointTransform.gameObject.AddComponent<NssAddRoundCountParams>();
						RegistTrigger(NssActionType.AddRoundCount, startRoundCount, startEvent.TriggerName, false, 0);
					}

					Transform finishPointTransform = mapsPointsTransform.transform.FindChild("FinishPoint");
					if (finishPointTransform != null)
					{
						NssPlayerCollisionEnterEvent finishEvent = finishPointTransform.gameObject.AddComponent<NssPlayerCollisionEnterEvent>();
						finishEvent.TriggerName = "FinishPoint";
						NssAddRoundCountParams finishRoundCount = finishPointTransform.gameObject.AddComponent<NssAddRoundCountParams>();
						RegistTrigger(NssActionType.AddRoundCount, finishRoundCount, finishEvent.TriggerName, false, 0);
					}
				}



                // N2o objects
                Transform n2oObjectsTransform = scenceTriggerObject.transform.FindChild("N2oObjects");
                if (n2oObjectsTransform != null)
                {
                    Transform objectsTransform = n2oObjectsTransform.FindChild("Objects");
                    if (objectsTransform != null)
                    {
                        for (int i = 1; i < MAX_N2O_NUM; i++)
                        {
                            Transform objct = objectsTransform.FindChild("Object" + i);
                            if (objct != null)
                            {
                                objct.gameObject.SetActiveRecursively(false);
                            }
                        }
                        // The N2o IDs, amounts and count come from parallel config arrays that are
                        // read at the same index i.
                        for (int i = 0; i < scenceSpecialsInfo.bN2oNum; i++)
                        {
                            Transform objct = objectsTransform.FindChild("Object" + scenceSpecialsInfo.N2oID[i]);
                            if (objct != null)
                            {
                                objct.gameObject.SetActiveRecursively(true);
                                NssCollisionBaseObject collisionbase = objct.gameObject.AddComponent<NssCollisionBaseObject>();
                                collisionbase.mCollisionType = CollisionObjectType.N2oObject;
                                collisionbase.TriggerName = "N2o" + scenceSpecialsInfo.N2oID[i];
                                // An amount equal to dwMaxSmallN2o still counts as small; with a
                                // max of 50, an amount of 50 is small and 51 is big.
                                collisionbase.BigN2o = scenceSpecialsInfo.N2oAdd[i] > scenceSpecialsInfo.dwMaxSmallN2o;
                                NssAddN2oParams N2oParam = objct.gameObject.AddComponent<NssAddN2oParams>();
                                N2oParam.N2oValue = scenceSpecialsInfo.N2oAdd[i];
                                RegistTrigger(NssActionType.AddN2o, N2oParam, collisionbase.TriggerName, false, 0);
                            }
                        }
                    }
                }

                // dynamic objects && scence events
                Transform dynamicsObjectsTransform = scenceTriggerObject.transform.FindChild("DynamicObjects");
                if (dynamicsObjectsTransform != null)
                {
                    Transform objectsTransform = dynamicsObjectsTransform.FindChild("Objects");
                    Transform eventsTransform = dynamicsObjectsTransform.FindChild("EnterEvents");
                    for (int i = 1; i < MAX_DYNAMIC_OBJECT_NUM; i++)
                    {
                        Transform objct = objectsTransform.FindChild("Object" + i);
                        if (objct != null)
                        {
                            objct.gameObject.SetActiveRecursively(false);
                        }
                        Transform evt = objectsTransform.FindChild("Event" + i);
                        if (evt != null)
                        {
                            evt.gameObject.SetActiveRecursively(false);
                        }
                    }

                    if (objectsTransform != null && eventsTransform != null)
                    {
                        for (int i = 0; i < scenceSpecialsInfo.bDynamicCollisionNum; i++)
                        {
                            Transform objct = objectsTransform.FindChild("Object" + scenceSpecialsInfo.DynamicCollisions[i]);
                            Transform evt = eventsTransform.FindChild("Event" + scenceSpecialsInfo.DynamicCollisions[i]);
                            if (objct != null && evt != null)
                            {
                                // Obstacles whose TriggerRound is 1 or lower are visible at once;
                                // later ones stay hidden until RefreshSpecialWarnningShow reaches
                                // their round. The event object is always enabled so its trigger
                                // exists from the start.
                                if (scenceSpecialsInfo.TriggerRound[i] <= 1)
                                {
                                    objct.gameObject.SetActiveRecursively(true);
                                }
                                evt.gameObject.SetActiveRecursively(true);
                                Transform model = objct.FindChild("Model");
                                if (model != null)
                                {
                                    // Tags the collision parts under Model with this obstacle's ID
                                    // so that hits on them are named "DynamicObject"+ID.
                                    AddCollisionBaseObject(model.gameObject, (int)scenceSpecialsInfo.DynamicCollisions[i]);
                                    NssPlayerCollisionEnterEvent enterEvent = evt.gameObject.AddComponent<NssPlayerCollisionEnterEvent>();
                                    enterEvent.TriggerName = "DynamicEvent" + scenceSpecialsInfo.DynamicCollisions[i];
                                    NssScenceAnimationParams scenceAnimationParam = evt.gameObject.AddComponent<NssScenceAnimationParams>();
                                    scenceAnimationParam.AnimationObject = GetChildAnimationObject(model.gameObject);
                                    scenceAnimationParam.AnimationName = "dwBurst_Trigger";
                                    // The burst animation is given the same length as the refresh
                                    // delay.
                                    scenceAnimationParam.AnimationTime = REFRESH_TIME;
                                    NssRaceCarAnimEffects carAnim = scenceAnimationParam.AnimationObject.GetComponent<NssRaceCarAnimEffects>();
                                    if (carAnim != null)
                                    {
                                        carAnim.PlayEffects(false);
                                    }
                                    // Host-only, and gated by the obstacle's configured round
                                    // through the collision condition.
                                    RegistTrigger(NssActionType.PlayScenceAnimation, scenceAnimationParam, enterEvent.TriggerName
                                                  , true, (int)scenceSpecialsInfo.TriggerRound[i]);
                                }
                            }
                        }
                    }
                }

                // static objects
                Transform staticObjectsTransform = scenceTriggerObject.transform.FindChild("StaticObjects");
                if (staticObjectsTransform != null)
                {
                    Transform objectsTransform = staticObjectsTransform.FindChild("Objects");
                    if (objectsTransform != null)
                    {
                        for (int i = 1; i < MAX_STATIC_OBJECT_NUM; i++)
                        {
                            Transform objct = objectsTransform.FindChild("Object" + i);
                            if (objct != null)
                            {
                                objct.gameObject.SetActiveRecursively(false);
                            }
                        }

                        // Static obstacles only get a collision component on their Model; no
                        // trigger action is registered for them.
                        for (int i = 0; i < scenceSpecialsInfo.bStaticCollisionNum; i++)
                        {
                            Transform objct = objectsTransform.FindChild("Object" + scenceSpecialsInfo.StaticCollisions[i]);
                            if (objct != null)
                            {
                                objct.gameObject.SetActiveRecursively(true);
                                Transform model = objct.FindChild("Model");
                                if (model != null)
                                {
                                    NssCollisionBaseObject collisionbase = model.gameObject.AddComponent<NssCollisionBaseObject>();
                                    collisionbase.mCollisionType = CollisionObjectType.ScenceObject;
                                    collisionbase.TriggerName = "StaticObject" + scenceSpecialsInfo.StaticCollisions[i];
                                }
                            }
                        }
                    }
                }

                // Creat Npc Triggers
                Transform creatNpcTransform = scenceTriggerObject.transform.FindChild("CreateNpc");
                if (creatNpcTransform != null)
                {
                    Transform eventsTransform = creatNpcTransform.FindChild("EnterEvents");
                    if (eventsTransform != null)
                    {
                        // NPC spawn events share the dynamic-object bound, so Event1 to Event9 are
                        // hidden first.
                        for (int i = 1; i < MAX_DYNAMIC_OBJECT_NUM; i++)
                        {
                            Transform evt = eventsTransform.FindChild("Event" + i);
                            if (evt != null)
                            {
                                evt.gameObject.SetActiveRecursively(false);
                            }
                        }

                        for (int i = 0; i < scenceSpecialsInfo.bCreatNpcNum; i++)
                        {
                            Transform evt = eventsTransform.FindChild("Event" + scenceSpecialsInfo.NpcIndex[i]);
                            if (evt != null)
                            {
                                evt.gameObject.SetActiveRecursively(true);
                                NssPlayerCollisionEnterEvent enterEvent = evt.gameObject.AddComponent<NssPlayerCollisionEnterEvent>();
                                enterEvent.TriggerName = "CreateNpcEvent" + scenceSpecialsInfo.NpcIndex[i];
                                NssCreateLargeActorParams largeActorParams = evt.gameObject.AddComponent<NssCreateLargeActorParams>();
                                // Vehicle ID, actor type, start distance and lane channel are
                                // copied from parallel config arrays at index i, and the spawn
                                // trigger is host-only and gated by NpcTriggerRound.
                                largeActorParams.iVehicleID = (int)scenceSpecialsInfo.NpcCarID[i];
                                largeActorParams.iVehicleType = (ActorType)scenceSpecialsInfo.NpcType[i];
                                largeActorParams.fInitDis = scenceSpecialsInfo.NpcInitDistance[i];
                                largeActorParams.iChannelID = scenceSpecialsInfo.NpcInitChannel[i];
                                RegistTrigger(NssActionType.CreatNpc, largeActorParams, enterEvent.TriggerName, true, (int)scenceSpecialsInfo.NpcTriggerRound[i]);
                            }
                        }
                    }
                }
            }
        }
    }
}
