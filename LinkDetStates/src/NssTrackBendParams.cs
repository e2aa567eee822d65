/*
 * Editor-side tuning for one track bend: distances along a shared track curve mark where the
 * bend's magnetic pull starts and ends, plus graded curve lengths and dump/boost timings. In the
 * editor, gizmo drawing snaps the object onto the curve at the entry distance. It then draws the
 * entry and leave cross-sections, the exit direction, and nested bands for each grade around both
 * points. The curve and road half-widths are static and shared by every instance; they are rebuilt
 * lazily from the scene object named TrackObject. CalcuBendRadio reuses them to give the bend's
 * turn rate in degrees per unit length.
 */
using UnityEngine;

public class NssTrackBendParams : MonoBehaviour
{
    /// <summary>
    /// DEBUG参数
    /// </summary>
    public bool DebugDraw = true;
    /// <summary>
    /// Step along the curve for forward-difference tangents: a point is sampled at d and at d +
    /// MIN_STEP, and their normalized difference is the direction at d.
    /// </summary>
    private const float MIN_STEP = 0.1f;
    //////////////////////////////////////

    //////////////////////////////////////
    /// 弯道相关参数
    // 磁吸进入 DIST
    public float EnterCurveDist;
    // 磁吸离开  DIST
    public float LeaveCurveDist;
    // 离开弯道的角度
    public float LeaveAngle;
    //弯道系数
    public float TurnCoef = 2f;
    //////////////////////////////////////

    //////////////////////////////////////
    /// 漂移出弯相关参数参数
    public float DumpAcceleration = -20;
    // 一般
    public float PerfectCurveLen;
    public float PerfectDumpTime;
    // 好
    public float GreatCurveLen;
    public float GreatDumpTime = 0.3f;
    //很好
    public float NiceCurveLen;
    public float NiceDumpTime = 0.7f;
    // 有点慢
    public float MissCurveLen;
    public float MissDumpTime = 1.5f;
    public float MissBoostTime;
    //////////////////////////////////////

    //////////////////////////////////////
    /// 中弯道推进参数
    public float BoostAcceleration = 20;
    // 一般
    public float PerfectBoostTime = 1.5f;
    // 好
    public float GreatBoostTime = 0.7f;
    //很好
    public float NiceBoostTime = 0.3f;
    //////////////////////////////////////

    //////////////////////////////////////
    // Editor Val
    protected static ITrackCurve sEditorCurve = null;
    /// <summary>
    /// Road half-widths as signed lateral offsets (minimum negative, maximum positive), shared by
    /// every instance; a zero in either counts as unset and makes _CurveInstance refresh.
    /// </summary>
    protected static float sEditorMinLane = 0f;
    protected static float sEditorMaxLane = 0f;

