/*
 * Inspector-tuned settings for a player-following camera: the team and index to follow, base FOV,
 * back and up distances, turn and drift look offsets, road-bump shake curves, boost back offsets
 * and extra FOV, and shake values. It holds values only. Its public fields are serialized, so
 * values saved in the scene replace these defaults.
 */
using UnityEngine;

public class NssFollowPlayerCamParams : MonoBehaviour
{
    public ActorTeamType FollowTarget;
    public int FollowIndex;
    public float BaseFOV = 60.0f;
    //Shot config
    public float ParkingBackDist = 7.5f;

    public float MinBackDist = 6.0f;
    public float MaxBackDist = 8.0f;
    public float MinBackSpeed = 20.0f;
    public float MinBackLerpTime = 1.0f;
    public float MaxBackSpeed = 30.0f;
    public float MaxBackLerpTime = 4.0f;
    /// <summary>
    /// Both ends default to 2.0, so the up distance is the same across its range until it is tuned.
    /// </summary>
    public float MinUpDist = 2.0f;
    public float MaxUpDist = 2.0f;
    public float FollowRotSpeed = 6.0f;
    public SpeedUpCfg DriftFollowRotSpeedCurve;
    public float DriftFollowRotSpeedDumpTime = 0.3f;

    public SpeedUpCfg FollowRotSpeedLerp;

    public float DriftFollowDeltaAngle = 10.0f;
    public float DriftFollowDeltaAngleDumpTime = 0.5f;

    [Tooltip("相机看向的偏移距离，车往左转的时候，相机会往左多看一些，右同理")]
    public AnimationCurve HorizonOffsetCurve;
    public float MaxHorizonOffsetSpeed = 1.5f;
    public float MaxUpOffset = 0.2f;
    public float MaxBackOffset = 0.2f;
    public float HorizonOffsetDumpTime = 0.3f;
    public float UpOffsetLerpTime = 1.0f;
    public float BackOffsetLerpTime = 1.0f;

    public float DriftMaxHorizonOffset = 1.2f;
    /// <summary>
    /// Has no initializer, so it defaults to 0, unlike the other drift offsets.
    /// </summary>
    public float DriftMaxBackOffset;
    public float DriftMaxUpOffset = 0.5f;
    public float DriftUpOffsetLerpTime = 0.7f;


    public float RoadBumpShakeDelay = 0.05f;
    public AnimationCurve RoadBumpShakeMaxAngleCurve;
    public AnimationCurve RoadBumpShakeMaxHeightCurve;
    public AnimationCurve RoadBumpShakeMaxStrethCurve;



    public float N2OBackSpeed = 4.0f;
    public float N2OBackOffsetNormal = 0.4f;
    /// <summary>
    /// Normal, Super and Perfect are three variants of the same setting; Normal and Super start
    /// equal and Perfect starts larger.
    /// </summary>
    public float N2OBackOffsetSuper = 0.4f;
    public float N2OBackOffsetPerfect = 0.7f;
    public float N2OBackOffsetDumpTime = 0.3f;
    public float N2OExtraFOVSpeed = 5.0f;
    public float N2OExtraFOVNormal = 10.0f;
    public float N2OExtraFOVSuper = 10.0f;
    public float N2OExtraFOVPerfect = 15.0f;
    public float N2OExtraFOVDumpTime = 0.5f;


    public float MiniBoostBackOffset = 0.3f;
    public float MiniBoostBackSpeed = 4.0f;
    public float MiniBoostBackOffsetDumpTime = 0.5f;
    public float MiniBoostExtraFOV = 10.0f;
    public float MiniBoostFOVSpeed = 5.0f;
    public float MiniBoostFOVDumpTime = 0.5f;

    public float StartBoostBackOffset = 0.3f;
    public float StartBoostBackSpeed = 4.0f;
    public float StartBoostBackOffsetDumpTime = 0.5f;
    public float StartBoostExtraFOV = 10.0f;
    public float StartBoostFOVSpeed = 5.0f;
    public float StartBoostFOVDumpTime = 0.5f;

    //Shaking config
    public float ShakingDistance = 0.2f;
    public float ShakingFrequence = 40f;
    public float ShakingDump = 0.2f;

    /// <summary>
    /// A value of -1 sets every bit of the mask, so all layers are included by default.
    /// </summary>
    public LayerMask CullMask = -1;
}
