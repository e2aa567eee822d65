using UnityEngine;

/// <summary>
/// A cubic Bezier spline segment from node p0 to p1 with their handles; the normal blends from
/// the first node's normal to the second's.
/// </summary>
[System.Serializable]
public class JR_CurveBezier : JR_Curve
{
    public Vector3 m_p0;
    public Vector3 m_h0;
    public Vector3 m_p1;
    public Vector3 m_h1;
    public Vector3 m_n0;
    public Vector3 m_n1;

    public JR_CurveBezier(Vector3 p0, Vector3 handle0, Vector3 p1, Vector3 handle1, Vector3 normal0, Vector3 normal1)
    {
        m_p0 = p0;
        m_h0 = handle0;
        m_p1 = p1;
        m_h1 = handle1;
        m_n0 = normal0;
        m_n1 = normal1;
    }

    public override Vector3 GetWorldPostionAtCoef(float coef)
    {
        float t = Mathf.Clamp01(coef);
        float u = 1f - t;
        return u * u * u * m_p0 + 3f * u * u * t * m_h0 + 3f * u * t * t * m_h1 + t * t * t * m_p1;
    }

    public override Vector3 GetWorldNormalAtCoef(float coef)
    {
        return Vector3.Slerp(m_n0, m_n1, Mathf.Clamp01(coef)).normalized;
    }
}
