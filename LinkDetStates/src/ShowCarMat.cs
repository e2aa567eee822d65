using UnityEngine;

/// <summary>
/// Put on a garage car: the materials it is drawn with while its upgrade effect plays.
/// </summary>
public class ShowCarMat : MonoBehaviour
{
    public Material[] mats;
}
