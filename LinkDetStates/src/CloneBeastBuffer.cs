using System;
using UnityEngine;

/// <summary>
/// Robot-form skill "clone beast": a beast copy of the robot is sent down the road. It chases
/// the nearest NPCs for BeastLifeTime seconds (ssGhostControl counts each hit as a combo), then
/// slows down until the player collects it and gets the combo paid out. The buffer ends when the
/// beast is gone.
/// </summary>
public class CloneBeastBuffer : TCarSkillBuffer
{
    [Serializable]
    public class CloneBeastAIPara
    {
        /// <summary>
        /// Speed above the player's the beast runs at while chasing.
        /// </summary>
        public float RelativeSpeed = 15.0f;
        public float TurnSpeed = 10.0f;
        public float ChaCheck_MinRelativeZ = 5.0f;
        public float ChaCheck_MaxRelativeZ = 80.0f;
        public float ChaCheck_MaxRelativeX = 20.0f;
        /// <summary>
        /// Road x range the chased NPC must be in.
        /// </summary>
        public float ChaCheck_MinX = -20.0f;
        public float chacheck_MaxX = 20.0f;
    }

    public GameObject BeastPrefab;
    public CloneBeastAIPara AIPara = new CloneBeastAIPara();
    /// <summary>
    /// Seconds the beast chases NPCs.
    /// </summary>
    public float BeastLifeTime = 6.0f;
    public float AdditionalVelocity = 0.0f;
    public Vector3 BeastColliderSize = new Vector3(3.0f, 3.0f, 6.0f);
    public ComboShowType ShowType = ComboShowType.AlwaysAbove;
    /// <summary>
    /// Where the beast appears, relative to the player.
    /// </summary>
    public Vector3 SpawnOffset = new Vector3(0f, 0f, 5.0f);
    /// <summary>
    /// Played where the beast is collected or hits a train.
    /// </summary>
    public GameObject PickEffectTemplate;
    public float PickEffectTime = 2.0f;

    private GameObject m_Beast;
    private float m_BeastBornTime;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_TCarCloneBeast; }
    }

    public override bool CanPlay(ssVehicle theVehicle)
    {
        return base.CanPlay(theVehicle) && theVehicle.bRobotForm && BeastPrefab != null && !ssGhostControl.HasGhostInstance();
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        if (!BActive && !CanPlay(TheVehicle))
        {
            return;
        }
        bool wasActive = BActive;
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (!wasActive && BActive)
        {
            // The buffer has to outlive the chase, the beast is collected after it.
            if (BufferLife < BeastLifeTime + 10.0f)
            {
                BufferLife = BeastLifeTime + 10.0f;
            }
            SpawnBeast();
        }
    }

    private void SpawnBeast()
    {
        DestroyBeastObject();
        Transform playerTrans = Target.selfTransform;
        m_Beast = Instantiate(BeastPrefab) as GameObject;
        m_Beast.transform.parent = playerTrans.parent;
        m_Beast.transform.localPosition = playerTrans.localPosition + SpawnOffset;
        m_Beast.transform.localRotation = playerTrans.localRotation;
        m_Beast.SetActiveRecursively(true);
        m_BeastBornTime = Time.time;

        ssGhostControl control = m_Beast.GetComponent<ssGhostControl>();
        if (control == null)
        {
            control = m_Beast.AddComponent<ssGhostControl>();
        }
        control.Init(AIPara, BeastLifeTime, AdditionalVelocity, BeastColliderSize, ShowType);
    }

    private void DestroyBeastObject()
    {
        if (m_Beast != null)
        {
            // Detached first, Destroy is deferred to the end of the frame.
            m_Beast.transform.parent = null;
            Destroy(m_Beast);
            m_Beast = null;
        }
    }

    /// <summary>
    /// Shows the pick effect where the beast is.
    /// </summary>
    public void PlayPickEffect(Transform beastTrans)
    {
        if (PickEffectTemplate == null || beastTrans == null || !EnableEffect)
        {
            return;
        }
        GameObject effect = Instantiate(PickEffectTemplate, beastTrans.position, beastTrans.rotation) as GameObject;
        effect.transform.parent = beastTrans.parent;
        Destroy(effect, PickEffectTime);
    }

    /// <summary>
    /// The beast is done (collected, hit a train, dropped or the robot left its form): it is
    /// removed, its time recorded, and the buffer ends.
    /// </summary>
    public void DestroyCloneBeast()
    {
        if (m_Beast != null)
        {
            GameDataStaticMgr.AddTCarCloneBeastInfo(Time.time - m_BeastBornTime);
            DestroyBeastObject();
        }
        if (BActive)
        {
            StopEffects();
        }
    }

    /// <summary>
    /// Removes the beast at once, without paying its combo (the player is possessing a car).
    /// </summary>
    public void KillBeast()
    {
        DestroyCloneBeast();
    }

    public override void StopEffects()
    {
        if (m_Beast != null)
        {
            GameDataStaticMgr.AddTCarCloneBeastInfo(Time.time - m_BeastBornTime);
            DestroyBeastObject();
        }
        base.StopEffects();
    }
}
