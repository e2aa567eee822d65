/*
 * Handles a falling rock obstacle for the player vehicle. While not crashed, Update checks the
 * squared distance to the inherited player transform and, inside the threshold, calls
 * EnableSplitRock to settle the hit. A vehicle that cannot defend is slowed or, for an NPC,
 * destroyed; otherwise a dodge score is added. A player vehicle with collision on and not in ghost
 * mode then shatters the rock by swapping the whole rock for its split pieces. OnEnable clears the
 * effects and the crashed flag so the rock can be reused.
 */
using UnityEngine;

public class RockFallingEffect : CommonMethodInterface
{

    /// <summary>
    /// The crashed flag is kept in a BoolCrypto wrapper and read and written only through BCrashed.
    /// </summary>
    private BoolCrypto bCrashed = new BoolCrypto(false);
    
    public GameObject[] collideEffects;
    public GameObject triggerEffect;

    public GameObject splitRock;
    public GameObject originalRock;

    public BoxCollider rockCollider;

    public Animation fallingAnimation;

    private int colEffectIndex = 0;

    public float sqareDistance = 36f;
    public float decCoef = 0.2f;

    public bool BCrashed 
    {
        get 
        {
            return bCrashed.Value;
        }
        set 
        {
            bCrashed.Value = value;           
        }
    }

    // Use this for initialization
    void Start () 
    {
        DisableEffects();
	}

    void OnEnable()
    {
        DisableEffects();
        BCrashed = false;
        rockCollider.enabled = true;
    }

    public void PlayNextEffect()
    {
        // Effects are played in turn: with three entries the order is 0, 1, 2, 0 and so on.
        if (colEffectIndex >= collideEffects.Length)
        {
            colEffectIndex = 0;
        }
        collideEffects[colEffectIndex].SetActiveRecursively(true);
        colEffectIndex++;

        PlayCamAnim();
    }

    // Update is called once per frame
    void Update()
    {
        if (!BCrashed)
        {
            // Comparing squared lengths avoids a square root; the default 36 means a radius of 6
            // units.
            if ((rockCollider.transform.position - playerTrans.position).sqrMagnitude < sqareDistance)
            {
                EnableSplitRock(player);
            }
        }

    }

    public void PlayTriggerEffect()
    {
        if (triggerEffect != null)
        {
            triggerEffect.SetActiveRecursively(true);
        }
    }

    void DisableEffects()
    {
        if (collideEffects.Length > 0)
        {
            for (int i = 0; i < collideEffects.Length; i++)
            {
                collideEffects[i].SetActiveRecursively(false);
            }
        }
        if (triggerEffect != null)
        {
            triggerEffect.SetActiveRecursively(false);
        }

        if (splitRock != null)
        {
            splitRock.SetActiveRecursively(false);
        }
    }

    public void AddRockScore()
    {
        BCrashed = true;
        GameDataStaticMgr.AddRockInformation(0, 0, 0, 0, 1);
        ssRockFallMode.Instance.DodgeRockCount++;
        
        ssScoreMgr.Instance.AddScore(Protocol.ScoreType.RockFalling, ssPlayerVehicle.Instance.Velocity.z, playerTrans.position, 0, 1, false, true);
        ssAudioManager.Instance.playEffect(SoundEffectType.ESET_MINIBOOST, ssUtil.ZeroVect);
    }

    public void EnableSplitRock(ssVehicle _player)
    {
        if (BCrashed)
        {
            return;
        }

        // A vehicle that cannot defend takes the hit; one that can is treated as a dodge and
        // scored.
        if (!_player.CanDefendNegativeAttack())//受伤
        {
            if (!_player.IsNPC())
            {
                GameDataStaticMgr.AddRockInformation(0, 0, 0, 1, 0);
                ssRockFallMode.Instance.ColliderRockCount++;
                _player.PlayAnimation("PlayerCar_CollsionShake", 1f, 1f);
                // Forward speed is multiplied by decCoef + Mass / 10000, capped at 0.9; with the
                // default 0.2 and a mass of 3000 it becomes 0.5, which halves the speed.
                _player.Velocity.z *= Mathf.Min(decCoef + _player.Mass / 10000.0f, 0.9f);
            }

            else//AI受伤
            {
                ssRockFallMode.Instance.npcColliderRockCount++;
                (_player as ssNPCVehicle).DestroyNPCCar(2.0f);
            }
        }
        else
        {
            // AddRockScore sets BCrashed, so Update will not trigger this rock again.
            AddRockScore();
        }

        #region//无盾没加速 并且非无敌才会 碎裂
        if (!_player.IsNPC())
        {
            // The rock only shatters when collision is enabled and ghost mode is off; the camera
            // shakes below still play for the player either way.
            if (_player.EnableCollision && !_player.GhostMode)
            {
                if (_player.BeProtectedState && !_player.GhostMode)
                {
                    // A protected player has the anti-collision buffer switched off by the impact.
                    ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_ANTICOLLISION);
                }
                // The turbo effects are stopped only when no mode, protection or shield absorbed
                // the hit.
                if (!_player.No2Mode && !_player.BeProtectedState && !_player.bHasShield)
                {
                    BufferItem b = null;
                    b = BufferMgr.GetBufferItem(EBufferType.EBT_TURBO);
                    if (b != null && b.Active)
                    {
                        b.StopEffects();
                    }
                }
                ssAudioManager.PlayRockFallEffect(RockModeSoundEffect.RockBreak);
                // Disabling the collider and setting BCrashed together stop any further hits from
                // this rock.
                rockCollider.enabled = false;
                BCrashed = true;
                if (originalRock != null)
                {
                    originalRock.SetActiveRecursively(false);
                }
                if (fallingAnimation != null)
                {
                    fallingAnimation.Stop();
                }
                if (splitRock != null)
                {
                    splitRock.SetActiveRecursively(true);
                }
            }
            GameWorld.PlayCameraAnim("HeliCrash_Shake", 1.0f);
            PlayCamAnim();
        }
        #endregion
    }

    void PlayCamAnim()
    {
        GameWorld.PlayCameraAnim("RockShake_01", 1.0f);
    }
}
