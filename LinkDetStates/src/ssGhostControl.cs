/*
 * Moves a clone-beast ghost along the track and turns each NPC vehicle it touches into a combo
 * that is paid out as mini boosts. After Init, each Update gets a step from CaculatePostion,
 * sweeps that step for hits in CaculateCollision, applies it, and checks whether the player has
 * left robot form. For LifeTime seconds the ghost runs at the player's z speed plus RelativeSpeed
 * and steers in x toward the nearest NPC, and each new NPC hit raises GhostComboNum and the
 * two-digit number above it. It ends with a payout through ShowComboAndScore when it hits a train,
 * when the player leaves robot form, or, after LifeTime, when the player passes it within
 * AroundDis in x while not flying. Falling more than Dis behind the player after LifeTime ends it
 * without payout.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ssGhostControl :MonoBehaviour
{
    /// <summary>
    /// False until Init; Update does nothing before then.
    /// </summary>
    private bool Inited;
    private Vector3 ColliderSize = new Vector3();
    /// <summary>
    /// Time.time at Init; LifeTime and the 2-second slowdown after it are measured from here.
    /// </summary>
    private float StartTime;
    /// <summary>
    /// Half-width in x within which a player passing the ghost collects it.
    /// </summary>
    private const float AroundDis = 25.0f;
    /// <summary>
    /// Player lead beyond which the ghost is dropped without payout; also the z speed at which the
    /// post-lifetime slowdown stops.
    /// </summary>
    private const float Dis = 30.0f;
    private float LifeTime;

    private CloneBeastBuffer.CloneBeastAIPara aiPara = null;
    /// <summary>
    /// z speed of the last lifetime frame, reduced frame by frame during the slowdown.
    /// </summary>
    private float GhoshLastVelocityZ = 0.0f;
    //克隆异兽身体的动画
    private TransformAnimMode RobotAnim = null;
    /// <summary>
    /// Steering target in local space; Vector3.zero means no target yet.
    /// </summary>
    private Vector3 NearNPCVector = new Vector3();
    /// <summary>
    /// Set again whenever a new NPC is hit, so the steering target is chosen again once; cleared
    /// when a target is found.
    /// </summary>
    private bool NeedCheckNPC = true;
    /// <summary>
    /// NPCs already counted in the current combo, so each scores at most once.
    /// </summary>
    private List<ssNPCVehicle> CollidedNPC = new List<ssNPCVehicle>();

    /// <summary>
    /// Number of distinct NPCs hit; paid out as that many mini boosts.
    /// </summary>
    public int GhostComboNum = 0;
    private GameObject gb_ComboNum;
    private Material materialShiWei = null;
    private Material materialGeWei = null;
    /// <summary>
    /// Keeps the collection tip to one showing per ghost.
    /// </summary>
    private bool HasShowGetGhostTip = false;
    private UnityEngine.Object prefab = null;
    private string TexturePath = "UI/UITexture/";
    private bool ComboPrafabActive = false;
    /// <summary>
    /// Digit textures loaded for 0 to 9 in order, so a digit's value is its index when all ten
    /// load.
    /// </summary>
    private List<Texture2D> textureList = new List<Texture2D>();

    private ComboShowType ShowType;
    private float AdditionalVelocity = 0.0f;

    /// <summary>
    /// Most recently initialized ghost; cleared in OnDestroy and read by HasGhostInstance.
    /// </summary>
    private static ssGhostControl InstanceGhost = null;
    /// <summary>
    /// Must run before Update does anything. It stores the AI parameters and timings, starts the
    /// clock, resets the combo and builds its display, and registers this ghost as the static
    /// instance.
    /// </summary>
    public void Init(CloneBeastBuffer.CloneBeastAIPara _aiPara,float _lifeTime,float _AdditionalVelocity,Vector3 _ColliderSize,ComboShowType _ShowType)
    {
        LifeTime = _lifeTime;
        AdditionalVelocity = _AdditionalVelocity;
        ShowType = _ShowType;

        ColliderSize = _ColliderSize;

        StartTime = Time.time;

        aiPara = _aiPara;
        RobotAnim = gameObject.GetComponent<TransformAnimMode>();

        GhostComboNum = 0;
        InitComboNum();

        CollidedNPC.Clear();

        Inited = true;

        InstanceGhost = this;
    }



    /// <summary>
    /// Instantiates the Combo prefab 6 units above the ghost, hidden until the first hit, and
    /// caches the materials of its ShiWei and GeWei children. Reading .material gives each renderer
    /// its own copy, so texture changes stay on this display. Then it loads the ten digit textures;
    /// a missing one is skipped, which leaves fewer than ten and stops RefreshGhostCha from showing
    /// anything.
    /// </summary>
    void InitComboNum()
    {
        string Path = "Player/Iterm/Combo";
        prefab = Resources.Load(Path);
        if (prefab != null)
        {
            gb_ComboNum = Instantiate(prefab) as GameObject;
            if (gb_ComboNum != null)
            {
                gb_ComboNum.name = "Combo";
                gb_ComboNum.transform.parent = transform;
                gb_ComboNum.transform.localPosition = new Vector3(0, 6, 0);
                gb_ComboNum.transform.localRotation = Quaternion.identity;
                gb_ComboNum.transform.localScale = new Vector3(1, 1, 1);

                if (gb_ComboNum.transform.Find("ShiWei"))
                {
                    materialShiWei = gb_ComboNum.transform.Find("ShiWei").GetComponent<MeshRenderer>().material;
                }
                if (gb_ComboNum.transform.Find("GeWei"))
                {
                    materialGeWei = gb_ComboNum.transform.Find("GeWei").GetComponent<MeshRenderer>().material;
                }
                gb_ComboNum.SetActive(false);
            }
        }

        for(int i = 0;i < 10;i++)
        {
            string imutiPath = TexturePath + i.ToString();

            Texture2D obj_texture = Resources.Load(imutiPath) as Texture2D;

            if (obj_texture != null)
            {
                textureList.Add(obj_texture);
            }
        }
    }

    void Update()
    {
        // Collision checks and the move happen only on frames with a non-zero step, while the
        // robot-form check runs on every initialized frame.
        if (Inited && aiPara != null)
        {
            Vector3 moveVector = CaculatePostion();
            if (moveVector != Vector3.zero)
            {
                CaculateCollision(moveVector);
                MoveGhost(moveVector);
            }

            SpecialStatusProcess();
        }
    }

    void MoveGhost(Vector3 _mMoveMent)
    {
        transform.localPosition += _mMoveMent;
    }

    //判断是否有NPC车辆和玩家碰撞
    void CaculateCollision(Vector3 _mMoveMent)
    {
        if (Time.time - StartTime <= LifeTime)
        {
            CollisionNPC(_mMoveMent);

            //如果有需要检查是否碰到更近的NPC车辆，需要重新生成一次原来的AI
            if (NeedCheckNPC)
            {
                Vector3 NearNPCVector = GetNearNPC();

                // A zero result means no NPC was found; NeedCheckNPC stays set, so the search
                // repeats next frame.
                if (NearNPCVector != Vector3.zero)
                {
                    this.NearNPCVector = NearNPCVector;
                    NeedCheckNPC = false;
                }
            }
        }
        else
        {
            StartGetGhostTips();

            CollisionNPC(_mMoveMent);
            CollisionPlayer(_mMoveMent);
        }
    }

    /// <summary>
    /// Box-sweeps ColliderSize from the current local position to the end of the step against the
    /// NPC vehicle group and reads the first cnt entries of CollisionEngine.QueryResult. An NPC not
    /// yet in CollidedNPC is added, raises the combo and refreshes the digits.
    /// </summary>
    void CollisionNPC(Vector3 _mMoveMent)
    {
        {
            Vector3 sweepStart = gameObject.transform.localPosition;
            Vector3 sweepEnd = sweepStart + _mMoveMent;
            int cnt = CollisionEngine.SweepTest(ref sweepStart, ref sweepEnd, ref ColliderSize, CollisionBehaviour.EColliderGroup.NpcVehicle);
            var arr = CollisionEngine.QueryResult;
            for (int i = 0; i < cnt; i++)
            {
                var result = arr[i];
                var hitTarget = CollisionEngine.GetColliderOwner<CollisionBehaviour>(result.Index);
                if (hitTarget == null)
                {
                    continue;
                }

                ssNPCVehicle npc = hitTarget.GetComponent<ssNPCVehicle>();
                if (npc)
                {
                    bool AddNew = true;
                    for (int j = 0; j < CollidedNPC.Count; j++)
                    {
                        if (npc == CollidedNPC[j])
                        {
                            AddNew = false;
                        }
                    }

                    if (AddNew)
                    {
                        CollidedNPC.Add(npc);
                        NeedCheckNPC = true;

                        GhostComboNum++;
                        RefreshGhostCha(GhostComboNum);
                    }

                    // A train ends the beast with a payout even if it was already counted, and
                    // CollidedNPC is emptied for the next ghost.
                    if (npc is ssNpcTrain)
                    {
                        BufferItem buffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarCloneBeast);
                        if (buffer != null)
                        {
                            CloneBeastBuffer CloneBuffer = buffer as CloneBeastBuffer;
                            if (CloneBuffer != null)
                            {
                                StartCoroutine(ShowComboAndScore(GhostComboNum));
                                CloneBuffer.PlayPickEffect(transform);
                                CloneBuffer.DestroyCloneBeast();
                                CollidedNPC.Clear();
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs only after LifeTime. Payout needs the player ahead in z, closer than AroundDis in x and
    /// not flying; e.g. a ghost at x 0, z 500 and a player at x 20, z 505 collects it, but a flying
    /// player there collects nothing. A player more than Dis ahead outside that x band ends the
    /// beast with no score.
    /// </summary>
    void CollisionPlayer(Vector3 _mMoveMent)
    {
        Vector3 playerVector = ssPlayerVehicle.Instance.transform.localPosition;
        if (playerVector.z > transform.localPosition.z && Mathf.Abs(transform.localPosition.x - playerVector.x) < AroundDis)
        {
            if (ssPlayerVehicle.Instance && !ssPlayerVehicle.Instance.FlyStatus)
            {
                BufferItem buffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarCloneBeast);
                if (buffer != null)
                {
                    CloneBeastBuffer CloneBuffer = buffer as CloneBeastBuffer;
                    if (CloneBuffer != null)
                    {
                        StartCoroutine(ShowComboAndScore(GhostComboNum));
                        CloneBuffer.PlayPickEffect(transform);
                        CloneBuffer.DestroyCloneBeast();
                        CollidedNPC.Clear();
                    }
                }
            }
        }
        else if (playerVector.z - transform.localPosition.z > Dis)
        {
            BufferItem buffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarCloneBeast);
            if (buffer != null)
            {
                CloneBeastBuffer CloneBuffer = buffer as CloneBeastBuffer;
                if (CloneBuffer != null)
                {
                    CloneBuffer.DestroyCloneBeast();
                    CollidedNPC.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Shows the 2-second tip once, only while the in-game menu exists and the player isn't flying;
    /// otherwise it tries again on later frames.
    /// </summary>
    void StartGetGhostTips()
    {
        if (!HasShowGetGhostTip && MenuComponent<MenuInGame>.HasInstance &&
            ssPlayerVehicle.Instance && !ssPlayerVehicle.Instance.FlyStatus)
        {
            MenuComponent<MenuInGame>.Instance.StartCloneGhostTips(2.0f);
            HasShowGetGhostTip = true;
        }
    }

    /// <summary>
    /// Splits the combo into ones and tens and sets each digit's texture, e.g. 23 gives GeWei 3 and
    /// ShiWei 2, and 7 gives 7 and 0. Nothing changes for 0 or less, or when the display or any of
    /// the ten textures is missing.
    /// </summary>
    void RefreshGhostCha(int num)
    {
        int GeWei = 0, ShiWei = 0;

        if (num > 0)
        {
            if (num < 10)
            {
                GeWei = num;
                ShiWei = 0;
            }
            else
            {
                GeWei = num % 10;
                ShiWei = num / 10;
            }

            if (gb_ComboNum != null && textureList.Count >= 10)
            {
                if(!ComboPrafabActive)
                    gb_ComboNum.SetActive(true);

                string GeWeiTexture = "NumBer" + GeWei.ToString();
                string ShiWeiTexture = "NumBer" + ShiWei.ToString();

                if (gb_ComboNum.transform.Find("GeWei") && materialGeWei != null)
                {
                    materialGeWei.SetTexture("_MainTex", textureList[GeWei]);
                    gb_ComboNum.transform.Find("GeWei").GetComponent<MeshRenderer>().material = materialGeWei;
                }
                if (gb_ComboNum.transform.Find("ShiWei") && materialShiWei != null)
                {
                    materialShiWei.SetTexture("_MainTex", textureList[ShiWei]);
                    gb_ComboNum.transform.Find("ShiWei").GetComponent<MeshRenderer>().material = materialShiWei;
                }
            }
        }
    }

    /// <summary>
    /// All the work runs before the single yield, so StartCoroutine carries it out at once. A combo
    /// of n fires n mini boosts at the player's position, each 10 further in z (3 gives +0, +10,
    /// +20), with the added-buffer UI off meanwhile. The score difference across that loop is shown
    /// as a combo popup outside award levels and recorded with the combo count; a combo of 0 does
    /// nothing.
    /// </summary>
    public static IEnumerator ShowComboAndScore(int iChaNum)
    {
        if (iChaNum > 0)
        {
            long iOldScore = GameDataStaticMgr.Score;

            BufferAdded uiBufferAdded = ssGameWorld.Instance.uiBufferAdded;
            uiBufferAdded.SetUIAddBufferEnable(false);

            long iCurScore = 0;
            for (int i = 0; i < iChaNum; i++)
            {
                Vector3 pos = ssPlayerVehicle.Instance.transform.position;
                pos.z += i * 10;
                ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_MINIBOOST, ssPlayerVehicle.Instance, pos);
            }

            long TotalScore = GameDataStaticMgr.Score - iOldScore;

            uiBufferAdded.SetUIAddBufferEnable(true);
            if (AwardLevelMgr.eCurState != AWARDLEVELSTATE.InAwardLevelScene)
            {
                ssScoreMgr.Instance.ShowBufferAddedForCombo(ssPlayerVehicle.Instance.transform.localPosition, (int)TotalScore, 0, ChaLevelType.None, false, 1);
            }

            GameDataStaticMgr.AddTCarCloneBeastCombo(iChaNum, (int)TotalScore);
        }

        yield return null;
    }

    /// <summary>
    /// Returns this frame's step in three phases by time since Init. During LifeTime it moves at
    /// the player's z speed plus RelativeSpeed and steers toward NearNPCVector when set. For up to
    /// 2 seconds after that, it moves at the last lifetime speed, cut by 1 each frame while above
    /// Dis. After that it takes the z speed of the nearest NPC in the check box, or 10 without one.
    /// </summary>
    Vector3 CaculatePostion()
    {
        Vector3 _mMoveMent;
        _mMoveMent = new Vector3();

        float nowTime = Time.time - StartTime;

        if (nowTime <= LifeTime)
        {
            if (NearNPCVector != Vector3.zero)
            {
                _mMoveMent.x = 0;
                _mMoveMent.y = 0;
                _mMoveMent.z = (ssPlayerVehicle.Instance.Velocity.z + aiPara.RelativeSpeed) * Time.deltaTime;

                // More than 0.5 off it turns at TurnSpeed, within 0.1 it stops, and in between it
                // jumps straight onto the target; e.g. 0.3 off moves exactly 0.3 this frame.
                if (Mathf.Abs(NearNPCVector.x - transform.localPosition.x) > 0.5)
                {
                    if (transform.localPosition.x < NearNPCVector.x)
                    {
                        _mMoveMent.x = aiPara.TurnSpeed * Time.deltaTime;
                    }
                    else if (transform.localPosition.x > NearNPCVector.x)
                    {
                        _mMoveMent.x = -aiPara.TurnSpeed * Time.deltaTime;
                    }
                }
                else if (Mathf.Abs(NearNPCVector.x - transform.localPosition.x) < 0.1f)
                {
                    _mMoveMent.x = 0;
                }else
                {
                    _mMoveMent.x = NearNPCVector.x - transform.localPosition.x;
                }

            }
            else
            {
                _mMoveMent.x = 0;
                _mMoveMent.y = 0;
                _mMoveMent.z = (ssPlayerVehicle.Instance.Velocity.z + aiPara.RelativeSpeed) * Time.deltaTime;
            }

            GhoshLastVelocityZ = ssPlayerVehicle.Instance.Velocity.z + aiPara.RelativeSpeed;
        }
        else if(nowTime > LifeTime && nowTime < (LifeTime + 2) && GhoshLastVelocityZ > Dis)
        {
            // The cut is per frame, not per second: from 50 the speed reaches Dis after 20 frames,
            // and the phase also ends 2 seconds after LifeTime.
            GhoshLastVelocityZ -= 1.0f;

            _mMoveMent.x = 0;
            _mMoveMent.y = 0;
            _mMoveMent.z = GhoshLastVelocityZ * Time.deltaTime;
        }
        else
        {
            ssNPCVehicle npc = GetNearestNpc(aiPara.ChaCheck_MinRelativeZ,
                aiPara.ChaCheck_MaxRelativeZ,
                aiPara.ChaCheck_MaxRelativeX,
                aiPara.ChaCheck_MinX,
                aiPara.chacheck_MaxX);

            if (npc != null)
            {
                _mMoveMent.x = 0;
                _mMoveMent.y = 0;
                _mMoveMent.z = (npc.Velocity.z) * Time.deltaTime;
            }
            else
            {
                _mMoveMent.x = 0;
                _mMoveMent.y = 0;
                _mMoveMent.z = 10 * Time.deltaTime;
            }

        }

        return _mMoveMent;
    }

    /// <summary>
    /// Local position of the nearest NPC in aiPara's check box, or Vector3.zero when none is found
    /// or aiPara is unset.
    /// </summary>
    Vector3 GetNearNPC()
    {
        Vector3 result = Vector3.zero;

        ssNPCVehicle npc = null;
        if (aiPara != null)
            npc = GetNearestNpc(aiPara.ChaCheck_MinRelativeZ
                                            , aiPara.ChaCheck_MaxRelativeZ
                                            , aiPara.ChaCheck_MaxRelativeX
                                            , aiPara.ChaCheck_MinX
                                            , aiPara.chacheck_MaxX);

        if (npc != null)
        {
            result = npc.transform.localPosition;
        }
        return result;
    }

    /// <summary>
    /// Overlap-tests a box of size (MaxRelativeX, 10, MaxRelativeZ) at the ghost's world position
    /// against the NPC group and skips inactive owners. It keeps NPCs whose world x lies in
    /// [MinAbsoluteX, MaxAbsoluteX] and whose z gap is at least MinRelativeZ, and picks the closest
    /// by full 3D distance, so res_z holds a distance rather than a z value. Returns null if none
    /// pass.
    /// </summary>
    ssNPCVehicle GetNearestNpc(float MinRelativeZ, float MaxRelativeZ, float MaxRelativeX, float MinAbsoluteX, float MaxAbsoluteX)
    {
        Vector3 StartPoint = transform.position;
        Vector3 Size = new Vector3(MaxRelativeX, 10, MaxRelativeZ);
        int cnt = CollisionEngine.OverlapTest(ref StartPoint, ref Size, CollisionBehaviour.EColliderGroup.NpcVehicle);
        ssNPCVehicle result = null;
        float res_z = float.MaxValue;
        var arr = CollisionEngine.QueryResult;
        for (int i = 0; i < cnt; i++)
        {
            var r = arr[i];
            var hitTarget = CollisionEngine.GetColliderOwner<CollisionBehaviour>(r.Index);
            if (hitTarget == null || !hitTarget.CachedGO.activeInHierarchy)
            {
                continue;
            }
            ssNPCVehicle npc = hitTarget.GetComponent<ssNPCVehicle>();
            if (npc)
            {
                Vector3 npos = npc.transform.position;
                Vector3 dis = npos - StartPoint;
                if (MinAbsoluteX <= npos.x && npos.x <= MaxAbsoluteX && Mathf.Abs(dis.z) >= MinRelativeZ)
                {
                    float tmp = dis.magnitude;
                    if (tmp < res_z)
                    {
                        res_z = tmp;
                        result = npc;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// z distance covered while turning deltaX sideways at TurnSpeed; e.g. deltaX 4 at TurnSpeed 8
    /// takes 0.5 s, which at a total z speed of 100 is 50.
    /// </summary>
    float GetMinRelativeZ(float deltaX)
    {
        float MinRelativeZConst = 0.0f;

        MinRelativeZConst = (deltaX / aiPara.TurnSpeed) * (ssPlayerVehicle.Instance.Velocity.z + aiPara.RelativeSpeed);

        return MinRelativeZConst;
    }

    /// <summary>
    /// Once the player is out of robot form, the combo is paid out and the beast ended, as long as
    /// the clone-beast buffer is still present.
    /// </summary>
    void SpecialStatusProcess()
    {
        if (ssPlayerVehicle.Instance != null && ssPlayerVehicle.Instance.bRobotForm == false)
        {
            BufferItem buffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_TCarCloneBeast);
            if (buffer != null)
            {
                CloneBeastBuffer CloneBuffer = buffer as CloneBeastBuffer;
                if (CloneBuffer != null)
                {
                    StartCoroutine(ShowComboAndScore(GhostComboNum));
                    CloneBuffer.DestroyCloneBeast();
                    CollidedNPC.Clear();
                }
            }
        }
    }

    public static bool HasGhostInstance()
    {
        return InstanceGhost != null;
    }

    /// <summary>
    /// Frees the digit textures loaded by InitComboNum and clears the static instance, so
    /// HasGhostInstance returns false.
    /// </summary>
    void OnDestroy()
    {
        for (int i = 0; i < textureList.Count; i++)
        {
            Resources.UnloadAsset(textureList[i]);
        }
        InstanceGhost = null;
    }
}
