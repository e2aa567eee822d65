using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The transforming car shown in the garage: switches its robot and car models, plays the
/// transform and touch animations of the robot, and mounts the robot equipment that belongs to
/// the car's refit class. Robot equipment prefabs live at Resources
/// "Player/RobotEquip/RobotEquip_&lt;native car id&gt;_&lt;refit class&gt;"; the race robot mounts the same
/// prefabs through EquipRobotItems.
/// </summary>
public class Transform_Garage : MonoBehaviour
{
    [Serializable]
    public class GarageAnimEntry
    {
        public GarageTcarTransType type = GarageTcarTransType.TR_NONE;
        public string robotClip = string.Empty;
        public string carClip = string.Empty;
    }

    public const string EquipPrefabPath = "Player/RobotEquip/RobotEquip_";
    public const string EquipObjectPrefix = "RobotEquip_";
    const string SavedEquipKey = "RobotEquip_Saved_";

    public TransformAnimMode robotMode;
    public TransformAnimMode carMode;

    /// <summary>
    /// Clips of each garage animation; TR_RTC and TR_CTR also give the car model's clip.
    /// </summary>
    public GarageAnimEntry[] garageAnims = new GarageAnimEntry[0];

    public float crossfadeTime = 0.2f;

    /// <summary>
    /// Effect shown on newly mounted equipment by EquipFlash, removed after equipFlashTime.
    /// </summary>
    public GameObject equipFlashEffect;
    public float equipFlashTime = 1.5f;

    private bool m_RobotActive = false;
    private bool m_Transforming = false;
    private bool m_TransformToRobot = false;
    private GarageTcarTransType m_CurAnim = GarageTcarTransType.TR_NONE;
    private string m_CurRobotClip = string.Empty;

    // Refit class whose equipment is mounted now (-1: none).
    private int m_MountedRate = -1;

    /// <summary>
    /// The robot model is shown and the car model hidden.
    /// </summary>
    public bool robotActive
    {
        get { return m_RobotActive; }
    }

    /// <summary>
    /// No transform animation is running, so the car can be photographed or transformed.
    /// </summary>
    public bool CanCapTcar()
    {
        return robotMode != null && !m_Transforming;
    }

    /// <summary>
    /// The robot stands idle and may react to a touch.
    /// </summary>
    public bool CanTcarTransform()
    {
        return robotMode != null && m_RobotActive && !m_Transforming
            && (m_CurAnim == GarageTcarTransType.TR_NONE || m_CurAnim == GarageTcarTransType.TR_IDLE);
    }

    public void ActiveTransformMode(TransformModeState modeState)
    {
        bool showRobot = modeState == TransformModeState.TRS_ROBOT || modeState == TransformModeState.TRS_BOTH;
        bool showCar = modeState == TransformModeState.TRS_CAR || modeState == TransformModeState.TRS_BOTH;
        if (robotMode != null && robotMode.gameObject.active != showRobot)
        {
            robotMode.gameObject.SetActiveRecursively(showRobot);
        }
        if (carMode != null && carMode.gameObject.active != showCar)
        {
            carMode.gameObject.SetActiveRecursively(showCar);
        }
        if (modeState == TransformModeState.TRS_ROBOT)
        {
            m_RobotActive = true;
        }
        else if (modeState == TransformModeState.TRS_CAR || modeState == TransformModeState.TRS_NONE)
        {
            m_RobotActive = false;
        }
    }

    /// <summary>
    /// Shows the final pose of a transform at once: the robot in idle, or the car.
    /// </summary>
    public void ImmediatelyTransform(bool bRobot)
    {
        m_Transforming = false;
        GarageTcarTransType type = bRobot ? GarageTcarTransType.TR_CTR : GarageTcarTransType.TR_RTC;
        ActiveTransformMode(TransformModeState.TRS_BOTH);
        MoveToEnd(robotMode, GetRobotClip(type));
        MoveToEnd(carMode, GetCarClip(type));
        ActiveTransformMode(bRobot ? TransformModeState.TRS_ROBOT : TransformModeState.TRS_CAR);
        m_CurAnim = GarageTcarTransType.TR_NONE;
        m_CurRobotClip = string.Empty;
        if (bRobot)
        {
            SetTransformState(GarageTcarTransType.TR_IDLE, false);
        }
    }

    public void Transform2Robot()
    {
        StartTransform(true);
    }

    public void Transform2Car()
    {
        StartTransform(false);
    }

    private void StartTransform(bool toRobot)
    {
        if (robotMode == null || m_Transforming || m_RobotActive == toRobot)
        {
            return;
        }
        GarageTcarTransType type = toRobot ? GarageTcarTransType.TR_CTR : GarageTcarTransType.TR_RTC;
        ActiveTransformMode(TransformModeState.TRS_BOTH);
        m_Transforming = true;
        m_TransformToRobot = toRobot;
        m_CurAnim = type;
        m_CurRobotClip = GetRobotClip(type);
        if (!Play(robotMode, m_CurRobotClip, true))
        {
            m_CurRobotClip = string.Empty;
        }
        Play(carMode, GetCarClip(type), false);
    }

