/*
 * Shows a debug overlay. Each frame, Update adds the real time elapsed since the previous frame.
 * Every mFPSCalInterval frames it writes the FPS label from that sum and resets it. That line
 * holds version, user id, mono heap, device model, quality level, average FPS, ping and NPC
 * counts. The Token label gets either the player vehicle's gas values or DNS flags, followed by
 * the text last passed to SetText.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewProfiler : MonoBehaviour
{
    public static ViewProfiler m_View;
    public static ViewProfiler Instance { get { return m_View; } }

    /// <summary>
    /// Used as a modulus of the frame count, so it must not be zero.
    /// </summary>
    public int mFPSCalInterval = 10;
    private string setText = string.Empty;

    public UILabel FPS;
    public UILabel Token;
    private List<string> debugMessage;

    //计算FPS用到的一些变量
    private float mTotalFPS;
    /// <summary>
    /// Uses realtimeSinceStartup, so the measured frame time ignores Time.timeScale.
    /// </summary>
    private float LastExecuteScriptTime;

    private ssPlayerInfo _playerInfo;
    private ssGFXQuality _gfxQuality;

    void Awake()
    {
        m_View = this;

        //用于统计FPS
        LastExecuteScriptTime = Time.realtimeSinceStartup;
    }

    public void SetText(string s)
    {
        this.setText = s;
    }

    public void DebugMessage(ref int token, string message)
    {
    }

    public void ClearDebugMessage()
    {
    }

	void Start ()
	{
	
	}

    /// <summary>
    /// Fetched lazily and cached, and fetched again while still null. The FPS label is only written
    /// once this is non-null.
    /// </summary>
    ssPlayerInfo playerInfo
    {
        get {
            if (_playerInfo == null) {
                _playerInfo = ssPlayerInfo.Instance;
            }
            return _playerInfo; 
        }
    }
    ssGFXQuality gfxQuality
    {
        get {
            if (_gfxQuality == null) {
                _gfxQuality = ssGFXQuality.Instance;
            }
            return _gfxQuality; 
        }
    }
	// Update is called once per frame
	void Update ()
    {
        //计算帧率相关
        float NowTime = Time.realtimeSinceStartup;
        //增加时间间隔为零时，不再继续执行
        float deltaTime = NowTime - LastExecuteScriptTime;
        LastExecuteScriptTime = NowTime;

        // Frames with no elapsed time return early, which also skips the UpdateCount reset below.
        if (deltaTime <= 0)
        {
            return;
        }
        mTotalFPS += deltaTime;

        //每mFPSCalInterval帧计算一次FPS
        if ((Time.frameCount % mFPSCalInterval) == 0 && playerInfo != null)
        {
            WorldSvrManager mag = WorldSvrManager.Instance;
            // Byte counts are divided by 1048576 to show MiB with one decimal.
            FPS.text = "ver:" +ssPlayerProfile.Instance.Ver+"uid:" + ssPlayerInfo.ID + "Heap:" + (ssUtil.mono_gc_get_used_size() / 1048576.0f).ToString("f1") + "M/" + (ssUtil.mono_gc_get_heap_size() / 1048576.0f).ToString("f1") + "M Md:" + SystemInfo.deviceModel + " QL:" + gfxQuality.CurrentLevel + " FPS:" + (mFPSCalInterval / mTotalFPS).ToString("f1") + " Ping:" + ssGame.NetDelay.ToString("f1") + "ms" + 
                "NPC:" + ssNPCVehicleManager.totalNPCCount + "Test:" + ssGameData.AutoTestCount;
            if (ssPlayerVehicle.Instance != null)
            {
                Token.text = "Gas:" + ssPlayerVehicle.Instance.Gas.ToString() + "  Consume:" + ssPlayerVehicle.Instance.GasConsumeSpeed.ToString();
            }
            else
            {
                Token.text = "QQ:" + mag.bUsingQQDNSSvr + " WX:" + mag.bUsingWXDNSSvr;
            }
            Token.text += " " + setText;
            // Resets the sum so the next window starts fresh.
            mTotalFPS = 0;
        }

        ssNPCVehicle.UpdateCount = 0;
	}
}