    private void OnDrawGizmos()
    {
        // Forces PerfectCurveLen <= GreatCurveLen <= NiceCurveLen <= MissCurveLen in the inspector
        // values, so the bands drawn below nest outward; e.g. 10, 6, 4, 20 becomes 10, 10, 10, 20.
        GreatCurveLen = Mathf.Clamp(GreatCurveLen, PerfectCurveLen, float.MaxValue);
        NiceCurveLen = Mathf.Clamp(NiceCurveLen, GreatCurveLen, float.MaxValue);
        MissCurveLen = Mathf.Clamp(MissCurveLen, NiceCurveLen, float.MaxValue);

        // Keeps the leave point at or after the entry point along the curve.
        LeaveCurveDist = Mathf.Clamp(LeaveCurveDist, EnterCurveDist, float.MaxValue);

        ITrackCurve _curve = _CurveInstance();
        if (_curve == null) return;

        Vector3 _enterCenterPos = _curve.SampleCurvePoint(EnterCurveDist);
        // Snapping happens before the DebugDraw check, so the object follows EnterCurveDist even
        // with drawing turned off.
        transform.position = _enterCenterPos;
        if (!DebugDraw) return;

        Vector3 _whiteCube = Vector3.zero;
        _whiteCube.Set(1, 1, 1);
        // 基准点
        Vector3 _pos000 = _curve.SampleCurvePoint(EnterCurveDist + MIN_STEP);
        Vector3 _normal000 = Vector3.Normalize((_pos000 - _enterCenterPos));
        // Cross(up, tangent) is horizontal and perpendicular to the tangent; lane positions are
        // offsets along this axis.
        Vector3 _slide000 = Vector3.Cross(Vector3.up, _normal000);

        Vector3 _leaveCenterPos = _curve.SampleCurvePoint(LeaveCurveDist);
        Vector3 _pos100 = _curve.SampleCurvePoint(LeaveCurveDist + MIN_STEP);
        Vector3 _normal100 = Vector3.Normalize((_pos100 - _leaveCenterPos));
        Vector3 _slide100 = Vector3.Cross(Vector3.up, _normal100);
        // Cross(tangent, slide) is perpendicular to both, which is vertical for a level tangent,
        // so the rotation below yaws the leave tangent by LeaveAngle degrees to give the exit
        // direction.
        Vector3 _nx100 = Vector3.Cross(_normal100, _slide100);
        Quaternion _rot100 = Quaternion.AngleAxis(LeaveAngle, _nx100);
        Vector3 _endCrossDir = (_rot100 * _normal100);

        // 基准点对齐
        Color _oldColor = NssTools.BeginGizmoseColor(Color.green);
        Gizmos.DrawSphere(_enterCenterPos, 1);
        // Subtracting slide times the max and min lane puts these two points on opposite road
        // edges; half-width 15 gives center - 15*slide and center + 15*slide.
        Vector3 _pos010 = (_enterCenterPos - _slide000 * sEditorMaxLane);
        Vector3 _pos020 = (_enterCenterPos - _slide000 * sEditorMinLane);
        Gizmos.DrawLine(_enterCenterPos, _pos010);
        Gizmos.DrawCube(_pos010, _whiteCube);
        Gizmos.DrawLine(_enterCenterPos, _pos020);
        Gizmos.DrawCube(_pos020, _whiteCube);

        NssTools.BeginGizmoseColor(Color.red);
        Gizmos.DrawSphere(_leaveCenterPos, 1);
        Gizmos.DrawLine(_leaveCenterPos, _leaveCenterPos + _normal100 * 10);
        Gizmos.DrawSphere(_leaveCenterPos + _normal100 * 10, 0.2f);
        Vector3 _pos110 = (_leaveCenterPos - _slide100 * sEditorMaxLane);
        Vector3 _pos120 = (_leaveCenterPos - _slide100 * sEditorMinLane);
        Gizmos.DrawLine(_leaveCenterPos, _pos110);
        Gizmos.DrawCube(_pos110, _whiteCube);
        Gizmos.DrawLine(_leaveCenterPos, _pos120);
        Gizmos.DrawCube(_pos120, _whiteCube);

        NssTools.BeginGizmoseColor(Color.blue);
        Gizmos.DrawSphere(_leaveCenterPos + _endCrossDir * 10f, 0.5f);
        Gizmos.DrawLine(_leaveCenterPos, _leaveCenterPos + _endCrossDir * 10);

        Gizmos.DrawIcon(_enterCenterPos + Vector3.up * 6, "corner.png");
        NssTools.EndGizmoseColor(_oldColor);

        // Starting corners for the band chain: each _DrawEnterSegs call joins its new
        // cross-section ends to these and then overwrites them, so the four calls draw nested
        // outlines in grade order. Back corners are swapped relative to front ones because the
        // back tangent is sampled backwards, which mirrors its lateral axis.
        Vector3 _center0BL = _pos020;
        Vector3 _center0BR = _pos010;
        Vector3 _center0FL = _pos010;
        Vector3 _center0FR = _pos020;
        _DrawEnterSegs(_curve, _enterCenterPos, EnterCurveDist, ref _center0BL, ref _center0BR, ref _center0FL, ref _center0FR, PerfectCurveLen, Color.green);

        _DrawEnterSegs(_curve, _enterCenterPos, EnterCurveDist, ref _center0BL, ref _center0BR, ref _center0FL, ref _center0FR, GreatCurveLen , Color.blue);
        _DrawEnterSegs(_curve, _enterCenterPos, EnterCurveDist, ref _center0BL, ref _center0BR, ref _center0FL, ref _center0FR, NiceCurveLen, Color.yellow);
        _DrawEnterSegs(_curve, _enterCenterPos, EnterCurveDist, ref _center0BL, ref _center0BR, ref _center0FL, ref _center0FR, MissCurveLen, Color.red);
        
        Vector3 _center1BL = _pos120;
        Vector3 _center1BR = _pos110;
        Vector3 _center1FL = _pos110;
        Vector3 _center1FR = _pos120;
        // Same band chain around the leave point, in dimmed colors (every Color channel, alpha
        // included, scaled by 0.8).
        _DrawEnterSegs(_curve, _leaveCenterPos, LeaveCurveDist, ref _center1BL, ref _center1BR, ref _center1FL, ref _center1FR, PerfectCurveLen, Color.green * 0.8f);

        _DrawEnterSegs(_curve, _leaveCenterPos, LeaveCurveDist, ref _center1BL, ref _center1BR, ref _center1FL, ref _center1FR, GreatCurveLen, Color.blue * 0.8f);
        _DrawEnterSegs(_curve, _leaveCenterPos, LeaveCurveDist, ref _center1BL, ref _center1BR, ref _center1FL, ref _center1FR, NiceCurveLen, Color.yellow * 0.8f);
        _DrawEnterSegs(_curve, _leaveCenterPos, LeaveCurveDist, ref _center1BL, ref _center1BR, ref _center1FL, ref _center1FR, MissCurveLen, Color.red * 0.8f);
    }