    /// <summary>
    /// Plays a garage animation of the robot (touch reactions, idle); only while the robot is
    /// shown and not transforming.
    /// </summary>
    public void SetTransformState(GarageTcarTransType animType, bool isCrossfade)
    {
        if (robotMode == null || !m_RobotActive || m_Transforming || animType == GarageTcarTransType.TR_NONE)
        {
            return;
        }
        if (animType == GarageTcarTransType.TR_RTC || animType == GarageTcarTransType.TR_CTR)
        {
            StartTransform(animType == GarageTcarTransType.TR_CTR);
            return;
        }
        string clip = GetRobotClip(animType);
        if (Play(robotMode, clip, isCrossfade))
        {
            m_CurAnim = animType;
            m_CurRobotClip = clip;
        }
    }

    void Update()
    {
        if (m_CurAnim == GarageTcarTransType.TR_NONE || m_CurAnim == GarageTcarTransType.TR_IDLE)
        {
            return;
        }
        if (!IsFinished(robotMode, m_CurRobotClip))
        {
            return;
        }
        if (m_Transforming)
        {
            m_Transforming = false;
            ActiveTransformMode(m_TransformToRobot ? TransformModeState.TRS_ROBOT : TransformModeState.TRS_CAR);
            m_CurAnim = GarageTcarTransType.TR_NONE;
            m_CurRobotClip = string.Empty;
            if (m_TransformToRobot)
            {
                SetTransformState(GarageTcarTransType.TR_IDLE, true);
            }
        }
        else
        {
            // A touch reaction ends in idle; the spawn one follows the multi-touch one.
            GarageTcarTransType next = m_CurAnim == GarageTcarTransType.TR_MULTI_TOUCH
                ? GarageTcarTransType.TR_SPAWN : GarageTcarTransType.TR_IDLE;
            m_CurAnim = GarageTcarTransType.TR_NONE;
            m_CurRobotClip = string.Empty;
            SetTransformState(next, true);
            if (m_CurAnim == GarageTcarTransType.TR_NONE && next != GarageTcarTransType.TR_IDLE)
            {
                SetTransformState(GarageTcarTransType.TR_IDLE, true);
            }
        }
    }

    private GarageAnimEntry GetEntry(GarageTcarTransType type)
    {
        if (garageAnims != null)
        {
            for (int i = 0; i < garageAnims.Length; i++)
            {
                if (garageAnims[i] != null && garageAnims[i].type == type)
                {
                    return garageAnims[i];
                }
            }
        }
        return null;
    }

    private string GetRobotClip(GarageTcarTransType type)
    {
        GarageAnimEntry entry = GetEntry(type);
        if (entry != null && !string.IsNullOrEmpty(entry.robotClip))
        {
            return entry.robotClip;
        }
        // The transforms fall back to the race clips of the robot model.
        if (robotMode != null && (type == GarageTcarTransType.TR_RTC || type == GarageTcarTransType.TR_CTR))
        {
            return robotMode.GetClipName(type == GarageTcarTransType.TR_RTC ? TransformAnimType.TR_RTC : TransformAnimType.TR_CTR);
        }
        return string.Empty;
    }

    private string GetCarClip(GarageTcarTransType type)
    {
        GarageAnimEntry entry = GetEntry(type);
        if (entry != null && !string.IsNullOrEmpty(entry.carClip))
        {
            return entry.carClip;
        }
        if (carMode != null && (type == GarageTcarTransType.TR_RTC || type == GarageTcarTransType.TR_CTR))
        {
            return carMode.GetClipName(type == GarageTcarTransType.TR_RTC ? TransformAnimType.TR_RTC : TransformAnimType.TR_CTR);
        }
        return string.Empty;
    }

    private static Animation GetAnimation(TransformAnimMode mode, string clip)
    {
        if (mode == null || string.IsNullOrEmpty(clip))
        {
            return null;
        }
        Animation anim = mode.Anim;
        if (anim == null || anim.GetClip(clip) == null)
        {
            return null;
        }
        return anim;
    }

    private bool Play(TransformAnimMode mode, string clip, bool isCrossfade)
    {
        if (GetAnimation(mode, clip) == null)
        {
            return false;
        }
        if (isCrossfade)
        {
            mode.CrossfadeAnim(clip, crossfadeTime);
        }
        else
        {
            mode.PlayAnimName(clip);
        }
        return true;
    }

    private static void MoveToEnd(TransformAnimMode mode, string clip)
    {
        Animation anim = GetAnimation(mode, clip);
        if (anim == null)
        {
            return;
        }
        anim.Play(clip);
        anim[clip].normalizedTime = 1f;
        anim.Sample();
        anim.Stop();
    }

