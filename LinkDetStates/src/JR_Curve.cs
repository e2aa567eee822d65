using UnityEngine;

/// <summary>
/// One segment of a spline: a position and a normal at each coefficient (0..1) and its length.
/// </summary>
[System.Serializable]
public abstract class JR_Curve
{
    /// <summary>
    /// Samples used to measure the length and to draw the segment.
    /// </summary>
    protected const int Samples = 32;

    protected float m_fLength;

    public float Length
    {
        get { return m_fLength; }
    }

    public abstract Vector3 GetWorldPostionAtCoef(float coef);

    public abstract Vector3 GetWorldNormalAtCoef(float coef);

    /// <summary>
    /// Measures the length along the segment.
    /// </summary>
    public void UpdateLength()
    {
        float length = 0f;
        Vector3 prev = GetWorldPostionAtCoef(0f);
        for (int i = 1; i <= Samples; ++i)
        {
            Vector3 p = GetWorldPostionAtCoef((float)i / Samples);
            length += Vector3.Distance(prev, p);
            prev = p;
        }
        m_fLength = length;
    }

    public void Draw()
    {
        Vector3 prev = GetWorldPostionAtCoef(0f);
        for (int i = 1; i <= Samples; ++i)
        {
            Vector3 p = GetWorldPostionAtCoef((float)i / Samples);
            Gizmos.DrawLine(prev, p);
            prev = p;
        }
    }
}