    /// <summary>
    /// Turn rate of the bend: the angle in degrees (0 to 180) between the entry and leave tangents,
    /// divided by the curve distance between them. Example: tangents 90 degrees apart with
    /// EnterCurveDist 10 and LeaveCurveDist 55 give 90 / 45 = 2. The angle carries no turn
    /// direction, so left and right bends give the same sign. Returns 0 when no curve is available
    /// or the two distances are within 1e-5.
    /// </summary>
    public float CalcuBendRadio()
    {
        ITrackCurve _curve = _CurveInstance();
        if (_curve == null) return 0;

        Vector3 _enterCenterPos = _curve.SampleCurvePoint(EnterCurveDist);
        Vector3 _pos000 = _curve.SampleCurvePoint(EnterCurveDist + MIN_STEP);
        Vector3 _normal000 = Vector3.Normalize((_pos000 - _enterCenterPos));
        Vector3 _slide000 = Vector3.Cross(Vector3.up, _normal000);
 
        Vector3 _leaveCenterPos = _curve.SampleCurvePoint(LeaveCurveDist);
        Vector3 _pos100 = _curve.SampleCurvePoint(LeaveCurveDist + MIN_STEP);
        Vector3 _normal100 = Vector3.Normalize((_pos100 - _leaveCenterPos));
        Vector3 _slide100 = Vector3.Cross(Vector3.up, _normal100);
        Vector3 _nx100 = Vector3.Cross(_normal100, _slide100);

        float _angle = Vector3.Angle(_normal000, _normal100);
        float _distance = LeaveCurveDist - EnterCurveDist;
        if (Mathf.Abs(_distance) < 1e-05f) return 0;
        return _angle / _distance;
    }

