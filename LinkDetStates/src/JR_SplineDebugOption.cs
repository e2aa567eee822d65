using UnityEngine;

/// <summary>
/// Inspector data: how a spline and its handles are drawn in the editor.
/// </summary>
[System.Serializable]
public class JR_SplineDebugOption
{
    public bool m_bDrawDebug = true;
    public Color m_mainColor = Color.white;
    public float m_gizmoScale = 1f;
    public float m_sphereScale = 1f;
}
