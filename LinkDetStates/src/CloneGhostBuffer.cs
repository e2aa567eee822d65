using System;
using UnityEngine;

/// <summary>
/// CLONE ghost: while active, up to MaxAICarNum ghost copies of the player's car run beside the
/// player (left and right channel in turn), chase nearby NPCs and pay the player a mini boost for
/// each graze. A ghost leaves after its AI life time; the buffer ends when the last one is gone.
/// </summary>
public class CloneGhostBuffer : BufferItem
{
    public enum CLONE_GHOST_AI_TYPE
    {
        MY_CHANNEL_LEFT = 0,
        MY_CHANNEL_RIGHT = 1,
    }

    [Serializable]
    public class CloneGhostAIParam
    {
        public float SizeScale = 1.0f;
        public float TurnSpeed = 10.0f;
        /// <summary>
        /// Speed above the player's the ghost runs at.
        /// </summary>
        public float RelativeSpeed = 10.0f;
        /// <summary>
        /// Seconds a ghost lives.
        /// </summary>
        public float LifeTime = 8.0f;
        /// <summary>
        /// Seconds between two searches for an NPC to chase.
        /// </summary>
        public float ChaCheckInterval = 0.5f;
        public float ChaCheck_MinRelativeZ = 5.0f;
        public float ChaCheck_MaxRelativeZ = 80.0f;
        public float ChaCheck_MaxRelativeX = 20.0f;
        public Material CloneGhostMat;
        public GameObject[] EffectTemplates;
        public AnimationClip CloneGhostChaAnimClip;
    }

    public CloneGhostAIParam AIParam = new CloneGhostAIParam();
    /// <summary>
    /// Side offset from the player where a ghost appears, and how far behind.
    /// </summary>
    public float SpawnOffsetX = 6.0f;
    public float SpawnOffsetZ = -5.0f;
    /// <summary>
    /// Seconds between two ghosts appearing.
    /// </summary>
    public float SpawnInterval = 0.3f;

    IntCrypto _MaxAICarNum = new IntCrypto(2);
    public int MaxAICarNum
    {
        get { return _MaxAICarNum.Value; }
        set { _MaxAICarNum.Value = value; }
    }

    private int m_SpawnedNum = 0;
    private int m_AliveNum = 0;
    private float m_LastSpawnTime = 0f;

    public override EBufferType Type
    {
        get { return EBufferType.EBT_CLONE_GHOST; }
    }

    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.Normal)
    {
        bool wasActive = BActive;
        base.PlayEffects(TheVehicle, eventPos, bufferLife, eTriggerType);
        if (!wasActive && BActive)
        {
            m_SpawnedNum = 0;
            m_AliveNum = 0;
            // Ghosts live for their own life time; the buffer lasts at least that long.
            if (BufferLife < AIParam.LifeTime + SpawnInterval * MaxAICarNum)
            {
                BufferLife = AIParam.LifeTime + SpawnInterval * MaxAICarNum;
            }
            SpawnGhost();
        }
    }

    protected override void Update()
    {
        base.Update();
        if (ssGame.Paused || !BActive)
        {
            return;
        }
        if (m_SpawnedNum < MaxAICarNum && Time.time - m_LastSpawnTime >= SpawnInterval)
        {
            SpawnGhost();
        }
    }

    private void SpawnGhost()
    {
        m_LastSpawnTime = Time.time;
        if (Target == null || ssNPCVehicleManager.Instance == null || m_SpawnedNum >= MaxAICarNum)
        {
            return;
        }
        CLONE_GHOST_AI_TYPE aiType = (m_SpawnedNum % 2 == 0) ? CLONE_GHOST_AI_TYPE.MY_CHANNEL_LEFT : CLONE_GHOST_AI_TYPE.MY_CHANNEL_RIGHT;
        m_SpawnedNum++;

        Vector3 pos = Target.selfTransform.position;
        pos.x += aiType == CLONE_GHOST_AI_TYPE.MY_CHANNEL_LEFT ? -SpawnOffsetX : SpawnOffsetX;
        pos.z += SpawnOffsetZ;
        ssNPCVehicle ghost = ssNPCVehicleManager.Instance.SimpiledGenerateNpc(pos, Target.VehicleID, Target.UID, Target.VehicleName);
        if (ghost == null)
        {
            return;
        }
        // Tagged like the player's car while it is a ghost; DestroyCloneGhost puts the NPC tag back.
        ghost.gameObject.tag = "PlayerVehicle";
        ghost.InitCloneGhost(AIParam, aiType);
        m_AliveNum++;
    }

    /// <summary>
    /// A ghost grazed a car: the player gets the mini boost of the graze.
    /// </summary>
    public void OnCloneGhostCha()
    {
        if (!BActive)
        {
            return;
        }
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player != null && BufferMgr != null)
        {
            BufferMgr.ActiveBuffer(EBufferType.EBT_MINIBOOST, player, player.selfTransform.position);
        }
    }

    /// <summary>
    /// A ghost left after fAiCarLifeTime seconds; the buffer ends with the last ghost.
    /// </summary>
    public void OnCloneGhostDestroy(float fAiCarLifeTime)
    {
        if (m_AliveNum > 0)
        {
            m_AliveNum--;
        }
        if (BActive && m_AliveNum <= 0 && m_SpawnedNum >= MaxAICarNum)
        {
            StopEffects();
        }
    }

    public override void StopEffects()
    {
        m_SpawnedNum = MaxAICarNum;
        base.StopEffects();
    }
}
