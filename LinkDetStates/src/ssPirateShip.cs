/*
 * Runs a pirate ship that shows itself with an intro animation, waits, fires fireTimes volleys of
 * shells at channels ahead of the player, and recycles itself when the animation time runs out.
 * OnUpdate drives the timers in order: fireStartTimer, then fireCounter paced by fireTimer, while
 * UpdateTargetSpot slides each volley's target spot markers back. Fire picks the channels, aims
 * one shell per channel from its own muzzle and sets each shell's pickup callback to OnPlayerHit.
 * That callback clears neverBeHited and thisWaveHitPlayer, which decide whether CheckBonus awards
 * a coin group after the last volley and whether CheckCombo grants a mini boost when a volley
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ssPirateShip : ssNPCVehicle
{
    #region property
    private ssPirateShipConfig config;

    private const float targetSpotDistance = 50f;

    public GameObject targetSpotTemplate;
    /// <summary>
    /// Z speed of the target spots; 0 means no volley is being tracked, so UpdateTargetSpot does
    /// nothing.
    /// </summary>
    private float targetSpotSpeed;

    public SoundEffectType fireSound = SoundEffectType.NONE;
    #endregion

    #region private value
    /// <summary>
    /// Remaining intro animation time; at 0, as InitParams leaves it, the next OnUpdate shows the
    /// ship and starts the animation.
    /// </summary>
    private FloatCrypto animTimer = new FloatCrypto(0f);

    private FloatCrypto fireTimer = new FloatCrypto(0f);
    private FloatCrypto fireCounter = new FloatCrypto(0f);

    private FloatCrypto fireStartTimer = new FloatCrypto(0f);

    private FloatCrypto targetSpotTimer = new FloatCrypto(0f);

    private List<int> targetTrackList = new List<int>();
    private List<GameObject> targetSpotList = new List<GameObject>();

    /// <summary>
    /// Set when firing starts and cleared by OnPlayerHit; if it is still set when CheckBonus runs,
    /// no shell of the run hit the player.
    /// </summary>
    private BoolCrypto neverBeHited = new BoolCrypto(false);
    /// <summary>
    /// Cleared at each volley and set by OnPlayerHit; read by CheckCombo when that volley's spots
    /// expire.
    /// </summary>
    private BoolCrypto thisWaveHitPlayer = new BoolCrypto(false);

    public Transform[] gunMuzzle;
    public ssObjThrowerBehaviour thrower;

    #endregion

    private ssPirateShipConfig Config
    {
        get
        {
            // The config is fetched on first use and cached; ClearObjConfig nulls the cache so the
            // next access fetches it again.
            if (config == null)
                config = GetConfig<ssPirateShipConfig>();
            return config;
        }
    }

    protected override void Awake()
    {
        this.StopMoveWhenPlayerBoost = false;

        this.EnableAutoRecycle = false;
        this.EnableUpdateCompass = false;

        this.clampInTrack.Value = false;

        IsInvincibleNpc.Value = true;

        base.Awake();
    }

    public override void Init()
    {
        base.Init();

        InitParams();

        // The mesh is hidden after 0.1 s unless the first OnUpdate cancels this and shows it
        // first.
        Invoke("HideMeshObj", 0.1f);
    }

    void HideMeshObj()
    {
        MeshObject.SetActiveRecursively(false);
    }

    public override void Reset(GameObject Prefab)
    {
        InitParams();
        if (thrower) thrower.Reset();
        // A pending bonus check from the previous run is cancelled so it cannot fire on the reused
        // ship.
        CancelInvoke("CheckBonus");
        base.Reset(Prefab);
    }

    private void InitParams()
    {
        fireTimer.Value = 0;
        fireCounter.Value = 0;

        fireStartTimer.Value = 0;

        targetSpotTimer.Value = 0;
        // targetSpotList is not cleared here; Fire reuses the existing spots when their count
        // still matches.
        targetSpotSpeed = 0f;
        targetTrackList.Clear();

        neverBeHited.Value = false;

        animTimer.Value = 0;
    }

    // initial the config data.
    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        this.RealInit<ssPirateShipConfig>(_data, ref _offset);

        if (ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager != null)
        {
            ssTrackManager.Instance.themeTrackManager.CorsairGenNum.Value++;
            ssTrackManager.Instance.themeTrackManager.AddThemeTrackCoinGroupGenNum();
        }
    }

    protected override bool CalcVelocityZ()
    {
        if(ssPlayerVehicle.Instance)
        {
            // Forward velocity is copied from the player vehicle; without a player the method
            // returns false.
            this.Velocity.z = ssPlayerVehicle.Instance.GetVelocity().z;
            return true;
        }

        return false;
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if(animTimer.Value <= 0)
        {
            CancelInvoke("HideMeshObj");
            MeshObject.SetActiveRecursively(true);
            // The value PlayAnimation returns becomes the ship's remaining time; the ship recycles
            // when it counts down to 0.
            animTimer.Value = PlayAnimation("PirateShip_Into");

            fireStartTimer.Value = Config.fireStartTime;

            for (int i = 0; i < targetSpotList.Count; i++)
            {
                if (targetSpotList[i]) targetSpotList[i].SetActiveRecursively(false);
            }

            if(MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.StartPirateShipWarning();
            }
        }
        else // is in sea
        {
            if (fireStartTimer.Value > 0) // stay for some time before fire
            {
                fireStartTimer.Value -= Time.deltaTime;

                if (fireStartTimer.Value <= 0)
                {
                    fireStartTimer.Value = 0;

                    fireCounter.Value = Config.fireTimes;

                    neverBeHited.Value = true;
                }
            }
            else
            {
                if (fireCounter.Value > 0)
                {
                    // fireTimer is 0 here at first, so the first shot leaves on the first firing
                    // frame and later ones every fireInterval: fireTimes 3 with fireInterval 1.5
                    // fires at about 0, 1.5 and 3 seconds.
                    if (fireTimer.Value <= 0)
                    {
                        Fire();

                        fireCounter.Value--;

                        // After the final shot, CheckBonus runs 3 seconds later if no hit has
                        // cleared neverBeHited yet.
                        if (fireCounter.Value <= 0 && neverBeHited.Value)
                        {
                            Invoke("CheckBonus", 3f);
                        }

                        fireTimer.Value = Config.fireInterval;
                    }
                    else
                    {
                        fireTimer.Value -= Time.deltaTime;                       
                    }
                }

                UpdateTargetSpot();
            }

            // The remaining time counts down while firing too; if it reaches 0 first, the ship
            // recycles with shots left.
            animTimer.Value -= Time.deltaTime;
            if (animTimer.Value <= 0)
            {
                animTimer.Value = 0;
                StopAnimation("PirateShip_Into");

                this.Recycle();
            }
        }
    }

    protected override void PostMoveSea()
    {
        base.PostMoveSea();

        DestPitch = 0;
        DestZaw = 0;
        DestYaw = 0;
    }

    protected override void ClearObjConfig()
    {
        base.ClearObjConfig();
        this.config = null;
    }

    private void Fire()
    {
        if (gunMuzzle != null && gunMuzzle.Length > 0 && thrower && targetSpotTemplate && ssPlayerVehicle.Instance)
        {
            // target track count
            int targetCount = Mathf.Min(Config.fireDensities, 5);
            // The count is the config density capped at 5 and at the number of muzzles, and raised
            // to at least 1.
            targetCount = Mathf.Min(targetCount, gunMuzzle.Length);
            targetCount = Mathf.Max(targetCount, 1);

            // repick target track
            targetTrackList.Clear();

            // Picks strictly increasing tracks in 0..4, leaving room for the picks still to come:
            // with 3 targets the first is in 0..2 (say 1), the second in 2..3 (say 3), the last in
            // 4..4.
            int lastTrack = -1;
            for (; targetCount > 0; targetCount--)
            {
                int pickStart = lastTrack + 1;
                int pickEnd = (5 - targetCount);

                // Random.Range on ints excludes its max, hence the +1 to make pickEnd reachable.
                lastTrack = Random.Range(pickStart, pickEnd + 1);
                targetTrackList.Add(lastTrack);
            }
            
            // prepare the targetSpot
            if (targetSpotList.Count != targetTrackList.Count)
            {
                // Spots are rebuilt only when the target count changed; otherwise the existing
                // ones are moved and reused.
                if (targetSpotList.Count > 0)
                {
                    for (int i = 0; i < targetSpotList.Count; ++i)
                    {
                        GameObject targetSpot = targetSpotList[i];

                        if (targetSpot) DestroyImmediate(targetSpot);
                    }

                    targetSpotList.Clear();
                }

                for (int i = 0; i < targetTrackList.Count; i++)
                {
                    GameObject targetSpot = Instantiate(targetSpotTemplate) as GameObject;
                    if (targetSpot) targetSpot.transform.parent = meshObjTransform;

                    targetSpotList.Add(targetSpot);
                }
            }
            
            if (fireSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
                ssAudioManager.Instance.playEffect(fireSound, Position, false);

            if (ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager != null)
                ssTrackManager.Instance.themeTrackManager.CorsairBulletGenNum.Value++;

            var playerPos_z = ssPlayerVehicle.Instance.CachedTM.localPosition.z;

            for (int i = 0; i < targetTrackList.Count; i++)
            {
                // Shell i leaves from muzzle i, which the cap at gunMuzzle.Length above keeps in
                // range.
                Vector3 fireBase = gunMuzzle[i].position;
                
                float vVelocity = 0f;
                float hVelocity = 0f;

                // fire
                if (thrower.throwPath != null)
                {
                    float shelllen = ssUtil.GetCurveLength(thrower.throwPath);
                    if (shelllen > 0)
                    {
                        // Track indices 0..4 are shifted by TrackWidth into the signed channel
                        // that GetTrackCenterX takes.
                        float posX = ssTrackManager.GetTrackCenterX(targetTrackList[i] - ssTrackManager.TrackWidth);

                        // Both velocity parts are a distance divided by the curve length: a shell
                        // from x 4 to a track centre at x 0 with curve length 2 gets hVelocity -2.
                        hVelocity = (posX - fireBase.x) / shelllen;

                        float dis_z = playerPos_z - fireBase.z;
                        vVelocity = dis_z / shelllen;

                        dfPickupItem shell = thrower.Throw(fireBase, new Vector3(hVelocity, 0f, vVelocity), 0f);
                        if(shell)
                        {
                            dfIcecream ice = shell as dfIcecream;
                            if(ice)
                            {
                                ice.damage.Value = Config.collisionDamage;
                                ice.damageType = DamageType.THEME_TRACK_SHELL;
                                ice.onPickUpByPlayer = this.OnPlayerHit;
                            }
                        }

                        // target spot
                        if (targetSpotList[i])
                        {
                            targetSpotList[i].transform.position = new Vector3(posX, 0.1f, playerPos_z + targetSpotDistance);
                            targetSpotList[i].SetActiveRecursively(true);
                        }

                        // With the speed set to 50 / shelllen and the timer to shelllen, each spot
                        // slides back 50 units in all before it expires.
                        targetSpotSpeed = targetSpotDistance / shelllen;
                        targetSpotTimer.Value = shelllen;
                    }
                }
            }

            thisWaveHitPlayer.Value = false;
        }        
    }

    private void CheckBonus()
    {
        // is last shell and player never damaged, give player a combo
        if (neverBeHited.Value && ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null)
            ssTrackManager.Instance.themeTrackManager.PickUpThemeTrackCoinGroup(0);

        // Cleared after the check so the bonus is given at most once per firing run.
        neverBeHited.Value = false;
    }

    private void UpdateTargetSpot()
    {
        if (targetSpotSpeed > 0)
        {
            targetSpotTimer.Value -= Time.deltaTime;

            for (int i = 0, imax = targetSpotList.Count; i < imax; ++i)
            {
                GameObject targetSpot = targetSpotList[i];

                if (targetSpot)
                {
                    // One timer serves all spots, so they move and expire together.
                    if (targetSpotTimer.Value > 0)
                    {
                        Vector3 targetPos = targetSpot.transform.position;

                        targetPos.z -= targetSpotSpeed * Time.deltaTime;

                        targetSpot.transform.position = targetPos;
                    }
                    else
                    {
                        targetSpot.SetActiveRecursively(false);

                        // Zeroing the speed ends this volley's tracking, so later frames skip the
                        // update.
                        targetSpotSpeed = 0f;
                    }
                }
            }

            // this wave end
            if (targetSpotTimer.Value <= 0)
            {
                CheckCombo();
            }
        }
    }

    private void CheckCombo()
    {
        if(!thisWaveHitPlayer.Value && ssBufferMgr.Instance && ssPlayerVehicle.Instance)
        {
            // A volley in which no shell hit the player grants the player an EBT_MINIBOOST buffer.
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, ssPlayerVehicle.Instance.Position, true, false, -1, false, 3f);
        }
    }

    private void OnPlayerHit()
    {
        thisWaveHitPlayer.Value = true;
        // A hit in any volley removes the end-of-run bonus as well as the current volley's boost.
        neverBeHited.Value = false;

        if (ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager != null)
            ssTrackManager.Instance.themeTrackManager.CorsairBulletHitNum.Value++;
    }
}