    private static bool IsFinished(TransformAnimMode mode, string clip)
    {
        Animation anim = GetAnimation(mode, clip);
        if (anim == null)
        {
            return true;
        }
        AnimationState state = anim[clip];
        if (state.wrapMode == WrapMode.Loop || state.wrapMode == WrapMode.PingPong)
        {
            return false;
        }
        return !anim.IsPlaying(clip) || state.normalizedTime >= 1f;
    }

    // ---- robot equipment ----

    /// <summary>
    /// Refit class of a (possibly mapped) car id: 0 for the native car.
    /// </summary>
    public static int GetRefitRate(uint vehicleID)
    {
        uint nativeID = ssVehicleInfo.GetNativeID(vehicleID);
        if (nativeID == vehicleID)
        {
            return 0;
        }
        return (int)(vehicleID - nativeID * ssVehicleInfo.RateIDFactor);
    }

    private static GameObject LoadEquipPrefab(uint nativeID, int rate)
    {
        // A class without its own equipment uses the one of the closest lower class.
        for (int r = rate; r >= 0; r--)
        {
            GameObject prefab = Resources.Load(EquipPrefabPath + nativeID + "_" + r) as GameObject;
            if (prefab != null)
            {
                return prefab;
            }
        }
        return null;
    }

    private static void RemoveEquip(Transform robotRoot)
    {
        List<Transform> old = new List<Transform>();
        for (int i = 0, count = robotRoot.GetChildCount(); i < count; i++)
        {
            Transform child = robotRoot.GetChild(i);
            if (child.name.StartsWith(EquipObjectPrefix))
            {
                old.Add(child);
            }
        }
        for (int i = 0; i < old.Count; i++)
        {
            // SafeDestroy detaches first: Destroy is deferred and the weapon sockets are searched right after.
            ssUtil.SafeDestroy(old[i].gameObject);
        }
    }

    private static Transform MountEquip(Transform robotRoot, uint nativeID, int rate)
    {
        RemoveEquip(robotRoot);
        GameObject prefab = LoadEquipPrefab(nativeID, rate);
        if (prefab == null)
        {
            return null;
        }
        GameObject go = Instantiate(prefab) as GameObject;
        go.name = EquipObjectPrefix + nativeID + "_" + rate;
        go.transform.parent = robotRoot;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActiveRecursively(robotRoot.gameObject.active);
        return go.transform;
    }

    /// <summary>
    /// Mounts on a robot model the equipment of the car's refit class, replacing what it had.
    /// </summary>
    public static void EquipRobotItems(Transform robotRoot, uint vehicleID)
    {
        if (robotRoot == null)
        {
            return;
        }
        MountEquip(robotRoot, ssVehicleInfo.GetNativeID(vehicleID), GetRefitRate(vehicleID));
    }

    private uint CurrentCarID
    {
        get { return Garage.Instance != null ? Garage.Instance.m_CurrentSelectedCarID : 0; }
    }

    /// <summary>
    /// Mounts the equipment of the shown car: the native one when useDefault (the car is not
    /// owned), otherwise the one of the refit class the player's car has.
    /// </summary>
    public void MountCurrentRobotEquip(bool useDefault)
    {
        if (robotMode == null)
        {
            return;
        }
        uint carID = CurrentCarID;
        uint nativeID = ssVehicleInfo.GetNativeID(carID);
        int rate = 0;
        if (!useDefault)
        {
            ssVehicleInfo info = ssVehicleData.QueryVehicleInfo(carID, false);
            rate = GetRefitRate(info != null ? info.ID : carID);
        }
        MountEquip(robotMode.transform, nativeID, rate);
        m_MountedRate = rate;
    }

    /// <summary>
    /// Remembers the mounted equipment of the shown car, so EquipFlash only flashes what is new.
    /// </summary>
    public void SaveCurrentRobotEquip()
    {
        if (m_MountedRate < 0)
        {
            return;
        }
        PlayerPrefs.SetInt(SavedEquipKey + ssVehicleInfo.GetNativeID(CurrentCarID), m_MountedRate);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Flashes the mounted equipment when it differs from the last saved one.
    /// </summary>
    public void EquipFlash()
    {
        if (robotMode == null || m_MountedRate < 0 || equipFlashEffect == null)
        {
            return;
        }
        uint nativeID = ssVehicleInfo.GetNativeID(CurrentCarID);
        int saved = PlayerPrefs.GetInt(SavedEquipKey + nativeID, -1);
        if (saved == m_MountedRate)
        {
            return;
        }
        Transform robotRoot = robotMode.transform;
        for (int i = 0, count = robotRoot.GetChildCount(); i < count; i++)
        {
            Transform child = robotRoot.GetChild(i);
            if (child.name.StartsWith(EquipObjectPrefix))
            {
                GameObject effect = Instantiate(equipFlashEffect) as GameObject;
                effect.transform.parent = child;
                effect.transform.localPosition = Vector3.zero;
                effect.transform.localRotation = Quaternion.identity;
                Destroy(effect, equipFlashTime);
            }
        }
    }
}
