/*
 * Static helpers: numeric mappings and smoothing, angle and direction math, steering and bend sign
 * lookups, number formatting, hierarchy searches, on-screen debug text, gizmo drawing and
 * coroutine timers, plus small nested containers. Most methods stand alone and keep no state. The
 * shared state is the pair of lazily created GUIText objects behind DrawHUD and ScreenDebug, which
 * are built once and reused by later calls. LinearSmoother feeds a seven-sample window into
 * LinearSmooth7. RotateTo uses CalcuDirDotAngle and IsZero to decide whether rotation remains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;


public class NssTools
{
    public const float HALF_COEF = 0.5f;
    public const float DUAL_COEF = 2.0f;
    public const float SMALL_VALUE_3 = 0.001f;
    public const float SMALL_VALUE_4 = 0.0001f;
    public const float SMALL_VALUE_5 = 0.00001f;
    public const float SMALL_VALUE_6 = 0.000001f;
    public const float LARGE_VALUE = 99999.0f;


    public static string NEW_LINE = System.Environment.NewLine;

    /// <summary>
    /// Passes a copy by ref, so nothing the converter does to its argument reaches the caller's
    /// array.
    /// </summary>
    public static string Bytes2String(byte[] bs)
    {
        byte[] copy_bs = new byte[bs.Length];
        Array.Copy(bs, copy_bs, bs.Length);
        string str = StringUtility.UTF8BytesToString(ref copy_bs);
        return str;
    }

    public static int LayerToMask(int layer)
    {
        // Mask with only the given layer's bit set, e.g. layer 8 gives 256.
        return (1 << layer);
    }

    /// <summary>
    /// A vSyncCount of 2 gives 30; 0, 1 and any other value give 60.
    /// </summary>
    public static int GetFixedFrameRate()
    {
        switch (QualitySettings.vSyncCount)
        {
            case 0:
                return 60;
            case 1:
                return 60;
            case 2:
                return 30;
            default:
                return 60;
        }
    }

    /// <summary>
    /// Recurses depth-first and sets each child before its parent, so the whole subtree ends in the
    /// same state.
    /// </summary>
    public static void SetGameObjectActive(Transform root, bool active)
    {
        int childCount = root.GetChildCount();
        for (int i = 0; i < childCount; i++)
        {
            Transform child = root.GetChild(i);
            SetGameObjectActive(child, active);
        }

        root.gameObject.active = active;
    }

    public static Vector3 EULERZ2Y = new Vector3(-90, 0, 0);
    public static Quaternion Z2YUPQuat = Quaternion.Euler(EULERZ2Y);

    /// <summary>
    /// Slerps from toward to by the fraction speed, writing the new rotation back into from and the
    /// step taken into outDeltaRot. Returns true while the forward directions still differ by more
    /// than IsZero allows, measured in degrees. Once they match, the step is not reported,
    /// outDeltaRot stays identity and the result is false.
    /// </summary>
    public static bool RotateTo(ref Quaternion from, Quaternion to, float speed, out Quaternion outDeltaRot)
    {
        outDeltaRot = Quaternion.identity;
        Quaternion new_from = Quaternion.Slerp(from, to, speed);
        Quaternion delta_from = Quaternion.Inverse(from) * new_from;
        from = new_from;

        Vector3 from_dir = from * Vector3.forward;
        Vector3 to_dir = to * Vector3.forward;
        if (!IsZero(CalcuDirDotAngle(from_dir, to_dir)))
        {
            outDeltaRot = delta_from;
            return true;
        }

        return false;
    }


    public static string GetFilename(string fullpath)
    {
        // Backslashes become slashes so both separators count. With no separator, LastIndexOf
        // gives -1 and the whole string is returned; "a\b/c.txt" gives "c.txt".
        string str = fullpath.Replace("\\", "/");
        str = str.Substring(str.LastIndexOf("/") + 1);
        return str;
    }

    /// <summary>
    /// Copies into a new array, so the result is separate from any array the caller passed
    /// directly.
    /// </summary>
    public static T[] ToArray<T>(params T[] _params)
    {
        T[] retArray = new T[_params.Length];
        for (int i = 0; i < _params.Length; i++)
        {
            retArray[i] = _params[i];
        }

        return retArray;
    }


    /// <summary>
    /// Keeps the last seven inputs and outputs the final entry of LinearSmooth7 over that window.
    /// </summary>
    public class LinearSmoother
    {
        private Queue<float> mValueQueue = new Queue<float>();
        private double[] mValIn = new double[7];
        private double[] mValOut = new double[7];
        public LinearSmoother()
        {
        }

        public void Clear()
        {
            mValueQueue.Clear();
        }

        public void SmoothValue(float fIn, ref float fOut)
        {
            // Every input enters the window, even those returned unsmoothed below, so the history
            // stays continuous.
            mValueQueue.Enqueue(fIn);
            if (mValueQueue.Count > 7)
            {
                mValueQueue.Dequeue();
            }

            // Near-zero inputs pass straight through, as do the first six samples until the window
            // is full.
            if (Mathf.Abs(fIn) < SMALL_VALUE_4)
            {
                fOut = fIn;
                return;
            }

            if (mValueQueue.Count < 7)
            {
                fOut = fIn;
                return;
            }
            int index = 0;
            // Queue enumeration runs oldest to newest, so mValIn[6] is the latest sample.
            foreach (float oneF in mValueQueue)
            {
                mValIn[index] = oneF;
                index++;
            }

            LinearSmooth7(mValIn, mValOut, 7);
            fOut = (float)(mValOut[6]);
        }

    }


    /// <summary>
    /// Interior points are plain seven-sample means, and the first and last three use weighted sums
    /// that reproduce a straight line exactly. For example, inputs 0..6 give _out[6] =
    /// (78+50+28+12+2-2)/28 = 6. An N below 7 copies the input, and N must not exceed either
    /// array's length.
    /// </summary>
    public static void LinearSmooth7(double[] _in, double[] _out, int N)
    {
        if (N < 7)
        {
            for (int i = 0; i <= N - 1; i++)
            {
                _out[i] = _in[i];
            }
        }
        else
        {
            _out[0] = (13.0 * _in[0] + 10.0 * _in[1] + 7.0 * _in[2] + 4.0 * _in[3] + 1.0 * _in[4] - 2.0 * _in[5] - 5.0 * _in[6]) / 28.0;
            _out[1] = (5.0 * _in[0] + 4.0 * _in[1] + 3.0 * _in[2] + 2.0 * _in[3] + 1.0 * _in[4] - 1.0 * _in[6]) / 14.0;
            _out[2] = (7.0 * _in[0] + 6.0 * _in[1] + 5.0 * _in[2] + 4.0 * _in[3] + 3.0 * _in[4] + 2.0 * _in[5] + 1.0 * _in[6]) / 28.0;
            for (int i = 3; i <= N - 4; i++)
            {
                _out[i] = (_in[i - 3] + _in[i - 2] + _in[i - 1] + _in[i] + _in[i + 1] + _in[i + 2] + _in[i + 3]) / 7.0;
            }

            _out[N - 3] = (7.0 * _in[N - 1] + 6.0 * _in[N - 2] + 5.0 * _in[N - 3] + 4.0 * _in[N - 4] + 3.0 * _in[N - 5] + 2.0 * _in[N - 6] + 1.0 * _in[N - 7]) / 28.0;
            _out[N - 2] = (5.0 * _in[N - 1] + 4.0 * _in[N - 2] + 3.0 * _in[N - 3] + 2.0 * _in[N - 4] + 1.0 * _in[N - 5] - 1.0 * _in[N - 7]) / 14.0;
            _out[N - 1] = (13.0 * _in[N - 1] + 10.0 * _in[N - 2] + 7.0 * _in[N - 3] + 4.0 * _in[N - 4] + 1.0 * _in[N - 5] - 2.0 * _in[N - 6] - 5.0 * _in[N - 7]) / 28.0;
        }
    }



    public static float GetCosMapping(float v, float rangv)
    {
        float retFloat = 0;
        float absRangv = Mathf.Abs(rangv);
        // Clamping makes the result fall from 1 at v = 0 to 0 at v = |rangv| and stay flat beyond
        // that.
        float clamp_v = Mathf.Clamp(v, 0, absRangv);
        // The argument spans 0 to PI/2 radians as v goes from 0 to |rangv|, so the result stays in
        // the first quarter period; rangv of zero divides by zero.
        float calcuV = clamp_v * Mathf.PI / (DUAL_COEF * absRangv);
        retFloat = Mathf.Cos(calcuV);
        return retFloat;
    }

    /// <summary>
    /// Mirror of GetCosMapping: rises from 0 at v = 0 to 1 at v = |rangv| and is flat outside that
    /// range.
    /// </summary>
    public static float GetSinMapping(float v, float rangv)
    {
        float retFloat = 0;
        float absRangv = Mathf.Abs(rangv);
        float clamp_v = Mathf.Clamp(v, 0, absRangv);
        float calcuV = clamp_v * Mathf.PI / (DUAL_COEF * absRangv);
        retFloat = Mathf.Sin(calcuV);
        return retFloat;
    }

    /// <summary>
    /// Reads the member name from a lambda such as x =&gt; x.Speed. When the member is a value type
    /// returned as object, the body is a Convert node, so its operand is unwrapped first. Any other
    /// body shape throws InvalidCastException.
    /// </summary>
    public static string GetPropertyName<P, T>(Expression<Func<P, T>> expression)
    {
        if (expression.Body is UnaryExpression)
        {
            var ubody = (UnaryExpression)expression.Body;
            if (ubody.NodeType == ExpressionType.Convert)
            {
                var body = ubody.Operand;
                var expr = (MemberExpression)body;
                return expr.Member.Name;
            }
        }
        var _body = (MemberExpression)expression.Body;
        return _body.Member.Name;
    }


    public static bool IsVecSameDir(Vector3 v1, Vector3 v2)
    {
        // Needs a strictly positive dot of the unit vectors: perpendicular, opposite or
        // zero-length input gives false.
        return Vector3.Dot(Vector3.Normalize(v1), Vector3.Normalize(v2)) > 0;
    }

    public static bool IsEnabled(Array _array)
    {
        return _array != null && _array.Length != 0;
    }

    /// <summary>
    /// Half sine hump over the clamped input: 0 at 0 and at 1, peaking at 1 for 0.5.
    /// </summary>
    public static float Sin010(float coef01)
    {
        return Mathf.Clamp01(Mathf.Sin(Mathf.PI * Mathf.Clamp01(coef01)));
    }

    /// <summary>
    /// Quarter sine rising from 0 to 1 over [0,1], shifted by offset and clamped back into [0,1].
    /// </summary>
    public static float Sin01(float coef01, float offset)
    {
        return Mathf.Clamp01(Mathf.Sin(Mathf.PI * HALF_COEF * Mathf.Clamp01(coef01)) + offset);
    }

    public static float Sin01(float coef01)
    {
        return Mathf.Sin(Mathf.PI * HALF_COEF * Mathf.Clamp01(coef01));
    }

    /// <summary>
    /// Falls from 1 at 0 to 0 at 1 over the clamped input.
    /// </summary>
    public static float Cos01(float coef01)
    {
        return Mathf.Cos(Mathf.PI * HALF_COEF * Mathf.Clamp01(coef01));
    }

    /// <summary>
    /// Returns the excess of X beyond the band [-Y, Y], or 0 inside it.
    /// </summary>
    public static float Sign(float X, float Y)
    {
        // For example, with Y 3, X 5 gives 2, X -5 gives -2 and X 1 gives 0.
        if (X > Y)
            return X - Y;
        else if ((X < -Y))
            return X + Y;
        else
            return 0;
    }


    /// <summary>
    /// Left maps to -1, right to 1 and anything else to 0, the same convention GetBendSign uses for
    /// bends.
    /// </summary>
    public static int GetSteerDirSign(VehicleSteerDir d)
    {
        int sign = 0;
        if (d == VehicleSteerDir.SteerLeft)
            sign = -1;
        else if (d == VehicleSteerDir.SteerRight)
            sign = 1;
        return sign;
    }

    public static float GetBendSign(TrackBendDir bendDir)
    {
        if (bendDir == TrackBendDir.Left)
            return -1;
        else if (bendDir == TrackBendDir.Right)
            return 1;
        return 0;
    }

    /// <summary>
    /// Only the two steer directions have an opposite; any other value sets oppDir to None and
    /// returns false.
    /// </summary>
    public static bool GetOppSteerDir(VehicleSteerDir d, ref VehicleSteerDir oppDir)
    {
        if (d == VehicleSteerDir.SteerLeft)
        {
            oppDir = VehicleSteerDir.SteerRight;
            return true;
        }
        else if (d == VehicleSteerDir.SteerRight)
        {
            oppDir = VehicleSteerDir.SteerLeft;
            return true;
        }
        oppDir = VehicleSteerDir.None;
        return false;
    }

    /// <summary>
    /// True only when the steer matches the bend's side; a None on either side never matches.
    /// </summary>
    public static bool IsBendSteeringOK(VehicleSteerDir sd, TrackBendDir bd)
    {
        if (bd == TrackBendDir.Left && sd == VehicleSteerDir.SteerLeft)
            return true;
        if (bd == TrackBendDir.Right && sd == VehicleSteerDir.SteerRight)
            return true;
        return false;
    }

    /// <summary>
    /// Fractional part with the input's sign, e.g. 2.75 gives 0.75 and -2.75 gives -0.75.
    /// </summary>
    public static float ClipDecimalParts(float _f)
    {
        float retFloat = _f;
        if (retFloat > 0)
        {
            float floorFloat = Mathf.Floor(retFloat);
            return retFloat - floorFloat;
        }
        else if (retFloat < 0)
        {
            float ceilFloat = Mathf.Ceil(retFloat);
            return (retFloat - ceilFloat);
        }
        return 0;
    }

    /// <summary>
    /// Signed step in radians from A1 to A2, wrapped once; e.g. A1 0.1 and A2 6.2 give 6.1 - 2π ≈
    /// -0.18. A single wrap fully handles differences within (-3π, 3π).
    /// </summary>
    public static float FindDeltaAngle(float A1, float A2)
    {
        float fDelta = 0.0f;
        fDelta = A2 - A1;
        if (fDelta > Mathf.PI)
        {
            fDelta -= 2 * Mathf.PI;
        }
        else if (fDelta < -Mathf.PI)
        {
            fDelta += 2 * Mathf.PI;
        }

        return fDelta;
    }

    public static int[] GetEnumVals(Type t)
    {
        Array valArray = Enum.GetValues(t);
        int[] intArray = new int[valArray.Length];
        int idx = 0;
        // Unboxing to int requires an enum whose underlying type is int; any other type throws
        // InvalidCastException.
        foreach (int val in valArray)
        {
            intArray[idx] = val;
            idx++;
        }
        return intArray;
    }

    /// <summary>
    /// Arguments are fractions of the screen, e.g. x 0.5 on a 1920-pixel-wide screen gives 960.
    /// </summary>
    public static void GetScreenRect(float x, float y, float w, float h, ref Rect outRect)
    {
        outRect.Set(Screen.width * x, Screen.height * y, Screen.width * w, Screen.height * h);
    }


    public delegate void TimerProc(object _params);
    public static void SetTimer(MonoBehaviour _hoster, float _time, bool _loop, object _params, TimerProc _proc)
    {
        _hoster.StartCoroutine(_CoSetTimer(_time, _loop, _params, _proc));
    }

    /// <summary>
    /// A zero time calls _proc once immediately and stops, even with _loop set. Otherwise each call
    /// follows a wait, repeating while _loop is true. The coroutine runs on _hoster and ends when
    /// that behaviour's coroutines stop.
    /// </summary>
    protected static IEnumerator _CoSetTimer(float _time, bool _loop, object _params, TimerProc _proc)
    {
        if (Mathf.Abs(_time) < float.Epsilon)
        {
            _proc(_params);
            yield break;
        }

        do
        {
            yield return new WaitForSeconds(_time);
            _proc(_params);
        }
        while (_loop);
    }

    /// <summary>
    /// Linear scan for the element nearest val, where ties keep the earliest index. An empty array
    /// or a NaN val leaves outIndex unchanged and returns false.
    /// </summary>
    public static bool FindClosetValue(float[] arr, float val, ref int outIndex)
    {
        float minOffset = float.MaxValue;
        int matchIndex = -1;
        for (int i = 0; i < arr.Length; i++)
        {
            float offset = Mathf.Abs(val - arr[i]);
            if (offset < minOffset)
            {
                minOffset = offset;
                matchIndex = i;
            }
        }

        if (matchIndex != -1)
        {
            outIndex = matchIndex;
            return true;
        }

        return false;
    }



    public static void PhyAssetLogCallback(string str)
    {
        Debug.Log("[PhyAssetLog]:" + str);
    }

    /// <summary>
    /// Walking up pushes t first and the root last, so popping builds the path root-first, e.g.
    /// "/Root/Car/Wheel".
    /// </summary>
    public static string GetTransformPath(Transform t)
    {
        string retStr = string.Empty;
        Stack<Transform> ts = new Stack<Transform>();
        _GetTransformPath(t, ts);
        while (ts.Count != 0)
        {
            Transform tmp = ts.Pop();
            retStr += "/" + tmp.name;
        }
        return retStr;
    }

    protected static void _GetTransformPath(Transform t, Stack<Transform> ts)
    {
        ts.Push(t);
        if (t.parent != null)
        {
            _GetTransformPath(t.parent, ts);
        }
    }


    /// <summary>
    /// Position is applied only when the text object is first created; later x and y are ignored.
    /// </summary>
    private static GUIText sHUDText = null;
    public static void DrawHUD(string str, float x, float y)
    {
        if (sHUDText == null)
        {
            GameObject obj = new GameObject("DrawHUDObj");
            sHUDText = obj.AddComponent<GUIText>();
            sHUDText.fontSize = 20;
            obj.transform.position = new Vector3(x, y, 0.0f);
        }

        if (sHUDText != null)
        {
            sHUDText.text = str;
        }
    }

    public static string FormatF2(float f)
    {
        return string.Format("{0:F2}", f);
    }

    public static string FormatF(float f, int d)
    {
        // Builds a format string such as "{0:F3}" for d = 3.
        return string.Format("{0:F" + d.ToString() + "}", f);
    }

    public static string FormatVec3(Vector3 v)
    {
        return NssTools.FormatVec3(v, 2);
    }

    /// <summary>
    /// Every component, including the last, is followed by a newline.
    /// </summary>
    public static string FormatVec3(Vector3 v, int d)
    {
        string str = NssTools.FormatF(v.x, d) + Environment.NewLine
             + NssTools.FormatF(v.y, d) + Environment.NewLine
             + NssTools.FormatF(v.z, d) + Environment.NewLine;
        return str;
    }

    /// <summary>
    /// Floats are shown with two decimals and other objects through ToString, so a null entry
    /// throws.
    /// </summary>
    public static void ScreenDebugs(params object[] fs)
    {
        string str = string.Empty;
        foreach (object o in fs)
        {
            if (o is float)
            {
                float f = (float)o;
                str += NssTools.FormatF2(f) + NEW_LINE;
            }
            else
            {
                str += o.ToString() + NEW_LINE;
            }
        }
        ScreenDebug(str);
    }

    public static void ScreenDebugsL(params object[] fs)
    {
        string str = string.Empty;
        foreach (object o in fs)
        {
            str += o.ToString() + NEW_LINE;
        }
        ScreenDebug(str);
    }

    public static void ScreenDebugF2(params float[] fs)
    {
        string str = string.Empty;
        foreach (float f in fs)
        {
            str += NssTools.FormatF2(f) + NEW_LINE;
        }
        ScreenDebug(str);
    }

    private static GUIText sDebugText = null;
    private static Queue<string> sDebugTextQueue = new Queue<string>();
    public static void ScreenDebug(string str)
    {
        ScreenDebug(str, new Vector2(0.7f, 0.7f));
    }

    public static void ScreenDebug(string str, float x)
    {
        ScreenDebug(str, new Vector2(x, 0.7f));
    }

    /// <summary>
    /// The DebugText object is looked up by name once and then cached. screenPos is applied only
    /// when the object is created here, so an existing object keeps its own position. Each call
    /// replaces the text rather than appending to it.
    /// </summary>
    public static void ScreenDebug(string str, Vector2 screenPos)
    {
        if (sDebugText == null)
        {
            GameObject obj = GameObject.Find("DebugText");
            if (obj == null)
            {
                obj = new GameObject("DebugText");
                sDebugText = obj.AddComponent<GUIText>();
                sDebugText.fontSize = 40;
                obj.transform.position = new Vector3(screenPos.x, screenPos.y, 0.0f);
            }
            else
            {
                sDebugText = obj.guiText;
            }
        }

        if (sDebugText != null)
        {
            sDebugText.text = str;
        }
    }

    /// <summary>
    /// Rounds up to d decimals, e.g. 1.231 with d 2 gives ceil(123.1)/100 = 1.24; negative values
    /// move toward zero.
    /// </summary>
    public static float FractionClip(float f, int d)
    {
        float pow10 = Mathf.Pow(10.0f, d);
        float retFloat = Mathf.Ceil(f * pow10) / pow10;
        return retFloat;
    }

    /// <summary>
    /// Floors each component to d decimals, so negatives move away from zero, e.g. -1.231 with d 2
    /// gives -1.24.
    /// </summary>
    public static Vector3 FloorVec3(Vector3 v, int d)
    {
        float pow10 = Mathf.Pow(10.0f, d);
        float x = Mathf.Floor(v.x * pow10) / pow10;
        float y = Mathf.Floor(v.y * pow10) / pow10;
        float z = Mathf.Floor(v.z * pow10) / pow10;
        Vector3 retV = Vector3.zero;
        retV.Set(x, y, z);
        return retV;
    }

    /// <summary>
    /// Time of the first key, or 0 for a curve without keys.
    /// </summary>
    public static float GetAnimationCurveStart(AnimationCurve curve)
    {
        if (curve.length == 0)
            return 0;
        return curve.keys[0].time;
    }

    /// <summary>
    /// Time of the last key, or 0 for a curve without keys.
    /// </summary>
    public static float GetAnimationCurveLength(AnimationCurve curve)
    {
        if (curve.length == 0)
            return 0;
        return curve.keys[curve.length - 1].time;
    }

    /// <summary>
    /// A curve with no keys returns float.MinValue.
    /// </summary>
    public static float GetAnimationCurveMaxVal(AnimationCurve curve)
    {
        float maxVal = float.MinValue;
        for (int i = 0; i < curve.keys.Length; i++)
        {
            if (curve.keys[i].value > maxVal)
            {
                maxVal = curve.keys[i].value;
            }
        }
        return maxVal;
    }

    public static bool IsMobileGame()
    {
        return Application.platform == RuntimePlatform.Android
             || Application.platform == RuntimePlatform.IPhonePlayer;
    }

    /// <summary>
    /// Tolerance 1e-5; RotateTo applies it to angles in degrees.
    /// </summary>
    public static bool IsZero(float f)
    {
        return (Mathf.Abs(f) < SMALL_VALUE_5);
    }

    public static bool IsIntNumberString(string strInput)
    {
        int i = 0;
        return Int32.TryParse(strInput, out i);
    }

    public static Vector3 MappingOnDir(Vector3 vSrc, Vector3 mappingDir)
    {
        float cosVal = Vector3.Dot(Vector3.Normalize(vSrc), Vector3.Normalize(mappingDir));
        return cosVal * vSrc;
    }

    /// <summary>
    /// Returns the previous color so the caller can hand it to EndGizmoseColor after drawing.
    /// </summary>
    public static Color BeginGizmoseColor(Color newColor)
    {
        Color bakColor = Gizmos.color;
        Gizmos.color = newColor;
        return bakColor;
    }

    public static void EndGizmoseColor(Color oldColor)
    {
        Gizmos.color = oldColor;
    }

    /// <summary>
    /// Splits the time into minutes, seconds and the fractional second times 60, each padded to two
    /// digits, with minutes capped at 60; e.g. 125.5 gives "02:05:30".
    /// </summary>
    public static string GetDeltaMinuteString(float deltaSecond)
    {
        float time = deltaSecond;
        int sec = (int)(time);
        float remainSecond = (time - sec);
        int msec = (int)(remainSecond * 60);

        int sec2min = sec % 60;

        int min = (sec - sec2min) / 60;
        if (min > 60)
        {
            min = 60;
        }

        string msecStr = (msec < 10) ? ("0" + msec.ToString()) : msec.ToString();
        string sec2minStr = (sec2min < 10) ? ("0" + sec2min.ToString()) : sec2min.ToString();
        string minStr = (min < 10) ? ("0" + min.ToString()) : min.ToString();
        string retStr = minStr + ":" + sec2minStr + ":" + msecStr;

        return retStr;
    }

    /// <summary>
    /// Clamping the dot keeps Acos within its domain when rounding drifts past ±1; the result is in
    /// degrees, from 0 to 180.
    /// </summary>
    public static float CalcuDirDotAngle(Vector3 dir0, Vector3 dir1)
    {
        float angle = 0.0f;
        angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(Vector3.Normalize(dir0), Vector3.Normalize(dir1)), -1.0f, 1.0f)) * Mathf.Rad2Deg;
        return angle;
    }

    /// <summary>
    /// Returns 1, -1, or 0 when the dot's magnitude is within 1e-5.
    /// </summary>
    public static float CalcuDirDotSign(Vector3 v, Vector3 axis)
    {
        float dotFloat = Vector3.Dot(v, axis);
        float absDot = Mathf.Abs(dotFloat);
        if (absDot > SMALL_VALUE_5)
        {
            dotFloat /= absDot;  //计算出sign
        }
        else
        {
            dotFloat = 0.0f;
        }

        return dotFloat;
    }

    /// <summary>
    /// Angle in degrees between the rotations that turn forward onto each direction.
    /// </summary>
    public static float CalcuDirRotAngle(Vector3 dir0, Vector3 dir1)
    {
        Quaternion v0Quat = Quaternion.FromToRotation(Vector3.forward, dir0);
        Quaternion v1Quat = Quaternion.FromToRotation(Vector3.forward, dir1);

        return Quaternion.Angle(v0Quat, v1Quat);
    }

    /// <summary>
    /// The closure caches the found object and searches again on later calls while the cache
    /// compares equal to null, including after the object is destroyed.
    /// </summary>
    public static Func<GameObject> Cl_FindGameObject(string goName)
    {
        GameObject rec = null;
        Func<GameObject> func = delegate
        {
            if (rec == null)
            {
                rec = GameObject.Find(goName);
            }
            return rec;
        };
        return func;
    }

    /// <summary>
    /// Checks all direct children before descending, then recurses into each child in order.
    /// parentGo itself is never matched, and null means no match.
    /// </summary>
    public static GameObject FindSubGameObject(GameObject parentGo, string name)
    {
        GameObject retGO = null;
        Transform parentTrans = parentGo.GetComponent<Transform>();
        for (int i = 0; i < parentTrans.childCount; i++)
        {
            Transform child = parentTrans.GetChild(i);
            if (child.name == name)
            {
                return child.gameObject;
            }
        }

        for (int i = 0; i < parentTrans.childCount; i++)
        {
            Transform child = parentTrans.GetChild(i);
            retGO = FindSubGameObject(child.gameObject, name);
            if (retGO != null)
            {
                break;
            }
        }

        return retGO;
    }

    /// <summary>
    /// Sets the root before its children, recursing through the whole hierarchy.
    /// </summary>
    public static void SetGameObjectLayerRec(Transform root, int layer)
    {
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; i++)
        {
            SetGameObjectLayerRec(root.GetChild(i), layer);
        }
    }


    /// <summary>
    /// Draws a wheel outline whose axle is the local x axis, rotated by wheelRot and offset by
    /// wheelPos. There are 36 iterations, each adding four lines that form a quad between the two
    /// rims at neighbouring angles. The gizmo color is restored at the end.
    /// </summary>
    public static void DebugDrawWheelCircle(Vector3 wheelPos, Quaternion wheelRot,
        float radius, float width, Color _color)
    {
        Color bakColor = Gizmos.color;
        Gizmos.color = _color;
        float sinVal = 0.0f;
        float radians = 0.01743584f;
        float halfWidth = width * 0.5f;
        Vector3 cyRelMinPos = Vector3.zero;
        Vector3 cyRelMaxPos = Vector3.zero;
        Vector3 cyMinPos = Vector3.zero;
        Vector3 cyMaxPos = Vector3.zero;

        for (int i = 0; i < 360; i += 10)
        {

            cyRelMinPos.Set(-halfWidth, radius * Mathf.Cos(sinVal), radius * Mathf.Sin(sinVal));
            cyRelMinPos = wheelRot * cyRelMinPos;
            cyMinPos = wheelPos + cyRelMinPos;

            cyRelMaxPos.Set(halfWidth, radius * Mathf.Cos(sinVal), radius * Mathf.Sin(sinVal));
            cyRelMaxPos = wheelRot * cyRelMaxPos;
            cyMaxPos = wheelPos + cyRelMaxPos;

            sinVal += radians * 10;
            Vector3 cyRelMinNext = Vector3.zero;
            Vector3 cyRelMaxNext = Vector3.zero;

            cyRelMinNext.Set(-halfWidth, radius * Mathf.Cos(sinVal), radius * Mathf.Sin(sinVal));
            cyRelMinNext = wheelRot * cyRelMinNext;
            cyRelMinNext = wheelPos + cyRelMinNext;

            cyRelMaxNext.Set(halfWidth, radius * Mathf.Cos(sinVal), radius * Mathf.Sin(sinVal));
            cyRelMaxNext = wheelRot * cyRelMaxNext;
            cyRelMaxNext = wheelPos + cyRelMaxNext;

            Gizmos.DrawLine(cyMinPos, cyMaxPos);
            Gizmos.DrawLine(cyRelMinNext, cyRelMaxNext);
            Gizmos.DrawLine(cyMinPos, cyRelMinNext);
            Gizmos.DrawLine(cyMaxPos, cyRelMaxNext);
        }
        Gizmos.color = bakColor;
    }

    /// <summary>
    /// Checks the object itself first, then its children.
    /// </summary>
    public static T GetComponentInHierarchy<T>(GameObject o) where T : Component
    {
        T temp = o.GetComponent<T>();
        if (temp == null)
        {
            temp = o.GetComponentInChildren<T>();
        }

        return temp;
    }

    public static bool DebugButton(string text, float screenW, float screenH)
    {
        return GUILayout.Button(text,
            GUILayout.Width(Screen.width * screenW), GUILayout.Height(Screen.height * screenH));
    }

    /// <summary>
    /// Wraps Mathf.SmoothDamp; when smoothTime or deltaTime is 1e-5 or less it returns current with
    /// zero velocity. outVelocity carries the returned value, not a speed.
    /// </summary>
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
    {
        float retF = current;
        float outVelocity = 0.0f;
        float oldVelocity = currentVelocity;

        if (smoothTime > NssTools.SMALL_VALUE_5
            && deltaTime > NssTools.SMALL_VALUE_5)
        {
            float tmpV = Mathf.SmoothDamp(current, target,
                ref oldVelocity, smoothTime, maxSpeed, deltaTime);
            if (float.IsNaN(tmpV) || float.IsNaN(oldVelocity))
            {
                tmpV = current;
                currentVelocity = 0;
            }
            else
            {
                outVelocity = tmpV;
                currentVelocity = oldVelocity;
            }
        }
        else
        {
            outVelocity = current;
            currentVelocity = 0;
        }

        return outVelocity;
    }

    public enum TimerState
    {
        None,
        Passing,
        PassEnd,
    }

    public class TPair<T1, T2> where T1 : class where T2 : class
    {
        public T1 first;
        public T2 second;
    }

    /// <summary>
    /// Queue that also remembers the last value enqueued. Tail keeps returning that value after it
    /// is dequeued or Clear is called, and returns default(T) before any Enqueue.
    /// </summary>
    public class TQueue<T> : IEnumerable
    {
        private Queue<T> mQueue = new Queue<T>();
        private T mTail = default(T);

        public void Enqueue(T t)
        {
            mQueue.Enqueue(t);
            mTail = t;
        }
        public T Dequeue()
        {
            return mQueue.Dequeue();
        }
        public T Peek()
        {
            return mQueue.Peek();
        }
        public T Tail()
        {
            return mTail;
        }

        /// <summary>
        /// Enumerates the inner queue from oldest to newest.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return mQueue.GetEnumerator();
        }
        public int Count
        {
            get
            {
                return mQueue.Count;
            }
        }
        public void Clear()
        {
            mQueue.Clear();
        }
    }
}