    /// <summary>
    /// Draws one grade band around centerDist: a cross-road line curveLen behind and one curveLen
    /// ahead, each end joined to the matching corner of the previous band, then the ref corners
    /// move onto the new lines for the next call. A curveLen of 0.001 or less draws nothing and
    /// leaves the corners as they were, so the next band joins the older ones.
    /// </summary>
    protected void _DrawEnterSegs(ITrackCurve curve, Vector3 enterPos, float centerDist, 
        ref Vector3 bl, ref Vector3 br, ref Vector3 el, ref Vector3 er, float curveLen, Color _c)
    {
        Color _oldColor = NssTools.BeginGizmoseColor(_c);
        if (curveLen > 0.001f)
        {
            Vector3 _pos000 = curve.SampleCurvePoint(centerDist - (curveLen));
            // This tangent points toward smaller distances, so _slide000 is mirrored and the
            // min/max lane points behind swap sides relative to those ahead.
            Vector3 _normal000 = Vector3.Normalize((curve.SampleCurvePoint(centerDist - (curveLen) - MIN_STEP) - _pos000));
            Vector3 _pos00 = curve.SampleCurvePoint(centerDist + (curveLen));
            Vector3 _normal100 = Vector3.Normalize((curve.SampleCurvePoint(centerDist + (curveLen) + MIN_STEP) - _pos00));

            Vector3 _slide000 = Vector3.Cross(Vector3.up, _normal000);
            Vector3 _slide100 = Vector3.Cross(Vector3.up, _normal100);
            Vector3 _pos01 = (_pos000 + _slide000 * sEditorMinLane);
            Vector3 _pos02 = (_pos000 + _slide000 * sEditorMaxLane);
            Vector3 _pos03 = (_pos00 + _slide100 * sEditorMinLane);
            Vector3 _pos04 = (_pos00 + _slide100 * sEditorMaxLane);

            Gizmos.DrawLine(_pos01, _pos02);
            Gizmos.DrawLine(_pos03, _pos04);

            Gizmos.DrawLine(_pos01, bl);
            Gizmos.DrawLine(_pos03, el);
            Gizmos.DrawLine(_pos02, br);
            Gizmos.DrawLine(_pos04, er);

            bl = _pos01;
            br = _pos02;
            el = _pos03;
            er = _pos04;
        }
        // The color is restored whether or not the band was drawn.
        NssTools.EndGizmoseColor(_oldColor);
    }

    /// <summary>
    /// Returns the shared curve, first calling RefreshEditorParams when the curve is missing or
    /// either lane bound is zero; if TrackObject has no NssTrackLaneParams, the bounds stay zero
    /// and the refresh runs again on every call.
    /// </summary>
    protected ITrackCurve _CurveInstance()
    {
        bool _bNeedRefresh = false;
        if (sEditorCurve == null) _bNeedRefresh = true;
        if (Mathf.Abs(sEditorMaxLane) < float.Epsilon || Mathf.Abs(sEditorMinLane) < float.Epsilon)
            _bNeedRefresh = true;
        if (_bNeedRefresh)
            RefreshEditorParams();
        return sEditorCurve;
    }

    private Object GetTrackCurveObj()
    {
        // Looks up the scene object named TrackObject and returns the curve asset held by its
        // NssTrackCurveObj.
        Object curveObj = GameObject.Find("TrackObject").GetComponent<NssTrackCurveObj>().TrackCurveObj;
        return curveObj;
    }

    public void RefreshEditorParams()
    {
        // With an asset present, a fresh NssTrackCurveGroup builds a curve from it that replaces
        // the shared one; without an asset the previous curve is kept.
        if (GetTrackCurveObj() != null)
        {
            NssTrackCurveGroup _curveGroup = new NssTrackCurveGroup();
            sEditorCurve = _curveGroup.CreateTrackCurve(GetTrackCurveObj());
            Logger.DebugLog("NssTrackBendParams: Create Editor Curve Done!");
        }

        GameObject _nitroObj = GameObject.Find("TrackObject");
        if (_nitroObj != null)
        {
            NssTrackLaneParams _trackLaneParams = _nitroObj.GetComponent<NssTrackLaneParams>();
            if (_trackLaneParams != null)
            {
                // Reads _TotalRoadWidth directly, so it doesn't depend on NssTrackLaneParams.Init
                // having run; a width of 30 gives -15 and +15.
                sEditorMinLane = -_trackLaneParams._TotalRoadWidth * 0.5f;
                sEditorMaxLane = _trackLaneParams._TotalRoadWidth * 0.5f;
            }
        }
    }


}
