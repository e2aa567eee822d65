using UnityEngine;

/// <summary>
/// Animation clips of a drift car's chassis.
/// </summary>
public class NssRaceCarAnimParams : MonoBehaviour
{
    public AnimationClip[] RaceCarAnims;
}
