using UnityEngine;

/// <summary>
/// Effects and sounds of a drift car: nitro, boost, collision and smoke effects, tyre marks, and
/// the engine, gear, tyre, wind and border sounds.
/// </summary>
public class NssRaceCarEffectParams : MonoBehaviour
{
    public GameObject[] N2oEffs;
    public GameObject[] RaceCarEffs;
    /// <summary>
    /// Effect by car collision type.
    /// </summary>
    public GameObject[] CollisionEffs;
    public GameObject PerfectWindAccelBufferEff;
    public GameObject PerfectCarAccelBufferEff;
    public GameObject GreatWindAccelBufferEff;
    public GameObject GoodWindAccelBufferEff;
    public GameObject SparkLEff;
    public GameObject SparkREff;
    public GameObject SmokeEff;
    public Material TyreMat;

    public bool EnableSound = true;
    public AudioClip[] EngineSound;
    public AudioClip GearSound;
    public AudioClip TireFriction;
    public AudioClip WndSound;
    public AudioClip BorderCollSound;
}
