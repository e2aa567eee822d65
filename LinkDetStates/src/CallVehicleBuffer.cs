/*
 * Summons a truck. On the first activation with effects enabled, it spawns a special NPC truck
 * ahead of the player in the player's lane, matched to the player's speed. It then empties the
 * player's energy, makes the player jump, disables input and stops gas use. The base class runs
 * the timed buffer with a short fixed life. StopEffects restores input and gas use before the base
 * cleanup.
 */
using UnityEngine;

public class CallVehicleBuffer : BufferItem
{
    /// <summary>
    /// Initialised in Awake and cleared in OnDestroy. Its pool supplies the truck prefab.
    /// </summary>
    public ssNPCVehicleManager.StrictProbalityPrefabCfg m_VehiclePrefabCfg;

    public override EBufferType Type
    {
        get
        {
            return EBufferType.EBT_RCAR_SUMMONTRUCK;
        }
    }

    private ssNPCVehicle _truck = null;
    private float _distToMe = 20.0f;
    void Awake()
    {
        m_VehiclePrefabCfg.Init();
    }
    void OnDestroy()
    {
        m_VehiclePrefabCfg.Clear();
    }
    /// <summary>
    /// Places the truck half a second of player travel ahead, e.g. speed 60 gives 30. It uses the
    /// tile at player z plus half a tile size.
    /// </summary>
    void GenerateTruck()
    {
        int lane = 0;
        if (ssPlayerVehicle.Instance != null)
        {
            lane = ssPlayerVehicle.Instance.TargetSubTrack;
            _distToMe = ssPlayerVehicle.Instance.Velocity.z * 0.5f;
        }

        GameObject tile = ssTrackManager.Instance.GetTileByZ(ssPlayerVehicle.Instance.Position.z + ssTrackManager.Instance.TileSize * 0.5f);
        GameObject go = ssNPCVehicleManager.Instance.GenerateSpecNpc(tile, _distToMe,
                                                                lane, m_VehiclePrefabCfg.pool);
        if (go != null)
        {
            _truck = go.GetComponent<ssNPCVehicle>();
        }


        // Copying velocity and acceleration keeps the gap to the player from changing at first.
        if (_truck != null && ssPlayerVehicle.Instance != null)
        {
            _truck.Velocity.z = ssPlayerVehicle.Instance.Velocity.z;
            _truck.Acceleration = ssPlayerVehicle.Instance.Acceleration;
        }
    }

    /// <summary>
    /// A passed length is overwritten to 0.6 s, and 1.1 s is used when none is passed. The default
    /// VehicleSkill trigger makes the base add the length to any remaining life.
    /// </summary>
    public override void PlayEffects(ssVehicle TheVehicle, Vector3 eventPos, FloatCrypto bufferLife = null, EBufferTriggerType eTriggerType = EBufferTriggerType.VehicleSkill)
    {
        ssPlayerVehicle playerVehicle = (ssPlayerVehicle)TheVehicle;

        if (bufferLife != null)
        {
            bufferLife.Value = 0.6f;
        }
        else
        {
            bufferLife = new FloatCrypto(1.1f);
        }

        //player to jump

        if (EnableEffect)
        {
            // The truck, jump and input lock happen only on a fresh activation, not on a refresh.
            if (!BActive)
            {
                GenerateTruck();
                if (playerVehicle != null)
                {
                    playerVehicle.AccumulateEnergy = 0.0f;
                    playerVehicle.UpdateEnergyBar(false);

                    playerVehicle.Jump();
                    playerVehicle.EnableInput = false;

                    //player to stop consume gas
                    playerVehicle.StopGasConsume();
                }
            }
        }

        base.PlayEffects(TheVehicle, eventPos, bufferLife,eTriggerType);
    }

    public override void StopEffects()
    {
        ssPlayerVehicle playerVehicle = (ssPlayerVehicle)Target;

        if (EnableEffect)
        {
            // Input and gas are restored only if the buffer was active.
            if (BActive && playerVehicle != null)
            {
                playerVehicle.EnableInput = true;
                playerVehicle.ResumeGasConsume();
            }
        }

        base.StopEffects();
    } 
}
