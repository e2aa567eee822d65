using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Statistics of the drift race: the lap total of the round, the racing clock (from the start of
/// racing until the player's car crosses the finish), the start-line length, each actor's finish
/// record and the race data sent with the end of the game.
/// </summary>
public class DataStatisticsMgr : MonoBaseModule, IDataStatisticsMgr
{
    private bool mRacing;
    private float mRacingStartTime;
    private uint mRacingTime;
    private float mStartLineLength;
    private Dictionary<IActor, dwFinishRaceData> mFinishData = new Dictionary<IActor, dwFinishRaceData>();
    private DataStatistics.DriftGameData mDriftGameData = new DataStatistics.DriftGameData();

    public DataStatistics.DriftGameData DriftGameData
    {
        get { return mDriftGameData; }
    }

    public override void Release()
    {
        mRacing = false;
        mRacingTime = 0;
        mStartLineLength = 0f;
        mFinishData.Clear();
        mDriftGameData = new DataStatistics.DriftGameData();
    }

    /// <summary>
    /// The laps of the round the server (or the single game) started.
    /// </summary>
    public int GetTotalRoundNum()
    {
        Protocol.DriftGameData startData = dwNetWorkManager.DriftGameDataParam;
        return startData != null ? startData.bRoundNum : 0;
    }

    public void OnStartRacing()
    {
        mRacing = true;
        mRacingStartTime = Time.time;
        mRacingTime = 0;
    }

    public void OnFinishRacing()
    {
        if (mRacing)
        {
            mRacingTime = GetSinceRacingStartTime();
            mRacing = false;
        }
    }

    /// <summary>
    /// Milliseconds; it runs while racing and then holds the time at the finish.
    /// </summary>
    public uint GetSinceRacingStartTime()
    {
        if (!mRacing)
        {
            return mRacingTime;
        }
        float seconds = Time.time - mRacingStartTime;
        return seconds > 0f ? (uint)(seconds * 1000f) : 0;
    }

    public float GetStartLineLength()
    {
        return mStartLineLength;
    }

    public void SetStartLineLength(float curLength)
    {
        mStartLineLength = curLength;
    }

    public void FinishRace(IActor pActor, dwFinishRaceData stFinishData)
    {
        if (pActor != null && stFinishData != null)
        {
            mFinishData[pActor] = stFinishData;
        }
    }

    /// <summary>
    /// Null while the actor has not finished.
    /// </summary>
    public dwFinishRaceData GetActorFinishData(IActor pActor)
    {
        dwFinishRaceData data;
        if (pActor != null && mFinishData.TryGetValue(pActor, out data))
        {
            return data;
        }
        return null;
    }
}
