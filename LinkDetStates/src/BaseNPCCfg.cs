using UnityEngine;

/// <summary>
/// Shared settings of the NPC cars (loaded from a prefab): sounds, animations, effects and the
/// speed of NPCs relative to the player's car.
/// </summary>
public class BaseNPCCfg : MonoBehaviour
{
    /// <summary>
    /// Passing sounds, as names under the vehicle sound folder.
    /// </summary>
    public string[] AndioNames;
    public AnimationClip[] Animations;
    public AnimationClip[] RootAnimations;
    /// <summary>
    /// Destroy animations played when the car is thrown to the left / to the right.
    /// </summary>
    public string[] LeftDestroyAnims;
    public string[] RightDestroyAnims;
    /// <summary>
    /// NPC speed as a share of their editor speed, by the player car's top speed.
    /// </summary>
    public AnimationCurve SpeedCoefByPlayerMaxSpeed;
    public PrefabCfg[] destroyEffects;
    public BufferItem[] extraBufferItemArray;
    public GameObject gundamWing;
    public GameObject gundamWingBeHitedEff;
    public GameObject hitByLightningEff;
    public GameObject lightningBolt;
    public GameObject lightningBoltThrow;
    public GameObject tireTrack;

    /// <summary>
    /// Makes the destroy effect pools ready.
    /// </summary>
    public void Init()
    {
        if (destroyEffects == null)
        {
            return;
        }
        for (int i = 0; i < destroyEffects.Length; ++i)
        {
            if (destroyEffects[i] != null)
            {
                destroyEffects[i].Init();
            }
        }
    }

    public float GetNPCSpeedCoef(float playerMaxSpeed)
    {
        if (SpeedCoefByPlayerMaxSpeed == null || SpeedCoefByPlayerMaxSpeed.length == 0)
        {
            return 1f;
        }
        return SpeedCoefByPlayerMaxSpeed.Evaluate(playerMaxSpeed);
    }

    /// <summary>
    /// A destroy animation for the side the car is thrown to; an energy bomb throws it the
    /// strongest way, the last of the list.
    /// </summary>
    public string GetRandomAnim(bool bLeft, DestroyType type)
    {
        string[] anims = bLeft ? LeftDestroyAnims : RightDestroyAnims;
        if (anims == null || anims.Length == 0)
        {
            return string.Empty;
        }
        if (type == DestroyType.EDT_ENERGY_BOMB)
        {
            return anims[anims.Length - 1];
        }
        return anims[Random.Range(0, anims.Length)];
    }
}
