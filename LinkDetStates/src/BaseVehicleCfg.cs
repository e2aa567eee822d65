using UnityEngine;

/// <summary>
/// Settings of the player's car kept on its prefab: sounds, animations, effect templates, relay
/// and boss battle timings, and the buffers the car brings.
/// </summary>
public class BaseVehicleCfg : MonoBehaviour
{
    public string[] AndioNames;
    public AnimationClip[] Animations;
    public AnimationClip[] RootAnimations;

    public string BurnoutEffectPath;
    public float BurnoutLastTime = 1f;
    public string StartShakingEffectPath;
    public float startDelayTime;
    public float startLifeTime = 1f;

    public GameObject energyBarTemplate;
    public GameObject TransformEnergyBarTemplate;
    public GameObject protectedEffectTemplate;
    public GameObject protectedEffectBreakTemplate;
    public GameObject bossBattleDestroyEffect;
    public GameObject CarRelayEffect;
    public GameObject ItemTimeReachedEffectTemplate;
    public float ItemTimeReachedClearRadius = 10f;
    public GameObject irCollisionEffectLeft;
    public GameObject irCollisionEffectRight;
    public GameObject[] trafficCollisionEffect;
    public GameObject ghostRider;
    public GameObject gundamWing;
    public GameObject gundamWingBeHitedEff;
    public GameObject hitByLightningEff;
    public GameObject lightningBolt;
    public GameObject lightningBoltThrow;
    public GameObject tireTrack;

    // Friend relay.
    public float friendAccelerate;
    public AudioClip friendRelayAudio;
    public GameObject friendRelayEffectNormal;
    public GameObject friendRelayEffectBoss;
    public float myAccNormal;
    public float myAccBoss;
    public float changeDelayNormal = 1f;
    public float changeDelayBoss = 1f;

    /// <summary>
    /// tCarBufferItemArray exists only on the player's car config. extraBufferItemArray is also on
    /// the NPC config.
    /// </summary>
    public BufferItem[] extraBufferItemArray;
    public BufferItem[] tCarBufferItemArray;
}
