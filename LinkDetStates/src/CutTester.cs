using UnityEngine;

/// <summary>
/// Close-pass ("cut in") test on an object the player overtakes: the player vehicle starts a test
/// when its cut box reaches the object ahead (the object's OnCut is told); coming up past the
/// object's back within the surpass time counts as a cut-in (combo pass, mini boost at the grade
/// set by SetChaLevel).
/// </summary>
public class CutTester : MonoBehaviour
{
    GetChannelDelegate mGetChannel;
    GetPositionDelegate mGetPosition;
    GetBackPositionDelegate mGetBackPosition;
    GetCollisionBoxDelegate mGetCollisionBox;
    float mSurpassTime = 1f;

    public bool EnableCut = true;
    public bool EnableSurpass = true;

    /// <summary>
    /// Time the running test started; 0 while no test runs.
    /// </summary>
    [System.NonSerialized]
    public float TestCutInStartTime;

    Vector3 mCutInStartPos;
    ChaLevelType mChaLevel = ChaLevelType.None;
    Vector3 mChaPos;
    bool mSurpassed;

    public void InitCutTest(GetChannelDelegate getChannel, GetPositionDelegate getPosition,
                            GetBackPositionDelegate getBackPosition, GetCollisionBoxDelegate getCollisionBox,
                            float surpassTime)
    {
        mGetChannel = getChannel;
        mGetPosition = getPosition;
        mGetBackPosition = getBackPosition;
        mGetCollisionBox = getCollisionBox;
        mSurpassTime = surpassTime;
        Reset();
    }

    public Vector3 Position
    {
        get { return mGetPosition != null ? mGetPosition() : transform.position; }
    }

    int Channel
    {
        get { return mGetChannel != null ? mGetChannel() : 0; }
    }

    public void Reset()
    {
        StopTestCutIn();
        mSurpassed = false;
        EnableCut = true;
        EnableSurpass = true;
    }

    public void StartTestCutIn(Vector3 playerPos)
    {
        if (!EnableCut || TestCutInStartTime > 0f)
        {
            return;
        }
        TestCutInStartTime = Time.time;
        mCutInStartPos = playerPos;
        ssNPCVehicle npc = GetComponent<ssNPCVehicle>();
        if (npc != null)
        {
            npc.OnCut();
        }
    }

    public void StopTestCutIn()
    {
        TestCutInStartTime = 0f;
        mChaLevel = ChaLevelType.None;
    }

    /// <summary>
    /// Grade of the pass; the best grade seen during the test counts.
    /// </summary>
    public void SetChaLevel(ChaLevelType level, Vector3 pos)
    {
        if (TestCutInStartTime > 0f && level > mChaLevel)
        {
            mChaLevel = level;
            mChaPos = pos;
        }
    }

    /// <summary>
    /// The test succeeds once the surpass time has run.
    /// </summary>
    public void CheckCutTestByTime()
    {
        if (TestCutInStartTime > 0f && Time.time - TestCutInStartTime >= mSurpassTime)
        {
            OnCutInSucceed();
        }
    }

    /// <summary>
    /// The test (started while the object is ahead) succeeds when the player comes up past the
    /// object's back, and fails when the surpass time runs out first. Without a test, an
    /// overtaking player is counted once as a surpass.
    /// </summary>
    public void CheckCutTestByTimeAndDistance()
    {
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player == null)
        {
            return;
        }
        float backZ = mGetBackPosition != null ? mGetBackPosition().z : Position.z;
        if (TestCutInStartTime > 0f)
        {
            if (player.Position.z >= backZ)
            {
                OnCutInSucceed();
            }
            else if (Time.time - TestCutInStartTime >= mSurpassTime)
            {
                StopTestCutIn();
            }
        }
        else if (EnableSurpass && !mSurpassed && player.Position.z > Position.z)
        {
            Vector3 size = mGetCollisionBox != null ? mGetCollisionBox() : Vector3.zero;
            if (Mathf.Abs(player.Position.x - Position.x) <= size.x + 5f)
            {
                mSurpassed = true;
                player.IncComboPass(Position, Channel);
            }
        }
    }

    /// <summary>
    /// A boom target counts the cut-in when the player is outside the boom range.
    /// </summary>
    public void CheckCutTestForBoomTarget(bool playerInBoomRange)
    {
        if (TestCutInStartTime > 0f && !playerInBoomRange)
        {
            OnCutInSucceed();
        }
    }

    /// <summary>
    /// Counts one real combo (a pass that gave a boost) towards the race statistics and the
    /// charge skill.
    /// </summary>
    public void RecordRealComboTimesAndDistance()
    {
        GameDataStaticMgr.RealComboCount++;
        GameDataStaticMgr.CalculateAccCombo(GameDataStaticMgr.RealComboCount);
    }

    void OnCutInSucceed()
    {
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        ChaLevelType level = mChaLevel == ChaLevelType.None ? ChaLevelType.Normal : mChaLevel;
        Vector3 pos = mChaLevel == ChaLevelType.None ? mCutInStartPos : mChaPos;
        StopTestCutIn();
        mSurpassed = true;
        if (player == null)
        {
            return;
        }
        player.IncComboPass(pos, Channel);
        player.OnCutIn(pos, level);
        RecordRealComboTimesAndDistance();
        if (player.WingFlyStatus)
        {
            GameDataStaticMgr._TCarSkillWingFlyCutTesterCount.Value++;
        }
    }
}
