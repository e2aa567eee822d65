/*
 * Draws the points of a curve asset as a polyline. In play mode it uses a LineRenderer that Start
 * builds once, and Update applies its width and visibility from the public fields. In the editor
 * it draws yellow gizmo lines with arrow marks. Only an NssCurveData_V00 asset is drawn; any other
 * asset leaves the component idle.
 */
using UnityEngine;

public class DrawNssTrackCurve : MonoBehaviour
{
    public Object CurveAsset;
    public bool IsLineRenderer = false;
    public float Width = 0.3f;

    LineRenderer mLR = null;
    /// <summary>
    /// The last width sent to the renderer. Because it starts at 1, a Width of exactly 1 is never
    /// pushed and the renderer keeps its own width.
    /// </summary>
    float mWidth = 1;
    NssCurveData_V00 mCurveData = null;

    void Start()
    {
        mCurveData = CurveAsset as NssCurveData_V00;

        if (mCurveData == null)
        {
            return;
        }
        
        var points = mCurveData.CurvePoints;
        var lr = GetComponent<LineRenderer>();

        if (lr == null)
        {
            lr = gameObject.AddComponent<LineRenderer>();
        }

        lr.material = new Material(Shader.Find("Particles/Additive"));
        lr.material.color = Color.red;
        
        // The vertex count is set before the loop so that every index from 0 to Length-1 passed to
        // SetPosition is valid.
        lr.SetVertexCount(points.Length);

        for (int i = 0; i < points.Length; i++)
        {
            lr.SetPosition(i, points[i]);
        }

        mLR = lr;
    }

    void Update()
    {
        // The width is pushed only when it changes, so SetWidth runs once per edit and not on
        // every frame.
        if (mLR != null && Mathf.Abs(Width - mWidth) > float.Epsilon)
        {
            mLR.SetWidth(Width, Width);
            mWidth = Width;
        }

        if (mLR != null)
        {
            // This runs every frame, so toggling IsLineRenderer at runtime shows or hides the line
            // at once.
            mLR.enabled = IsLineRenderer;
        }
    }

    void OnDrawGizmos()
    {
        if (CurveAsset == null)
        {
            return;
        }

        NssCurveData_V00 curve = null;
        if (CurveAsset != null && CurveAsset is NssCurveData_V00)
        {
            curve = CurveAsset as NssCurveData_V00;
        }

        if (curve == null)
        {
            return;
        }

        Color oldColor = NssTools.BeginGizmoseColor(Color.yellow);

        for (int i = 0; i < curve.CurvePoints.Length - 1; i++)
        {
            Gizmos.DrawLine(curve.CurvePoints[i], curve.CurvePoints[i + 1]);

            // At every tenth point from index 10 on, it draws an arrowhead. For example, at i=10
            // the direction runs from point 0 to point 10, and two lines go from point 7, shifted
            // one unit to each side of it, to point 10.
            if (i % 10 == 0 && i >= 10)
            {
                Vector3 dir = curve.CurvePoints[i] - curve.CurvePoints[i - 10];
                dir.Normalize();

                Vector3 right = Vector3.Cross(dir, Vector3.up);

                Gizmos.DrawLine(curve.CurvePoints[i - 3] + right * 1, curve.CurvePoints[i]);
                Gizmos.DrawLine(curve.CurvePoints[i - 3] - right * 1, curve.CurvePoints[i]);
            }
        }

        // This gets back the colour returned by BeginGizmoseColor.
        NssTools.EndGizmoseColor(oldColor);
    }
}
