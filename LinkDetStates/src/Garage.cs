/*
 * Runs a garage showroom. At Awake it instantiates a set of camera marker prefabs and the room,
 * and it stores itself in a static Instance. One vehicle is shown at a time, picked from a list
 * built from the player profile and ordered by SortCars. NextCar is the main path: it wraps the
 * index, instantiates the chosen prefab under the room, slides the old and new cars with 0.5 s
 * position tweens, mounts weapons or equipment, refreshes menus and re-applies the current camera
 * type through MoveCamera. Delayed calls through Invoke and CoroutineManager.Invoke chain the
 * steps of the upgrade animation and of the transform-car activation, and the IsMove flag blocks a
 * new slide while one is running. A parallel group of drift-car members does the same list, slide
 * and refresh work with the drift camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class Garage : MonoBehaviour {

    /// <summary>
    /// These two sizes bound garageBuffer. When it holds more than 8 prefabs, it is cut back to the
    /// 4 most recently used and an unused-asset unload starts.
    /// </summary>
    const int UNLOADBUFFERSIZE = 8;
    const int BUFFERSIZE = 4;
    #region instance

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the garage wakes and after
    /// it is destroyed. Static callers such as ShowHideVehicle check for that.
    /// </summary>
    protected static Garage m_Instance;

    public static Garage Instance
    {
        get
        {
            return m_Instance;
        }
    }

    #endregion

    #region static
    /// <summary>
    /// Camera markers instantiated in Awake and parented under this object. Only m_CameraPos1 (and
    /// m_CameraDriftCar for drift cars) is tweened as the live view. The others supply target
    /// positions and rotations for MoveCamera.
    /// </summary>
    public static GameObject m_CameraPos1;
    public static GameObject m_CameraPos2;
    public static GameObject m_CameraPos3;
    public static GameObject m_CameraPos4;
    public static GameObject m_CameraPos5;
    public static GameObject m_CameraPos1T;
    public static GameObject m_CameraPos2T;
    public static GameObject m_CameraPos3T;
    public static GameObject m_CameraPos_Share;
    /// <summary>
    /// Turned on only by ShowSketchCar. Awake, OnEnable and HideSketchCar turn it off.
    /// </summary>
    public static GameObject m_SketchCamera;
    public static GameObject m_CameraChooseCar;
    public static GameObject m_CameraChooseCarT;
    public static GameObject m_CameraTCarActive;
    public static GameObject m_CameraDriftCar;
    #endregion

    #region public var
    
    public GameObject m_ShowRoom;

    /// <summary>
    /// Local offset along the camera's flattened right axis. In NextCar and NextDriftCar a new car
    /// starts this far from the room origin and an outgoing car ends this far away.
    /// </summary>
    public float m_MoveDistance;
    /// <summary>
    /// Index into m_TotalCarsList of the shown car. It stays -1 until RebuildCarsID finds the
    /// player's current vehicle, or until SelectCar or NextCar sets it.
    /// </summary>
    public int m_CurrentIndex = -1;

    [HideInInspector]
    public GameObject m_CurrentCar;
    /// <summary>
    /// The car sliding or fading out. SetMoveFlag, UpgradeEffcetMid or the next NextCar(0) destroys
    /// it.
    /// </summary>
    GameObject m_OldCar;

    public uint m_CurrentSelectedCarID;
    /// <summary>
    /// Set by NextCar: true when QueryVehicleInfo(id, false) returns an entry for the selected car.
    /// </summary>
    public bool m_HaveThisCar;
    public bool m_HaveClassB;

    /// <summary>
    /// Highest chRate among vehicles that have vehicle info. RebuildCarsID recomputes it from 0 on
    /// each rebuild.
    /// </summary>
    public int m_MaxCarClass;

    #endregion

    #region private or protect var
    /// <summary>
    /// The main camera's resting pose, captured in Awake before any tween moves it. The HOME camera
    /// type and Camera1Noise return to these values.
    /// </summary>
    private Vector3 m_OrigCameraPosition;
    private Quaternion m_OrigCameraRotation;
    private float m_OrigFOV;
    private Vector3 m_OriginRoomPos = new Vector3(0, 0, 0);

    private GameObject m_ShowRoomRoot;
    private GameObject m_Room;
    private GameObject m_UpgradeEffect;

    /// <summary>
    /// Blocks overlapping slides and upgrades. NextCar with a nonzero dir and ShowUpgradeEffcet set
    /// it. SetMoveFlag, UpgradeEffcetDone and CancelUpgradeEffect clear it.
    /// </summary>
    bool IsMove = false;
    /// <summary>
    /// Index of the last shown car that had vehicle info, or the last car upgraded.
    /// RestoreAlreadyHasCar, SetValidCar and GetValidCarID fall back to it when the shown car has
    /// no info.
    /// </summary>
    protected int ValidCarIndex = -1;
    #endregion
    private WeaponController weaponController;
    /// <summary>
    /// Every vehicle ID shown in the garage, in SortCars order. RebuildCarsID clears and refills
    /// it.
    /// </summary>
    public List<uint> m_TotalCarsList = new List<uint>();

    /// <summary>
    /// Holds three lists indexed by the vehicle type cast to int. Each list is created in Awake.
    /// RebuildCarsID indexes it with GetVehicleType, so the type values that reach it must be 0, 1
    /// or 2.
    /// </summary>
    public List<uint>[] m_ClassificationCarsList = new List<uint>[3];

    public Protocol.VEHICLE_TYPE enmCurCarListType;

    /// <summary>
    /// Builds every scene object the other methods rely on. The cameras are loaded before the
    /// original pose is read from m_CameraPos1, and the room is instantiated before its children
    /// are looked up.
    /// </summary>
    public void Awake()
    {
        m_Instance = this;

        // Turns off the tutorial flag each time the garage wakes in the classical world.
        if (ssPlayerInfo.playWorld == PlayWorld.ClassicalWorld)
        {
            ssGame.bTutorial = false;
        }

        ssPlayerInfo.RecoverNotInGameVehicleAndRacerID();

        // Replaces the list created by the field initializer. The three classification lists are
        // created here because the array field starts with null slots.
        m_TotalCarsList = new List<uint>();
        for (int i = 0; i < 3; ++i)
        {
            m_ClassificationCarsList[i] = new List<uint>();
        }
        // CarAngle is added to this root. The room becomes its first child, which EnableTouchRot
        // relies on through GetChild(0).
        m_ShowRoomRoot = new GameObject("ShowRoomRoot");
        
        m_ShowRoomRoot.transform.parent = transform;

        m_CameraPos1 = Instantiate(Resources.Load("UI/Normal/GarageCamera1")) as GameObject;
        m_CameraPos1.transform.parent = transform;
        
        m_CameraPos2 = Instantiate(Resources.Load("UI/Normal/GarageCamera2")) as GameObject;
        m_CameraPos2.transform.parent = transform;
        
        m_CameraPos3 = Instantiate(Resources.Load("UI/Normal/GarageCamera3")) as GameObject;
        m_CameraPos3.transform.parent = transform;

        m_CameraPos4 = Instantiate(Resources.Load("UI/Normal/GarageCamera4")) as GameObject;
        m_CameraPos4.transform.parent = transform;

        m_CameraPos5 = Instantiate(Resources.Load("UI/Normal/GarageCamera5")) as GameObject;
        m_CameraPos5.transform.parent = transform;

        m_CameraPos1T = Instantiate(Resources.Load("UI/Normal/GarageCamera1T")) as GameObject;
        m_CameraPos1T.transform.parent = transform;

        m_CameraPos2T = Instantiate(Resources.Load("UI/Normal/GarageCamera2T")) as GameObject;
        m_CameraPos2T.transform.parent = transform;

        m_CameraPos3T = Instantiate(Resources.Load("UI/Normal/GarageCamera3T")) as GameObject;
        m_CameraPos3T.transform.parent = transform;

        m_CameraPos_Share = Instantiate(Resources.Load("UI/Normal/GarageCamera_Share")) as GameObject;
        m_CameraPos_Share.transform.parent = transform;

        m_SketchCamera = Instantiate(Resources.Load("UI/Normal/GarageCameraSketch")) as GameObject;
        m_SketchCamera.transform.parent = transform;

        m_CameraChooseCar = Instantiate(Resources.Load("UI/Normal/GarageCameraChooseCar")) as GameObject;
        m_CameraChooseCar.transform.parent = transform;
        m_CameraChooseCarT = Instantiate(Resources.Load("UI/Normal/GarageCameraChooseCarT")) as GameObject;
        m_CameraChooseCarT.transform.parent = transform;

        m_CameraTCarActive = Instantiate(Resources.Load("UI/Garage/GarageCameraActiveCar")) as GameObject;
        m_CameraTCarActive.transform.parent = transform;

        m_CameraDriftCar = Instantiate(Resources.Load("UI/DriftWorld/GarageCameraDriftCar")) as GameObject;
        m_CameraDriftCar.transform.parent = transform;

        m_SketchCamera.SetActive(false);
        // Read right after instantiation, so the values are the marker prefab's own pose.
        m_OrigCameraPosition = m_CameraPos1.transform.position;
        m_OrigCameraRotation = m_CameraPos1.transform.rotation;
        m_OrigFOV = m_CameraPos1.GetComponent<Camera>().fieldOfView;

        // Gives the CarAngle on the root a reference to the CarRot added to the room instance,
        // linking the two components.
        CarAngle ca = m_ShowRoomRoot.AddComponent<CarAngle>();

        m_Room = Instantiate(m_ShowRoom) as GameObject;
        ca.m_CarRot = m_Room.AddComponent<CarRot>();

        m_Room.transform.parent = m_ShowRoomRoot.transform;
        m_Room.transform.localPosition = m_OriginRoomPos;
        m_Room.transform.localRotation = Quaternion.identity;

        // The room prefab must contain children named "UpGrade" and "TCarActive". FindChild
        // returns null otherwise, and reading gameObject from it would throw. Both effects start
        // hidden.
        m_UpgradeEffect = m_Room.transform.FindChild("UpGrade").gameObject;
        m_UpgradeEffect.SetActiveRecursively(false);
        m_TCarActiveEffect = m_Room.transform.FindChild("TCarActive").gameObject;
        m_TCarActiveEffect.SetActiveRecursively(false);

        // A single controller bound to this object. NextCar uses slot 0, and OnDestroy and
        // DestroyWeaponOnCar remove all weapons.
        weaponController = new WeaponController(gameObject);
    }
   
    /// <summary>
    /// Reports main-page events only when the scene was entered from the splash view. An extra pair
    /// of events is sent for the Facebook, guest or WX platform.
    /// </summary>
    void Start()
    {
        if (ssGame.isEnterFromViewSplash)
        {
            TransScr.ReportEvent("app_main_page", true);
            TransScr.ReportEventOnce("app_main_page_1", true);

            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                TransScr.ReportEvent("app_fb_main_page", true);
                TransScr.ReportEventOnce("app_fb_main_page_1", true);
            }
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.GUEST)
            {
                TransScr.ReportEvent("app_qk_main_page", true);
                TransScr.ReportEventOnce("app_qk_main_page_1", true);
            }
            if (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX)
            {
                TransScr.ReportEvent("app_wx_main_page", true);
                TransScr.ReportEventOnce("app_wx_main_page_1", true);
            }

            // Clearing the static flag means a later Start does not report again until something
            // sets the flag.
            ssGame.isEnterFromViewSplash = false;
        }
    }
    /// <summary>
    /// Removes all weapons, then clears m_Instance and four of the static camera fields, so
    /// Garage.Instance reads null after destruction.
    /// </summary>
    void OnDestroy()
    {
        if (weaponController != null)
        {
            weaponController.DestroyAllWeapon();
        }
        weaponController = null;

        m_CameraPos1 = null;
        m_CameraPos2 = null;
        m_CameraPos3 = null;
        m_CameraPos_Share = null;
        m_Instance = null;
    }
    /// <summary>
    /// Recently used vehicle prefabs, with the newest at the end.
    /// </summary>
    List<GameObject> garageBuffer = new List<GameObject>();
    /// <summary>
    /// Looks up the prefab for a list index and moves it to the end of garageBuffer, adding it if
    /// it is new. When the count passes UNLOADBUFFERSIZE, the oldest entries are dropped until
    /// BUFFERSIZE remain and Resources.UnloadUnusedAssets starts. The index must lie within
    /// m_TotalCarsList, or the list indexer throws.
    /// </summary>
    GameObject GetShowCarPrefab(int Index)
    {
 
        GameObject go = ssPlayerProfile.Instance.GetVehiclePrefab(m_TotalCarsList[Index]);
        if (go)
        {
            if (!garageBuffer.Contains(go))
            {
                garageBuffer.Add(go);
            }else
            {
                garageBuffer.Remove(go);
                garageBuffer.Add(go);
            }
            // Example: a ninth distinct prefab makes the count 9, which exceeds 8. The while loop
            // then removes the five oldest entries, leaving 4.
            if (garageBuffer.Count> UNLOADBUFFERSIZE)
            {
                while (garageBuffer.Count > BUFFERSIZE)
                {
                    garageBuffer.RemoveAt(0);
                }
                StartCoroutine(UnloadGarageAssets());
            }
            
        }
        return ssPlayerProfile.Instance.GetVehiclePrefab(m_TotalCarsList[Index]);
    }

    /// <summary>
    /// Runs as a coroutine so the unload operation is yielded to rather than awaited by the caller.
    /// </summary>
    IEnumerator UnloadGarageAssets()
    {
        yield return Resources.UnloadUnusedAssets();
    }

    public int ShowCarCount
    {
        get
        {
            return m_TotalCarsList.Count;
        }
    }

    /// <summary>
    /// Comparison for List.Sort, where a negative result places a first. Vehicles with vehicle info
    /// come before those without. Within the same group, BOSS type goes last, then higher chRate
    /// comes first, then higher ID. Both IDs must be keys of m_VehicleData, or the indexer throws
    /// KeyNotFoundException.
    /// </summary>
    public int SortCars(uint a, uint b)
    {
        bool aIsSpecial = ssVehicleData.QueryVehicleInfo(a, false)!=null ? true : false;
        bool bIsSpecial = ssVehicleData.QueryVehicleInfo(b, false)!=null ? true : false;
        // Both vehicles are in the same group, either both with info or both without, so the type
        // and rate rules decide.
        if ((aIsSpecial && bIsSpecial) || (!aIsSpecial && !bIsSpecial))
        {
            Protocol.VEHICLE_TYPE aType = (Protocol.VEHICLE_TYPE)ssPlayerProfile.Instance.m_VehicleData[a].bVehicleType;
            Protocol.VEHICLE_TYPE bType = (Protocol.VEHICLE_TYPE)ssPlayerProfile.Instance.m_VehicleData[b].bVehicleType;

            // When only one of the two is BOSS, that one is ordered after the other.
            if (aType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS && bType != Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS)
            {
                return 1;
            }
            else if (bType == Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS && aType != Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS)
            {
                return -1;
            }
            else
            {
                // A lower chRate returns 1 so higher rates sort first. Example: a has rate 2 and b
                // has rate 4, so the result is 1 and b precedes a.
                if (ssPlayerProfile.Instance.m_VehicleData[a].chRate < ssPlayerProfile.Instance.m_VehicleData[b].chRate)
                {
                    return 1;
                }
                else if (ssPlayerProfile.Instance.m_VehicleData[a].chRate > ssPlayerProfile.Instance.m_VehicleData[b].chRate)
                {
                    return -1;
                }
                else
                {
                    // Equal rates are ordered by ID, descending. Example: IDs 5 and 7 with the
                    // same rate give a < b, return 1, and 7 comes first. This keeps the order
                    // deterministic.
                    if (a > b)
                    {
                        return -1;
                    }
                    else if (a < b)
                    {
                        return 1;
                    }
                    else
                    { 
                        return 0;
                    }
                }
            }
        }
        else
        {
            // Mixed group: the vehicle with info comes first.
            if (aIsSpecial && !bIsSpecial)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }
    /// <summary>
    /// Rebuilds the total and classification lists from every key in m_VehicleData. A vehicle is
    /// included only if it has an m_ThingData entry and is either showable or has vehicle info. The
    /// lists are then sorted, and the player's current vehicle is located.
    /// </summary>
    void RebuildCarsID()
    {   
        m_TotalCarsList.Clear();
        for (int i = 0; i < 3; ++i)
        {
            m_ClassificationCarsList[i].Clear();
        }

        m_HaveClassB = false;
            m_MaxCarClass = 0;
            bool bCanShow = false;
            bool bSpecial = false;
            bool bCarHasThing = false;

            ssPlayerProfile profile = ssPlayerProfile.Instance;
            foreach (uint item in ssPlayerProfile.Instance.m_VehicleData.Keys)
            {

                SSRes.Commodity comm = profile.GetCommodity(item);
                // Showable means all of these hold: a commodity exists, QueryVehicleInfo(id, true)
                // returns null, the commodity lacks the limited sale tag, and its sale tag allows
                // this platform. Short-circuiting means m_CommodityData[item] is read only after
                // the first two checks pass.
                bCanShow = comm != null && ssVehicleData.QueryVehicleInfo(item, true) == null && !ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[item], SSRes.SaleTagType.SALE_TAG_LIMITED) && ssUtil.CanShowThisPlatForm(comm.dwSaleTag);
                bSpecial = ssVehicleData.QueryVehicleInfo(item, false) != null;
                bCarHasThing = ssPlayerProfile.Instance.m_ThingData.ContainsKey(item);
                if (bCanShow || bSpecial)
                {
                    if (bCarHasThing)
                    {

                        m_TotalCarsList.Add(item);
                        // The same ID also goes into the list for its type, so each classification
                        // list is a subset of the total list.
                        m_ClassificationCarsList[(int)GetVehicleType(item)].Add(item);
                    }
                }
                // The maximum class counts every vehicle with info, even one left out of the lists
                // because it has no thing entry.
                if (bSpecial)
                {
                    // chRate is an sbyte. m_MaxCarClass starts at 0, so negative rates never raise
                    // it.
                    sbyte level = ssPlayerProfile.Instance.m_VehicleData[item].chRate;
                    if (level > m_MaxCarClass)
                    {
                        m_MaxCarClass = level;
                    }
                }
            }
        
        // All four lists use the same comparison, so a type list keeps the same relative order as
        // the total list.
        m_ClassificationCarsList[0].Sort(SortCars);
        m_ClassificationCarsList[1].Sort(SortCars);
        m_ClassificationCarsList[2].Sort(SortCars);
        m_TotalCarsList.Sort(SortCars);

        // If CurVehicleID is not in the list, m_CurrentIndex and m_CurrentSelectedCarID keep their
        // previous values.
        for (int i = 0; i < m_TotalCarsList.Count; ++i)
        {
            if (m_TotalCarsList[i] == ssPlayerInfo.CurVehicleID)
            {
                m_CurrentIndex = i;
                m_CurrentSelectedCarID = m_TotalCarsList[m_CurrentIndex];
                break;
            }
        }
    }

    /// <summary>
    /// Casts the stored type byte directly. An ID missing from m_VehicleData throws
    /// KeyNotFoundException.
    /// </summary>
    public VEHICLE_TYPE GetVehicleType(uint uid)
    {
        return (Protocol.VEHICLE_TYPE)ssPlayerProfile.Instance.m_VehicleData[uid].bVehicleType;
    }

    /// <summary>
    /// Rebuilds the lists and redisplays the current index without a slide, because dir is 0.
    /// </summary>
    public void Refresh()
    {
        RebuildCarsID();
        NextCar(0);
    }

    /// <summary>
    /// Ignored while a slide or upgrade is running. Otherwise it locks IsMove, rebuilds the lists
    /// so the upgraded data is used, switches the UI to GARAGE and starts UpgradeEffcet after 0.3
    /// s. IsMove is released by UpgradeEffcetDone or CancelUpgradeEffect.
    /// </summary>
    public void ShowUpgradeEffcet()
    {
        if (IsMove)
        {
            return;
        }
        IsMove = true;
        RebuildCarsID();
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);

        Invoke("UpgradeEffcet", 0.3f);
    }

    /// <summary>
    /// Clears IsMove and removes the pending mid and done steps and the share call. The car stays
    /// in whatever state the animation had reached.
    /// </summary>
    public void CancelUpgradeEffect()
    {
        IsMove = false;
        CoroutineManager.RemoveInvoke(this, "UpgradeEffcetMid");
        CoroutineManager.RemoveInvoke(this, "UpgradeEffcetDone");
        CancelInvoke("GoToShareCar");
    }

    /// <summary>
    /// First step of the upgrade animation. It fades the old car's mesh from 1 to 0 over 0.5 s,
    /// schedules UpgradeEffcetMid after 1 s and plays the UpGrade effect. On the Facebook or WX
    /// platforms, when share logic is allowed and the close tag is not set, it also queues the
    /// share screen after 1.8 s.
    /// </summary>
    public void UpgradeEffcet()
    {
        ValidCarIndex = m_CurrentIndex;
        
        m_OldCar = m_CurrentCar;
        // Any running TweenUpgradeCar on Mesh is removed first so two tweens do not drive it at
        // once. The car prefab must have a "Mesh" child.
        TweenUpgradeCar tuc = m_OldCar.transform.Find("Mesh").gameObject.GetComponent<TweenUpgradeCar>();
        if (tuc != null)
        {
            NGUITools.Destroy(tuc);
        }
        // Prefers the Mesh/RealMesh child and falls back to Mesh itself. UpgradeEffcetMid and
        // UpgradeEffcetDone use the same lookup.
        Transform realmesh = m_OldCar.transform.Find("Mesh/RealMesh");
        if (realmesh != null)
        {
            TweenUpgradeCar.Begin(realmesh.gameObject, 1f, 0f, 0.5f);
        }
        else
        {
            TweenUpgradeCar.Begin(m_OldCar.transform.Find("Mesh").gameObject, 1f, 0f, 0.5f);
        }
        CoroutineManager.Invoke(this, "UpgradeEffcetMid", 1f);

        m_UpgradeEffect.SetActiveRecursively(true);
        m_UpgradeEffect.SendMessage("Play");
        
        if(ssPlayerInfo.Instance.CanOpenShareLogic())
        {
            bool bSharePlantSwitch = WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX;
            bSharePlantSwitch = bSharePlantSwitch && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENM_CLIENT_TAG_CLOSE_TYPE__CARRENT);
            if(bSharePlantSwitch)
            {
                Invoke("GoToShareCar", 1.8f);
            } 
        }
    }

    void GoToShareCar()
    {
        MenuViewCar.Instance.OnShareCar();
    }

    public static void ShowHideVehicle(bool bVisible)
    {
        if (Garage.Instance != null && Garage.Instance.m_CurrentCar)
        {
            Garage.Instance.m_CurrentCar.SetActive(bVisible);
        }
    }

    /// <summary>
    /// Instantiates the upgraded prefab at the room origin. The new real mesh temporarily gets the
    /// old car's materials, and the CarUpgrade overlay gets the ShowCarMat materials. The originals
    /// are saved so UpgradeEffcetDone can restore them one second later, after which the old car is
    /// destroyed.
    /// </summary>
    void UpgradeEffcetMid()
    {
        GameObject go = Instantiate(GetShowCarPrefab(m_CurrentIndex)) as GameObject;
        go.transform.parent = m_Room.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        m_CurrentCar = go;
        Transform upgradecar = m_CurrentCar.transform.Find("Mesh/CarUpgrade");

        Transform realmesh = m_CurrentCar.transform.Find("Mesh/RealMesh");
        if (realmesh == null)
        {
            realmesh = m_CurrentCar.transform.Find("Mesh");
        }
        if (upgradecar != null)
        {
            MeshRenderer mr = upgradecar.GetComponent<MeshRenderer>();
            // Saves the overlay's own materials before any swap; UpgradeEffcetDone puts them back.
            m_CurrentCarChildMats = mr.materials;
            ShowCarMat scm = upgradecar.GetComponent<ShowCarMat>();
            if (scm != null)
            {
                mr.materials = scm.mats;
            }
            
            TweenUpgradeCar uci = upgradecar.GetComponent<TweenUpgradeCar>();
            if (uci != null)
            {
                NGUITools.Destroy(uci);
            }
            TweenUpgradeCar.Begin(upgradecar.gameObject, 1f, 0.5f, 1f);
        }
        Transform old = m_OldCar.transform.Find("Mesh/RealMesh");
        if (old == null)
        {
            old = m_OldCar.transform.Find("Mesh");
        }
        // The old car must still exist at this point, since it is destroyed only at the end of
        // this method.
        Renderer oldren = old.GetComponent<Renderer>();
        Renderer newren = realmesh.GetComponent<Renderer>();
        // Saves the new car's materials before giving it the old look, so the change can be
        // undone.
        m_CurrentCarMats = newren.materials;
        newren.materials = oldren.materials;
        TweenUpgradeCar tuc = realmesh.GetComponent<TweenUpgradeCar>();
        if (tuc != null)
        {
            NGUITools.Destroy(tuc);
        }
       
        TweenUpgradeCar.Begin(realmesh.gameObject, 1f, 0.5f, 1f);
        // Material restore happens one second after both fade-in tweens begin.
        CoroutineManager.Invoke(this, "UpgradeEffcetDone", 1f);

        if (m_OldCar != null)
        {
            Destroy(m_OldCar);
            m_OldCar = null;
        }
    }

    /// <summary>
    /// Final upgrade step: unlocks IsMove and restores the materials saved by UpgradeEffcetMid. It
    /// assumes m_CurrentCar is still the car created there.
    /// </summary>
    void UpgradeEffcetDone()
    {
        IsMove = false;

        Transform realmesh = m_CurrentCar.transform.Find("Mesh/RealMesh");
        if (realmesh == null)
        {
            realmesh = m_CurrentCar.transform.Find("Mesh");
        }
        Renderer mr = realmesh.gameObject.GetComponent<Renderer>();
        mr.materials = m_CurrentCarMats;

        Transform child = m_CurrentCar.transform.Find("Mesh/CarUpgrade");

        if (child != null)
        {
            MeshRenderer childmr = child.gameObject.GetComponent<MeshRenderer>();
            childmr.materials = m_CurrentCarChildMats;
        }
    }

    private Material[] m_CurrentCarMats;
    private Material[] m_CurrentCarChildMats;

    /// <summary>
    /// A culling mask of 0 draws no layers, and the camera is then deactivated.
    /// </summary>
    public void HideGarage()
    {
        m_CameraPos1.GetComponent<Camera>().cullingMask = 0;

        m_CameraPos1.SetActive(false);
    }
    /// <summary>
    /// A mask of 1 draws only layer 0, so objects on other layers, such as layer 9 drawn by
    /// ShowCar, disappear.
    /// </summary>
    public void HideCar()
    {
        m_CameraPos1.GetComponent<Camera>().cullingMask = 1;
    }
    public void ShowCar()
    {
        // 1 << 9 | 1 << 0 equals 513, which draws layers 0 and 9.
        m_CameraPos1.GetComponent<Camera>().cullingMask = 1 << 9 | 1 << 0;

        m_CameraPos1.SetActive(true);
    }
    /// <summary>
    /// Replaces the shown car with the prefab for id if the player has it in m_ThingData, and
    /// otherwise with the default car from Resources. The messages use DontRequireReceiver, so a
    /// prefab without handlers raises no error.
    /// </summary>
    public void ShowSketchCar(uint id)
    {
        m_CameraPos1.GetComponent<Camera>().cullingMask = 1;

        m_SketchCamera.SetActive(true);
        Destroy(m_CurrentCar);
        GameObject go = null;
        if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(id))
        {
            go = Instantiate(ssPlayerProfile.Instance.GetVehiclePrefab(id)) as GameObject;
        }
        else
        {
            go = Instantiate(Resources.Load("Player/Show/DefaultCar")) as GameObject;
        }
        go.transform.parent = m_Room.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;

        m_CurrentCar = go;
        Garage.Instance.m_CurrentCar.SendMessage("StopLoop", SendMessageOptions.DontRequireReceiver);
        Garage.Instance.m_CurrentCar.SendMessage("ImmediatelyTransform", false, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Restores the layer 0 and 9 mask and redisplays m_CurrentIndex through NextCar(0), which
    /// destroys the sketch car.
    /// </summary>
    public void HideSketchCar()
    {
        m_CameraPos1.GetComponent<Camera>().cullingMask = 1 << 9 | 1 << 0;

        m_SketchCamera.SetActive(false);
        NextCar(0);
    }

    /// <summary>
    /// Unity first calls OnEnable right after Awake, so m_Room already exists. It hides the sketch
    /// camera and the TCarActive effect and puts the current car's Transform_Garage into robot
    /// mode.
    /// </summary>
    void OnEnable()
    {
        if (null != m_SketchCamera)
        {
            m_SketchCamera.SetActive(false);
        }

        m_TCarActiveEffect = m_Room.transform.FindChild("TCarActive").gameObject;
        m_TCarActiveEffect.SetActiveRecursively(false);

        if (m_CurrentCar != null)
        {
            Transform_Garage tg = m_CurrentCar.GetComponent<Transform_Garage>();
            if (tg != null)
            {
                tg.ActiveTransformMode(TransformModeState.TRS_ROBOT);
            }
        }
    }

    /// <summary>
    /// Linear search using IsTheSame, stopping at the first match. With no match the view and index
    /// stay unchanged.
    /// </summary>
    public void SelectCar(uint carID)
    {
        for (int i = 0; i < ShowCarCount; ++i)
        {
            if (ssVehicleInfo.IsTheSame(m_TotalCarsList[i], carID))
            {
                m_CurrentIndex = i;
                NextCar(0);
                break;
            }
        }
    }

    /// <summary>
    /// With dir 0 it redisplays at once: the current and old cars are destroyed, and the new car
    /// starts at offset zero, since -0 times any vector is zero. With dir ±1 it slides. That is
    /// ignored while IsMove is set, and SetMoveFlag clears the flag after 0.55 s, just after the
    /// 0.5 s tweens end.
    /// </summary>
    public void NextCar(int dir)
    {
        if (dir == 0)
        {
            Destroy(m_CurrentCar);
            m_CurrentCar = null;

            if (m_OldCar != null)
            {
                Destroy(m_OldCar);
                m_OldCar = null;
            }
            MenuTopNav.Refresh();
        }
        else
        {
            if (IsMove)
            {
                return;
            }
            IsMove = true;
            CoroutineManager.Invoke(this, "SetMoveFlag", 0.55f);
        }
        // On the dir 0 path m_CurrentCar is null here, so no old car slides out.
        m_OldCar = m_CurrentCar;
        m_CurrentIndex += dir;
        // Wraps in both directions. With 5 cars, index 4 + 1 gives (5 % 5 + 5) % 5 = 0, and index
        // 0 - 1 gives (-1 + 5) % 5 = 4. The count is added because C# % keeps the sign of the
        // dividend. ShowCarCount must be above 0.
        m_CurrentIndex = (m_CurrentIndex % ShowCarCount + ShowCarCount) % ShowCarCount;
        m_CurrentSelectedCarID = m_TotalCarsList[m_CurrentIndex];
        // The camera's right vector is flattened to the floor plane so cars slide horizontally
        // whatever the camera's pitch.
        Vector3 override_facing = m_CameraPos1.transform.right;
        override_facing.y = 0.0f;
        GameObject go = Instantiate(GetShowCarPrefab(m_CurrentIndex)) as GameObject;
        go.transform.parent = m_Room.transform;
        // The new car enters from the side opposite the exit. With dir +1 it starts at -right ×
        // m_MoveDistance, while the old car tweens toward +right × m_MoveDistance.
        go.transform.localPosition = -dir * override_facing.normalized * m_MoveDistance;
        go.transform.localRotation = Quaternion.identity;
        m_CurrentCar = go;
        
       
        // In tag mode on the relay or shop screens, the current weapon is mounted in slot 0. This
        // needs both sockets on the prefab and known weapon info.
        if (ssPlayerInfo.m_RaceMode == GameMode.GAME_MODE_TAG)
        {
            if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.RELAY || ViewGarage.m_CurrentUIState == ViewGarage.UIState.SHOP)
            {
                Transform weaponSocket = go.transform.FindChild("weaponSocket");
                Transform weaponShowSocket = null;
                Transform mesh = go.transform.FindChild("Mesh");
                if (mesh)
                {
                    weaponShowSocket = mesh.FindChild("weaponShowSocket");
                }

                WeaponInfo info = ssWeaponInfo.QueryWeaponInfo(ssPlayerInfo.CurWeaponID);
                if (null != weaponSocket && null != weaponShowSocket && info != null)
                {
                    weaponController.DestroyWeapon(0);
                    weaponController.AddWeapon(0, info.dwID, info.bLevel, weaponSocket, weaponShowSocket);
                    weaponController.ShowWeapon(0);
                }
            }
        }

        

        // Whether the vehicle has info decides how equipment is mounted and whether this index
        // becomes ValidCarIndex.
        ssVehicleInfo CurCar = ssVehicleData.QueryVehicleInfo(m_CurrentSelectedCarID, false);

        Transform_Garage tg = go.GetComponent<Transform_Garage>();
        if (CurCar != null)
        {
            ValidCarIndex = m_CurrentIndex;
            m_HaveThisCar = true;
            if (tg != null)
            {
                tg.MountCurrentRobotEquip(false);
                tg.SaveCurrentRobotEquip();
            }
        }
        else
        {
            m_HaveThisCar = false;
            if (tg != null)
            {
                tg.MountCurrentRobotEquip(true);
            }
        }
        // Keeps the player's current vehicle in step with the car shown.
        ssPlayerInfo.CurVehicleID = m_TotalCarsList[m_CurrentIndex];
        if (m_OldCar != null)
        {
            TweenPosition tpOld = TweenPosition.Begin(m_OldCar, 0.5f, (float)dir * override_facing.normalized * m_MoveDistance);
            tpOld.method = UITweener.Method.EaseIn;
        }

        // Both tweens run for 0.5 s. The new car eases out into the room origin.
        TweenPosition tp = TweenPosition.Begin(m_CurrentCar, 0.5f, Vector3.zero);
        tp.method = UITweener.Method.EaseOut;

        //刷新界面
        if (MenuGarageMod.HasInstance)
        {
            MenuGarageMod.Refresh();
        }
        else if (MenuGarage.HasInstance)
        {
            MenuGarage.Refresh();
        }

        MenuQuickStart.Refresh();

        // Re-applies the last camera type so the framing follows the new car, for example a BOSS
        // vehicle switching to the T markers.
        MoveCamera(m_CurrentCameraType);
    }

    /// <summary>
    /// Runs 0.55 s after a slide starts. It unlocks IsMove, destroys the car that slid out and
    /// refreshes the top bar.
    /// </summary>
    void SetMoveFlag()
    {
        IsMove = false;

        if (m_OldCar != null)
        {
            Destroy(m_OldCar);
            m_OldCar = null;
        }
        MenuTopNav.Refresh();
    }

    /// <summary>
    /// When cars exist, the UI is not in CAR_VIEW and the shown car has no vehicle info, it jumps
    /// back to ValidCarIndex with an immediate redisplay. Both indices are bounds-checked before
    /// any list access.
    /// </summary>
    public void RestoreAlreadyHasCar()
    {
        if (Garage.Instance.ShowCarCount > 0 &&
            ViewGarage.m_CurrentUIState != ViewGarage.UIState.CAR_VIEW &&
            0 <= m_CurrentIndex && m_CurrentIndex < m_TotalCarsList.Count && ssVehicleData.QueryVehicleInfo(m_TotalCarsList[m_CurrentIndex], false) == null &&
            ValidCarIndex >= 0 && ValidCarIndex < m_TotalCarsList.Count)
        {
            m_CurrentIndex = ValidCarIndex;
            m_CurrentSelectedCarID = m_TotalCarsList[m_CurrentIndex];
            NextCar(0);
        }
    }
    
    public void SetValidCar()
    {
        // Uses the same fallback test as RestoreAlreadyHasCar, without the UI check. It also
        // updates CurVehicleID and redisplays through SelectCar, which searches by ID again.
        if (0 <= m_CurrentIndex && m_CurrentIndex < m_TotalCarsList.Count && ssVehicleData.QueryVehicleInfo(m_TotalCarsList[m_CurrentIndex], false) == null &&
            ValidCarIndex >= 0 && ValidCarIndex < m_TotalCarsList.Count)
        {
            m_CurrentIndex = ValidCarIndex;
            m_CurrentSelectedCarID = m_TotalCarsList[m_CurrentIndex];
            ssPlayerInfo.CurVehicleID = m_CurrentSelectedCarID;
            Garage.Instance.SelectCar(m_CurrentSelectedCarID);
        }
    }

    /// <summary>
    /// 意图获取有效车辆的ID
    /// </summary>
    /// <returns></returns>
    public uint GetValidCarID()
    {
        // Returns the ID at ValidCarIndex when the shown car has no vehicle info and both indices
        // are in range. Otherwise it returns m_CurrentSelectedCarID. No state changes.
        if (0 <= m_CurrentIndex && m_CurrentIndex < m_TotalCarsList.Count && ssVehicleData.QueryVehicleInfo(m_TotalCarsList[m_CurrentIndex], false) == null &&
            ValidCarIndex >= 0 && ValidCarIndex < m_TotalCarsList.Count)
        {
            return m_TotalCarsList[ValidCarIndex];
        }

        return m_CurrentSelectedCarID;
    }

    /// <summary>
    /// Selects a branch in MoveCamera. SHARE_CAR has no case there, so it reaches default and
    /// starts no tween.
    /// </summary>
    public enum CameraType
    {
        HOME,
        SHOP,
        GARAGE,
        VIEW,
        CHOOSE_CAR,
        SHARE_CAR,
        TCAR_ACTIVE,
        DRIFTWORLD_GARAGE,
        SHOW,
    }

    /// <summary>
    /// Idle drift for HOME. It tweens the main camera over 8 s to the Awake pose plus forward ×
    /// Random.Range(-0.5, 0.5), then sets itself as onFinished to keep repeating.
    /// </summary>
    void Camera1Noise(UITweener tween)
    {

        Transform trans = m_CameraPos1.transform;
        Vector3 override_facing = trans.forward * Random.Range(-0.5f, 0.5f);
        Vector3 origin_facing = m_OrigCameraPosition;
        TweenPosition.Begin(m_CameraPos1, 8.0f, override_facing + origin_facing).onFinished = Camera1Noise;
    }

    /// <summary>
    /// Sideways idle drift for GARAGE. It moves around m_CameraPos2's position by the main camera's
    /// right vector × ±0.25 and re-chains itself every 8 s.
    /// </summary>
    void Camera2Noise(UITweener tween)
    {
        Transform trans = m_CameraPos1.transform;
        Vector3 override_facing = trans.right * Random.Range(-0.25f, 0.25f);
        Vector3 origin_facing = m_CameraPos2.transform.position;
        TweenPosition.Begin(m_CameraPos1, 8.0f, override_facing + origin_facing).onFinished = Camera2Noise;

    }
    /// <summary>
    /// The last type passed to MoveCamera. NextCar reapplies it after each car change.
    /// </summary>
    CameraType m_CurrentCameraType;
    /// <summary>
    /// Tweens the main camera to the marker for the given type. BOSS vehicles mostly use the T
    /// markers. Every tween created is switched to EaseIn. Types that check BOSS need
    /// m_CurrentSelectedCarID to be a key in m_VehicleData.
    /// </summary>
    public void MoveCamera(CameraType type)
    {
        m_CurrentCameraType = type;
        TweenPosition tp = null;
        TweenRotation tr = null;
        TweenFOV fov = null;
        switch (type)
        {
            case CameraType.CHOOSE_CAR:
                // CHOOSE_CAR uses the ChooseCarT marker only for BOSS vehicles outside tag mode.
                // Position and FOV take 0.2 s, rotation 0.15 s.
                if (ssPlayerProfile.Instance.m_VehicleData[m_CurrentSelectedCarID].bVehicleType == (byte)(Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS) && ssPlayerInfo.m_RaceMode!=GameMode.GAME_MODE_TAG)
                {
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraChooseCarT.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.15f, m_CameraChooseCarT.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, m_OrigFOV);
                }
                else
                {
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraChooseCar.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.15f, m_CameraChooseCar.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, m_OrigFOV);
                }
                break;
            case CameraType.HOME:
                if (ssPlayerProfile.Instance.m_VehicleData[m_CurrentSelectedCarID].bVehicleType == (byte)(Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS))
                {
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos1T.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos1T.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, m_OrigFOV);
                }
                else
                {
                    // HOME for a non-BOSS vehicle returns to the pose captured in Awake and then
                    // starts the Camera1Noise drift.
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_OrigCameraPosition);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_OrigCameraRotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, m_OrigFOV);
                    tp.onFinished = Camera1Noise;
                }
                break;
            case CameraType.SHOP:
                if (ssPlayerProfile.Instance.m_VehicleData[m_CurrentSelectedCarID].bVehicleType == (byte)(Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS))
                {
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos1T.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos1T.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, m_OrigFOV);
                }
                else
                {
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos4.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos4.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, m_OrigFOV);
                }
                break;
            case CameraType.GARAGE:
                if (ssPlayerProfile.Instance.m_VehicleData[m_CurrentSelectedCarID].bVehicleType == (byte)(Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS))
                {
                    if (Garage.Instance)
                    {
                        // GARAGE for a BOSS vehicle: with the robot active it frames the robot
                        // through the 3T or 2T marker depending on IsBeastRobot. In vehicle form
                        // it uses the CameraPos2 marker. With no Transform_Garage it creates no
                        // tween. FOV is 50 in both tweened cases.
                        Transform_Garage tg = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
                        if (tg != null && tg.robotActive)
                        {
                            if (IsBeastRobot(tg))
                            {
                                tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos3T.transform.position);
                                tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos3T.transform.rotation);
                            }
                            else
                            {
                                tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos2T.transform.position);
                                tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos2T.transform.rotation);
                            }
                            fov = TweenFOV.Begin(m_CameraPos1, 0.2f, 50f);
                            // The room is also tweened back to the origin in case it was moved.
                            TweenPosition.Begin(m_Room, 0.2f, ssUtil.ZeroVect);
                        }
                        else
                        {
                            if (tg != null && !tg.robotActive)
                            {
                                tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos2.transform.position);
                                tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos2.transform.rotation);
                                fov = TweenFOV.Begin(m_CameraPos1, 0.2f, 50f);
                                TweenPosition.Begin(m_Room, 0.2f, ssUtil.ZeroVect);
                            }
                        }
                    }
                }
                else
                {
                    // Non-BOSS GARAGE uses FOV 38 and then the sideways Camera2Noise drift.
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos2.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos2.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, 38f);
                    tp.onFinished = Camera2Noise;
                    TweenPosition.Begin(m_Room, 0.2f, ssUtil.ZeroVect);
                }
                break;
            case CameraType.VIEW:
                if (ssPlayerProfile.Instance.m_VehicleData[m_CurrentSelectedCarID].bVehicleType == (byte)(Protocol.VEHICLE_TYPE.VEHICLE_TYPE_BOSS))
                {
                    // Called without an argument, so the first Transform_Garage found under this
                    // object decides the marker.
                    if (IsBeastRobot())
                    {
                        tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos3T.transform.position);
                        tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos3T.transform.rotation);
                    }
                    else
                    {
                        tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos2T.transform.position);
                        tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos2T.transform.rotation);
                    }
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, 50f);
                }
                else
                {
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos2.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.15f, m_CameraPos3.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.5f, 38f);
                }
                break;
            case CameraType.TCAR_ACTIVE:
                    tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraTCarActive.transform.position);
                    tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraTCarActive.transform.rotation);
                    fov = TweenFOV.Begin(m_CameraPos1, 0.2f, 45f);
                break;
            // The drift garage moves the drift camera, not m_CameraPos1, toward the CameraPos2
            // pose.
            case CameraType.DRIFTWORLD_GARAGE:
                tp = TweenPosition.Begin(m_CameraDriftCar, 0.2f, m_CameraPos2.transform.position);
                tr = TweenRotation.Begin(m_CameraDriftCar, 0.2f, m_CameraPos2.transform.rotation);
                fov = TweenFOV.Begin(m_CameraDriftCar, 0.2f, 38f);
                TweenPosition.Begin(m_Room, 0.2f, ssUtil.ZeroVect);
                break;
            case CameraType.SHOW:
                tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos5.transform.position);
                tr = TweenRotation.Begin(m_CameraPos1, 0.15f, m_CameraPos5.transform.rotation);
                fov = TweenFOV.Begin(m_CameraPos1, 0.5f, 38f);
                break;
            default:
                break;
        }
        // Some paths leave the tweens null (GARAGE without Transform_Garage, SHARE_CAR, default),
        // so each is checked before its easing is set.
        if (tp != null)
        {
            tp.method = UITweener.Method.EaseIn;
        }
        if (tr != null)
        {
            tr.method = UITweener.Method.EaseIn;
        }

        if (fov != null)
        {
            fov.method = UITweener.Method.EaseIn;
        }
    }

    /// <summary>
    /// A robot counts as beast when its Transform_Garage object's name contains "Tcar_B". Without
    /// an argument it takes the first active Transform_Garage under this object, and with none
    /// found it returns false.
    /// </summary>
    bool IsBeastRobot(Transform_Garage transform_garage = null)
    {
        bool isBeast = false;
        if (transform_garage == null)
        {
            transform_garage = GetComponentInChildren<Transform_Garage>();
        }
        if (transform_garage != null && transform_garage.transform.name.Contains("Tcar_B"))
        {
            isBeast = true;
        }
        return isBeast;
    }

    /// <summary>
    /// A 1.5 s version of the non-BOSS GARAGE move, with steeper curves and the Camera2Noise drift
    /// afterward. It does not update m_CurrentCameraType.
    /// </summary>
    public void MoveCamera2Car()
    {
        TweenPosition tp = null;
        TweenRotation tr = null;
        TweenFOV fov = null;

        tp = TweenPosition.Begin(m_CameraPos1, 1.5f, m_CameraPos2.transform.position);
        tr = TweenRotation.Begin(m_CameraPos1, 1.5f, m_CameraPos2.transform.rotation);
        fov = TweenFOV.Begin(m_CameraPos1, 1.5f, 38f);
        tp.onFinished = Camera2Noise;
        TweenPosition.Begin(m_Room, 0.2f, ssUtil.ZeroVect);

        tp.steeperCurves = true;
        tp.method = UITweener.Method.EaseIn;
        tr.method = UITweener.Method.EaseIn;
        fov.method = UITweener.Method.EaseIn;
    }

    /// <summary>
    /// Frames the robot through the 3T or 2T marker in 0.2 s while the FOV widens to 50 over 1.5 s.
    /// It does not update m_CurrentCameraType.
    /// </summary>
    public void MoveCamera2Robot()
    {
        TweenPosition tp = null;
        TweenRotation tr = null;
        TweenFOV fov = null;

        if (IsBeastRobot())
        {
            tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos3T.transform.position);
            tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos3T.transform.rotation);
        }
        else
        {
            tp = TweenPosition.Begin(m_CameraPos1, 0.2f, m_CameraPos2T.transform.position);
            tr = TweenRotation.Begin(m_CameraPos1, 0.2f, m_CameraPos2T.transform.rotation);
        }
        fov = TweenFOV.Begin(m_CameraPos1, 1.5f, 50f);
        TweenPosition.Begin(m_Room, 0.2f, ssUtil.ZeroVect);

        tp.method = UITweener.Method.EaseIn;
        tr.method = UITweener.Method.EaseIn;
        fov.method = UITweener.Method.EaseIn;
    }

    public void GarageInView()
    {
        // SendMessage uses the default options, so Unity logs an error if no component on the root
        // handles it.
        m_ShowRoomRoot.SendMessage("InView");
    }

    public void GarageOutView()
    {
        m_ShowRoomRoot.SendMessage("OutView");
    }

    /// <summary>
    /// Sends the toggle both to the root and to its first child, the room that carries CarRot.
    /// </summary>
    public void EnableTouchRot(bool bEnable)
    {

        if (bEnable)
        {
            m_ShowRoomRoot.SendMessage("EnableCarRot");
            m_ShowRoomRoot.transform.GetChild(0).SendMessage("EnableCarRot");
        }
        else
        {
            m_ShowRoomRoot.SendMessage("DisableCarRot");
            m_ShowRoomRoot.transform.GetChild(0).SendMessage("DisableCarRot");

        }
    }

    public void DestroyWeaponOnCar()
    {
        if (weaponController != null)
        {
            weaponController.DestroyAllWeapon();
        }
    }

    #region 过渡时用的 TCAR方法 | TCAR Tranformer function
    /// <summary>
    /// Found in Awake and again in each OnEnable, then hidden.
    /// </summary>
    GameObject m_TCarActiveEffect;
    public GameObject CarActiveEffect
    {
        get { return m_TCarActiveEffect; }
    }

    /// <summary>
    /// Starts the activation chain. It plays the effect and sound, hides the booth after
    /// fTimeToBeforeShowRealRobot, shows the robot after fTimeToShowRealRobot, then switches to car
    /// view after fTimeToShare. With the defaults that is 1 + 0.5 + 2 = 3.5 s.
    /// </summary>
    public void AfterTCarActived()
    {
        if (null != m_TCarActiveEffect)
        {
            m_TCarActiveEffect.SetActiveRecursively(true);
            m_TCarActiveEffect.SendMessage("Play");
        }

        if (ssAudioManager.Instance != null)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.activating, ssUtil.ZeroVect, false);
        }
        
        Invoke("BeforeShowRealRobot", fTimeToBeforeShowRealRobot);
    }
    void BeforeShowRealRobot()
    {
        HideMechBooth();
        Invoke("ShowRealRobot", fTimeToShowRealRobot);
    }
    public float fTimeToBeforeShowRealRobot = 1f;
    public float fTimeToShowRealRobot = 0.5f;

    GameObject m_goMechBooth;
    GameObject m_RobotCar;
    /// <summary>
    /// Instantiates a second copy of the current prefab in robot mode and removes its
    /// Transform_Garage so that copy stays still. The real current car is hidden until
    /// GotoShareCar.
    /// </summary>
    void ShowRealRobot()
    {
        m_RobotCar = Instantiate(GetShowCarPrefab(m_CurrentIndex)) as GameObject;
        if (null != m_RobotCar)
        {
            m_RobotCar.transform.parent = m_Room.transform;
            m_RobotCar.transform.localPosition = Vector3.zero;
            m_RobotCar.transform.localRotation = Quaternion.identity;
            Transform_Garage tf = m_RobotCar.GetComponent<Transform_Garage>();
            if (null != tf)
            {
                tf.ActiveTransformMode(TransformModeState.TRS_ROBOT);
                NGUITools.Destroy(tf);
            }
        }

        if (null != m_CurrentCar)
        {
            m_CurrentCar.SetActiveRecursively(false);
        }
        ShowCar();
        Invoke("GotoShareCar", fTimeToShare);
    }
    public float fTimeToShare = 2f;
    /// <summary>
    /// Switches the UI to CAR_VIEW, reactivates the real car in transformed form and removes the
    /// temporary robot.
    /// </summary>
    void GotoShareCar()
    {

        // 切换显示模式
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.CAR_VIEW);

        if (null != m_CurrentCar)
        {
            m_CurrentCar.SetActiveRecursively(true);
            Transform_Garage tf = m_CurrentCar.GetComponent<Transform_Garage>();
            if (null != tf)
            {
                tf.ImmediatelyTransform(true);
            }
        }

        if (null != m_RobotCar)
        {
            // The robot is unparented first so it leaves the room at once, since Destroy takes
            // effect only at the end of the frame.
            m_RobotCar.transform.parent = null;
            Destroy(m_RobotCar);
        }
    }

    /// <summary>
    /// Creates the booth once from Resources under the room and reuses it afterward, reactivating
    /// it if it was hidden.
    /// </summary>
    public void ShowMechBooth()
    {
        if (null != m_goMechBooth)
        {
            if (!m_goMechBooth.active)
            {
                m_goMechBooth.SetActiveRecursively(true);
            }
        }
        else
        {
            m_goMechBooth = Instantiate(Resources.Load("MechBooth/En_MechBooth")) as GameObject;
            if (null != m_goMechBooth)
            {
                m_goMechBooth.transform.parent = m_Room.transform;
                m_goMechBooth.transform.localPosition = Vector3.zero;
                m_goMechBooth.transform.localRotation = Quaternion.identity;
            }
        }
    }

    public void HideMechBooth()
    {
        if (null != m_goMechBooth && m_goMechBooth.active)
        {
            m_goMechBooth.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Bits 0 to 5 of flag select booth parts, and each set bit calls ChangeColor with its index.
    /// Example: flag 5 (binary 101) lights parts 0 and 2, and bits 6 and 7 are ignored. Cleared
    /// bits are not reset; RefreshMechDefaultColor does that. Nothing happens if the booth was
    /// never created.
    /// </summary>
    public void LightMechComponents(byte flag)
    {
        if (null != m_goMechBooth)
        {
            if (!m_goMechBooth.active)
            {
                m_goMechBooth.SetActiveRecursively(true);
            }

            FX_MechBooth fmb = m_goMechBooth.GetComponent<FX_MechBooth>();
            if (fmb)
            {
                for (int i = 0; i < 6; ++i)
                {
                    bool bLight = !((flag & (1 << i)) == 0);
                    if (bLight)
                    {
                        fmb.ChangeColor(i);
                    }
                }
            }
        }
    }

    public void RefreshMechDefaultColor()
    {
        if (null != m_goMechBooth)
        {
            FX_MechBooth fmb = m_goMechBooth.GetComponent<FX_MechBooth>();
            if (fmb)
            {
                fmb.ChangeToDefaultColor();
            }
        }
    }
    #endregion

    #region Drift World Garage
    /// <summary>
    /// Drift equivalent of m_CurrentIndex. It stays -1 until NextDriftCar or SelectDriftCar sets
    /// it.
    /// </summary>
    public int m_CurrentDriftCarIndex = -1;

    protected int ValidDriftCarIndex = -1;

    /// <summary>
    /// Player drift car instance IDs, stored as ulong though the source keys are enumerated as
    /// uint.
    /// </summary>
    public List<ulong> m_TotalDriftCarsList = new List<ulong>();

    [HideInInspector]
    public GameObject m_CurrentDriftCar;

    GameObject m_OldDriftCar;

    public uint m_CurrentSelectedDriftCarID;

    public int ShowDriftCarCount
    {
        get
        {
            return m_TotalDriftCarsList.Count;
        }
    }

    /// <summary>
    /// Copies the instance IDs in the dictionary's enumeration order. Unlike RebuildCarsID, no sort
    /// is applied.
    /// </summary>
    public void RebuildDriftCarsID()
    {
        m_TotalDriftCarsList.Clear();

        foreach (uint instanceID in dwPlayerDriftCarMgr.m_PlayerDriftCarInfoList.Keys)
        {
            m_TotalDriftCarsList.Add((ulong)instanceID);
        }
    }

    /// <summary>
    /// Falls back to the default drift prefab when the index is out of range, for example -1.
    /// </summary>
    GameObject GetDriftCarPrefab(int _index)
    {
        if (_index >= 0 && _index < m_TotalDriftCarsList.Count)
        {
            ulong carInstanceID = m_TotalDriftCarsList[_index];
            uint carItemID = dwPlayerDriftCarMgr.GetItemID(carInstanceID);
            return ssPlayerProfile.Instance.GetDriftCarPrefab(carItemID);
        }

        return ssPlayerProfile.Instance.GetDefaultDriftCarPrefab();
    }

    bool m_bDriftCarMoving = false;
    void SetDriftCarMoveFlag()
    {
        m_bDriftCarMoving = false;

        if (m_OldDriftCar != null)
        {
            Destroy(m_OldDriftCar);
            m_OldDriftCar = null;
        }
    }

    /// <summary>
    /// Mirrors NextCar for drift cars, using the drift camera's right axis and its own 0.55 s lock.
    /// With an empty list it still clears or locks, and adds dir to the index, but shows nothing.
    /// </summary>
    public void NextDriftCar(int dir)
    {
        if (dir == 0)
        {
            Destroy(m_CurrentDriftCar);
            m_CurrentDriftCar = null;

            if (null != m_OldDriftCar)
            {
                Destroy(m_OldDriftCar);
                m_OldDriftCar = null;
            }
        }
        else
        {
            if (m_bDriftCarMoving)
            {
                return;
            }

            m_bDriftCarMoving = true;
            CoroutineManager.Invoke(this, "SetDriftCarMoveFlag", 0.55f);
        }

        m_OldDriftCar = m_CurrentDriftCar;
        m_CurrentDriftCarIndex += dir;

        if (ShowDriftCarCount > 0)
        {
            // Same wrap as NextCar. Example with 3 cars: index -1 gives (-1 + 3) % 3 = 2.
            m_CurrentDriftCarIndex = (m_CurrentDriftCarIndex % ShowDriftCarCount + ShowDriftCarCount) % ShowDriftCarCount;

            // Casting back to uint keeps the value unchanged, because these IDs entered the list
            // as uint.
            m_CurrentSelectedDriftCarID = (uint)m_TotalDriftCarsList[m_CurrentDriftCarIndex];

            Vector3 override_facing = m_CameraDriftCar.transform.right;

            override_facing.y = 0.0f;

            GameObject go = Instantiate(GetDriftCarPrefab(m_CurrentDriftCarIndex)) as GameObject;

            go.transform.parent = m_Room.transform;
            go.transform.localPosition = -dir * override_facing.normalized * m_MoveDistance;
            go.transform.localRotation = Quaternion.identity;

            m_CurrentDriftCar = go;
            
            if (m_OldDriftCar != null)
            {
                TweenPosition tpOld = TweenPosition.Begin(m_OldDriftCar, 0.5f, (float)dir * override_facing.normalized * m_MoveDistance);
                tpOld.method = UITweener.Method.EaseIn;
            }

            TweenPosition tp = TweenPosition.Begin(m_CurrentDriftCar, 0.5f, Vector3.zero);
            tp.method = UITweener.Method.EaseOut;

            if (dwMenuDriftCarGarage.HasInstance)
            {
                // Pushes the selected instance and item IDs to the drift garage menu before
                // refreshing it. The parts menu resets to the engine part.
                dwMenuDriftCarGarage.m_carInstanceID = m_CurrentSelectedDriftCarID;
                dwMenuDriftCarGarage.m_carItemID = dwPlayerDriftCarMgr.GetItemID(m_CurrentSelectedDriftCarID);
                dwMenuDriftCarGarage.m_bHaveThisCar = true;

                dwMenuDriftCarGarage.Refresh();
            }

            if (dwMenuPartsUpgrade.HasInstance)
            {
                dwMenuPartsUpgrade.m_carPartIndex = (byte)dwCarPart_Def.E_Part_Index.DRIFT_CAR_PARTS_ENGINE;
                dwMenuPartsUpgrade.Refresh();
            }

            if (dwMenuCarSkills.HasInstance)
            {
                dwMenuCarSkills.Refresh();
            }

            if (dwMenuCarLevelUp.HasInstance)
            {
                dwMenuCarLevelUp.Refresh();
            }

            if (dwMenuCarDetailInfo.HasInstance)
            {
                dwMenuCarDetailInfo.Refresh();
            }
        }
    }
    
    /// <summary>
    /// Rebuilds the drift list and redisplays the current drift index without a slide.
    /// </summary>
    public void RefreshDriftCarGarage()
    {
        this.RebuildDriftCarsID();
        this.NextDriftCar(0);
    }

    /// <summary>
    /// Rebuilds first so newly obtained cars can be found. With no matching instance ID the display
    /// stays unchanged.
    /// </summary>
    public void SelectDriftCar(ulong _carInstanceID)
    {
        Garage.Instance.RebuildDriftCarsID();

        for (int i = 0; i < ShowDriftCarCount; ++i)
        {
            if (m_TotalDriftCarsList[i] == _carInstanceID)
            {
                m_CurrentDriftCarIndex = i;
                this.NextDriftCar(0);
                break;
            }
        }
    }

    public void HideDriftCar()
    {
        m_CameraDriftCar.GetComponent<Camera>().cullingMask = 0;
        m_CameraDriftCar.SetActive(false);
    }

    public void ShowDriftCar()
    {
        // 1 << 19 | 1 << 0 draws layers 0 and 19.
        m_CameraDriftCar.GetComponent<Camera>().cullingMask = 1<<19 | 1 << 0;
        m_CameraDriftCar.SetActive(true);
    }

    /// <summary>
    /// Shows a drift car by item ID directly, bypassing the list, so m_CurrentDriftCarIndex and the
    /// selected ID are left unchanged.
    /// </summary>
    public void LoadAtlasCarPrefab(uint _itemID)
    {
        Destroy(m_CurrentDriftCar);
        m_CurrentDriftCar = null;
        if (null != m_OldDriftCar)
        {
            Destroy(m_OldDriftCar);
            m_OldDriftCar = null;
        }
        GameObject go = Instantiate(ssPlayerProfile.Instance.GetDriftCarPrefab(_itemID)) as GameObject;

        go.transform.parent = m_Room.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;

        m_CurrentDriftCar = go;
    }
    #endregion
}
