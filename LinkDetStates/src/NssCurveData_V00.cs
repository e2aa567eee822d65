/*
 * An asset that holds a named curve as an ordered array of points.
 */
using UnityEngine;

public class NssCurveData_V00 : ScriptableObject
{
    public string CurveName = string.Empty;

    public Vector3[] CurvePoints = new Vector3[0];
}
