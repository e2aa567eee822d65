/*
 * Runs an invincible train built from a pooled set of carriage objects and lengthened to up to
 * m_BobyMaxNum carriages by moving the rearmost carriage to the front once the player is well past
 * it. Init lays out the carriages and sizes the body collider, and OnUpdate does the reuse, shifts
 * the collider with it and enables recycling once the player has cleared the front carriage.
 * ProcessHit passes each hit's collider group to ProcessHitImpl, which lets the player land on
 * roofs and blocks and steers them at the sides and ends. It calls DestroyNPCCar on NPC vehicles
 * it touches, and on an EnemyBullet-group hit it calls DamagePlayer, which hurts the player once
 * and pushes them into another channel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ssNpcTrain : ssNPCVehicle
{
    #region constant
    /// <summary>
    /// Number of carriage objects actually instantiated; the visible train can be longer because
    /// these objects are reused.
    /// </summary>
    const int m_BobyNum = 8;
    /// <summary>
    /// Overwritten in InitByConfigImpl with the larger of the config's carriageNum and m_BobyNum,
    /// so it is at least 8 after config.
    /// </summary>
    public int m_BobyMaxNum = 10;
    const float m_HeadLen = 10.4f;
    const float m_BobyLen = 13.6f * 4;	//54.4	
    #endregion

    #region property
    public GameObject m_TarinBoby;
    public GameObject m_MeshRoot;
    public SoundEffectType whistleSound = SoundEffectType.NONE;
    #endregion

    #region private value
    List<GameObject> m_BodyList = new List<GameObject>();
    /// <summary>
    /// Number of carriage slots laid out so far: Init sets it to the pool size and each reuse in
    /// OnUpdate adds one, up to m_BobyMaxNum.
    /// </summary>
    int m_BodyOffsetCount = 0;

    private BoolCrypto hasFrontCollidePlayer = new BoolCrypto(false);

    private bool lockMoveZ = false;
    #endregion

    #region public
    protected override void Awake()
    {
        base.Awake();

        StopMoveWhenPlayerBoost = false;

        EnableUpdateCompass = false;

        IsInvincibleNpc.Value = true;
    }

    public override void InitBeforeStart(GameObject Tile, bool HasRoot, Vector3 pos, int channel)
    {
        base.InitBeforeStart(Tile, HasRoot, pos, channel);
        MaxSpeed = 0;
    }

    // initial the config data.
    protected override void InitByConfigImpl(byte[] _data, int _offset)
    {
        this.RealInit<ssNpcTrainConfig>(_data, ref _offset);

        m_BobyMaxNum = Mathf.Max(GetConfig<ssNpcTrainConfig>().carriageNum, m_BobyNum);

        if (ssTrackManager.Instance && ssTrackManager.Instance.themeTrackManager != null)
            ssTrackManager.Instance.themeTrackManager.TrainGenNum.Value++;
    }
    //初始化
    public override void Init()
    {
        //create train body
        if (m_BodyList.Count <= 0)
        {
            // Carriages are instantiated only on the first Init; later Inits reposition the same
            // pooled objects.
            for (int i = 0; i < m_BobyNum; ++i)
            {
                GameObject Boby = Instantiate(m_TarinBoby) as GameObject;
                Boby.transform.parent = m_MeshRoot.transform;
                m_BodyList.Add(Boby);
            }
        }

        m_BodyOffsetCount = 0;

		float offset = 5.2f;
		float firstHalf = m_BobyLen / 2f;

        for (int i = 0, imax = m_BodyList.Count; i < imax; ++i)
        {
            GameObject Boby = m_BodyList[i];
            if (Boby)
            {
				// Carriage i is centred at 54.4 × i + 27.2 + 5.2, so carriage 0 sits at local z
				// 32.4 and carriage 1 at 86.8, leaving a 5.2 gap before the first carriage.
				Boby.transform.localPosition = new Vector3(0, 0, m_BobyLen * m_BodyOffsetCount + firstHalf + offset);
                Boby.transform.localScale = Vector3.one;
            }
            ++m_BodyOffsetCount;
        }

        //extent
        CollisionBehaviour.ColliderDesc desc = GetVehicleBodyColliderDesc();
        if (desc != null)
        {
            // Extent.z becomes 217.6, half the 435.2 length of eight carriages, and Offset.z
            // becomes 222.8; OnUpdate moves this offset forward one carriage length per reused
            // carriage.
            desc.Extent.z = m_BobyLen * 4;
			desc.Offset.z = desc.Extent.z + offset;
        }

        this.EnableAutoRecycle = false;

		Ground = ssGameWorld.Instance ? ssGameWorld.Instance.TrackHeight : 0;

        hasFrontCollidePlayer.Value = false;

        lockMoveZ = false;

        base.Init();
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, CollisionBehaviour.EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        CollisionBehaviour.ColliderDesc desc = GetColliderById(Index);
        if (desc != null)
            ProcessHitImpl(desc.Group, hitTarget, face);

        return base.ProcessHit(Index, hitTarget, ref distance, face, ref hitObj);
    }

    public void ProcessHitImpl(CollisionBehaviour.EColliderGroup _colliderGroup, CollisionBehaviour hitTarget, CollisionBehaviour.EFace face)
    {
        if (hitTarget is ssPlayerVehicle)
        {
            ssPlayerVehicle playerVehicle = hitTarget as ssPlayerVehicle;
            playerVehicle.MoveScaler.z = 1;

            // An EnemyBullet-group hit while the player is not riding the train halves forward
            // movement and calls DamagePlayer, which acts only once per Init.
            if (_colliderGroup == CollisionBehaviour.EColliderGroup.EnemyBullet && !lockMoveZ && !playerVehicle.IsOnTrain)
            {
                playerVehicle.MoveScaler.z = 0.5f;

                DamagePlayer();
            }
            else if (_colliderGroup == CollisionBehaviour.EColliderGroup.EnemyMecha)
            {
                if (face == CollisionBehaviour.EFace.NEG_Y) // 車廂上面
                {
                    // A roof landing stops vertical movement; the landing steps below run only on
                    // the first such contact, guarded by IsOnTrain.
                    playerVehicle.MoveScaler.y = 0;

                    if (!playerVehicle.IsOnTrain)
                    {
                        if (playerVehicle.bTargetJumping)
                            playerVehicle.ExitTargetJumping();

                        playerVehicle.OnLanded();

                        playerVehicle.IsOnTrain = true;
                    }
                }
                else if (playerVehicle.Position.y < 2.6f)//碰到車頭/車後，阻止Player 動作
                {
                    if (face == CollisionBehaviour.EFace.POS_Z)
                    {
                        var detaZ = Position.z - playerVehicle.Position.z;

                        if (Mathf.Abs(detaZ) <= 5)
                            playerVehicle.MoveScaler.z = 0;
                    }

                    bool sideCollision = ((face == CollisionBehaviour.EFace.NEG_X && playerVehicle.Velocity.x < 0) ||
                            (face == CollisionBehaviour.EFace.POS_X && playerVehicle.Velocity.x > 0));

                    if(sideCollision)
                    {
                        playerVehicle.OnColideWithRoadSide(face == CollisionBehaviour.EFace.NEG_X);

                        playerVehicle.MoveScaler.x = 0;
                    }

                    // If the player is not already turning, they are turned further toward the
                    // side they are on: x at or below the train's x turns left, otherwise right.
                    if (!playerVehicle.Want2TurnLeft && !playerVehicle.Want2TurnRight)
                    {
                        var playerOnLeft = playerVehicle.Position.x <= Position.x;
                        if (playerOnLeft)
                            playerVehicle.TurnLeft();
                        else
                            playerVehicle.TurnRight();
                    }
                }
            }
        }
        else if (hitTarget is ssNPCVehicle)
        {
            ssNPCVehicle target = hitTarget as ssNPCVehicle;
            if (target)
            {
                target.DestroyNPCCar(1f);
            }
        }
    }

    private void DamagePlayer()
    {
        if (!hasFrontCollidePlayer.Value)
        {
            hasFrontCollidePlayer.Value = true;

            // On an outermost channel the only way out is inward: -TrackWidth moves to one above
            // it, +TrackWidth to one below it.
            if (CurrentSubTrack == -ssTrackManager.TrackWidth)
            {
                player.Turn2Channel(CurrentSubTrack + 1);
            }
            else if (CurrentSubTrack == ssTrackManager.TrackWidth)
            {
                player.Turn2Channel(CurrentSubTrack - 1);
            }
            else
            {
                Vector3 offset = new Vector3(-2.5f, -0.5f, 0);
                // Sweeps 2.5 units to each side for another train; a train found by the -2.5 sweep
                // sets trainAtRight and one found by the +2.5 sweep sets trainAtLeft.
                ssNpcTrain hasTarinOnLeft = player.SweepTestWithTrain(offset, this);
                offset.x *= -1;
                ssNpcTrain hasTarinOnRight = player.SweepTestWithTrain(offset, this);

                bool trainAtRight = hasTarinOnLeft != null;
                bool trainAtLeft = hasTarinOnRight != null;

                // When both sweeps find the same train only one flag is kept: a train at or below
                // the player's x clears trainAtLeft, otherwise trainAtRight is cleared.
                if (hasTarinOnLeft == hasTarinOnRight && hasTarinOnLeft != null)
                {
                    if (hasTarinOnLeft.Position.x <= player.Position.x)
                    {
                        trainAtLeft = false;
                    }
                    else
                    {
                        trainAtRight = false;
                    }
                }

                // Offsets within ±0.5 count as head-on; a negative offset prefers channel -1 and a
                // positive one prefers +1, each falling back to the other side, and there is no
                // move if both sides are flagged.
                float determine = player.Position.x - this.Position.x;
                if (Mathf.Abs(determine) <= 0.5f)
                    determine = 0;

                if (determine < 0)
                {
                    if (!trainAtRight)
                        player.Turn2Channel(CurrentSubTrack - 1);
                    else if (!trainAtLeft)
                        player.Turn2Channel(CurrentSubTrack + 1);
                }
                else if (determine > 0)
                {
                    if (!trainAtLeft)
                        player.Turn2Channel(CurrentSubTrack + 1);
                    else if (!trainAtRight)
                        player.Turn2Channel(CurrentSubTrack - 1);
                }
                else
                {
                    // Random.Range on ints excludes its max: with no flags it returns 0 or 1
                    // (channel -1 or +1); trainAtRight alone gives 1..2, always +1; trainAtLeft
                    // alone gives 0..1, always -1; both give 1..1 and no move.
                    int minSide = trainAtRight ? 1 : 0;
                    int maxSide = trainAtLeft ? 1 : 2;

                    if (minSide < maxSide)
                    {
                        if (Random.Range(minSide, maxSide) == 0)
                            player.Turn2Channel(CurrentSubTrack - 1);
                        else
                            player.Turn2Channel(CurrentSubTrack + 1);
                    }
                }
            }

            player.ThemeTrackApplyDamage(GetConfig<ssNpcConfig>().collisionDamage, 0f, this.CachedGO, this.CachedGO, DamageType.THEME_TRACK_TRAIN);

            if (player.IsJumping && player.Velocity.y < 0)
                player.skipNextLandAnim = true;
        }
    }
    
	/// <summary>
	/// Empty override with no base call, so DestroyNPCCar requests on a train do nothing.
	/// </summary>
	public override void DestroyNPCCar(float delay = 2.0f, bool NeedFire = false, bool NeedOther = false, DestroyType type = DestroyType.EDT_NORMAL, bool bForceEffect = false)
    {
    }
    //update
    protected override void OnUpdate()
    {
        lockMoveZ = false;

        base.OnUpdate();

        // Requires Init to have filled m_BodyList and a player instance to exist; element 0 is
        // always the rearmost carriage because reused carriages are appended to the end.
        GameObject perBoby = m_BodyList[0];

        float templeDistance = ssPlayerVehicle.Instance.Position.z - perBoby.transform.position.z;
        // Once the player is more than 50 units past the rear carriage it moves ahead of the front
        // one: with 8 laid out it goes to local z 54.4 × 8 + 32.4 = 467.6, and the collider offset
        // moves forward 54.4 with it.
        if (templeDistance > 50 && m_BodyOffsetCount < m_BobyMaxNum)
        {
            m_BodyList.RemoveAt(0);
            perBoby.transform.localPosition = new Vector3(0, 0, m_BobyLen * m_BodyOffsetCount + 27.2f + 5.2f);
            CollisionBehaviour.ColliderDesc desc = GetVehicleBodyColliderDesc();
            if (desc != null)
                desc.Offset.z += m_BobyLen;

            SyncAllColliders();

            m_BodyList.Add(perBoby);
            ++m_BodyOffsetCount;
        }
        
        // After the last reuse, recycling is enabled once the player is 50 units past the last
        // list entry, the front carriage; with carriageNum 8 or less no reuse happens and this
        // check applies from the start.
        if(m_BodyOffsetCount >= m_BobyMaxNum)
        {
            if (ssPlayerVehicle.Instance.Position.z - m_BodyList[m_BodyList.Count-1].transform.position.z > 50)
            {
                this.EnableAutoRecycle = true;
            }
        }
    }

    protected override void ProcessMove(Vector3 _moveDelta)
    {
        base.ProcessMove(_moveDelta);

        //prevent the player passing through the train.
        SweepCollider(1, ref _moveDelta,
            CollisionBehaviour.EColliderGroup.EnemyMecha |
            CollisionBehaviour.EColliderGroup.Boss |
            CollisionBehaviour.EColliderGroup.EnemyBullet);
    }

    protected override void OnEnableUpdate()
    {
        if (whistleSound != SoundEffectType.NONE && ssAudioManager.Instance != null)
            ssAudioManager.Instance.playEffect(whistleSound, Position, false);
    }
    #endregion
}
