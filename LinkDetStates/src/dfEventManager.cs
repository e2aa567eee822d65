using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the events of the boss (flight) mode along the race distance: the config lists events by
/// distance (FlightModeEvent), and when the distance reaches the next one it starts, runs frame by
/// frame and ends on its own; one event runs at a time. Boss events set the boss info the HUD
/// shows; uPreBossEventDis and uNextBossEventDis bracket the distance between boss fights.
/// </summary>
[Serializable]
public class dfEventManager
{
    public enum DF_EVENT_TYPE
    {
        None = 0,
        Boss = 1,
        MissileAndAerolite = 2,
        AwardMecha = 3,
    }

    /// <summary>Drops picked up during the award phase of a boss fight; the phase waits for them.</summary>
    [NonSerialized]
    public List<dfPickupItem> AwardItemList = new List<dfPickupItem>();

    [NonSerialized]
    public dfEnemyBoss BossMecha;

    [NonSerialized]
    public uint uPreBossEventDis;
    [NonSerialized]
    public uint uNextBossEventDis;

    private List<SSRes.FlightModeEvent> events = new List<SSRes.FlightModeEvent>();
    private int nextEventIndex;
    private dfBaseEvent curEvent;
    private dfBossEvent lastBossEvent;

    private struct PendingRecycle
    {
        public dfMecha mecha;
        public float time;
    }
    private List<PendingRecycle> pendingRecycles = new List<PendingRecycle>();

    /// <summary>The config of the boss of the current (or last) boss event.</summary>
    public SSRes.FlightModeBoss CurBossEventInfo
    {
        get { return lastBossEvent != null ? lastBossEvent.m_stBossData : null; }
    }

    public void Initialize()
    {
        events.Clear();
        if (ssPlayerProfile.Instance != null && ssPlayerProfile.Instance.m_FlightModeEvent != null)
        {
            events.AddRange(ssPlayerProfile.Instance.m_FlightModeEvent);
        }
        events.Sort(delegate(SSRes.FlightModeEvent a, SSRes.FlightModeEvent b) { return a.dwDistance.CompareTo(b.dwDistance); });
        nextEventIndex = 0;
        curEvent = null;
        lastBossEvent = null;
        BossMecha = null;
        AwardItemList.Clear();
        pendingRecycles.Clear();
        uPreBossEventDis = 0;
        uNextBossEventDis = NextBossDistance(0);
    }

    private uint NextBossDistance(int fromIndex)
    {
        for (int i = fromIndex; i < events.Count; i++)
        {
            if ((DF_EVENT_TYPE)events[i].bEvenType == DF_EVENT_TYPE.Boss)
            {
                return events[i].dwDistance;
            }
        }
        return uPreBossEventDis;
    }

    public void Update(float deltaTime, float curDistance)
    {
        for (int i = pendingRecycles.Count - 1; i >= 0; i--)
        {
            if (Time.time >= pendingRecycles[i].time)
            {
                if (curEvent != null)
                {
                    curEvent.MechaRecycle(pendingRecycles[i].mecha);
                }
                pendingRecycles.RemoveAt(i);
            }
        }
        AwardItemList.RemoveAll(delegate(dfPickupItem item) { return item == null || !item.bAlive || !item.CachedGO.active; });

        if (curEvent == null && nextEventIndex < events.Count && curDistance >= events[nextEventIndex].dwDistance)
        {
            StartEvent(nextEventIndex);
            nextEventIndex++;
        }

        if (curEvent != null)
        {
            curEvent.Update(deltaTime);
            if (curEvent.bEventEnd)
            {
                curEvent = null;
            }
        }
    }

    private void StartEvent(int index)
    {
        SSRes.FlightModeEvent cfg = events[index];
        switch ((DF_EVENT_TYPE)cfg.bEvenType)
        {
            case DF_EVENT_TYPE.Boss:
                dfBossEvent boss = new dfBossEvent();
                boss.Initialize(cfg, cfg.dwDistance, (uint)index);
                curEvent = boss;
                lastBossEvent = boss;
                uPreBossEventDis = cfg.dwDistance;
                uNextBossEventDis = NextBossDistance(index + 1);
                break;
            case DF_EVENT_TYPE.MissileAndAerolite:
                dfMissileAndAeroliteEvent missiles = new dfMissileAndAeroliteEvent();
                missiles.Initialize(cfg, cfg.dwDistance);
                curEvent = missiles;
                break;
            case DF_EVENT_TYPE.AwardMecha:
                dfAwardMechaEvent award = new dfAwardMechaEvent();
                award.Initialize(cfg, cfg.dwDistance);
                award.eEventType = DF_EVENT_TYPE.AwardMecha;
                curEvent = award;
                break;
            default:
                curEvent = null;
                return;
        }
        curEvent.StartEvent();
    }

    public bool IsInBossEvent()
    {
        return curEvent != null && curEvent.eEventType == DF_EVENT_TYPE.Boss && !curEvent.bEventEnd;
    }

    /// <summary>In a boss event and the boss itself is fighting.</summary>
    public bool IsInBossBattle()
    {
        return IsInBossEvent() && GetCurBossEventState() == dfBossEvent.BossBattleState.BossBattle;
    }

    /// <summary>The moment between the last minion row and the boss's arrival.</summary>
    public bool IsInBossEventBoundaryCondition()
    {
        dfBossEvent boss = curEvent as dfBossEvent;
        return boss != null && boss.IsInBoundaryConditionBetweenNpcBattleAndBossBattle();
    }

    /// <summary>The phase of the running boss event (EndBattle when none runs).</summary>
    public dfBossEvent.BossBattleState GetCurBossEventState()
    {
        dfBossEvent boss = curEvent as dfBossEvent;
        return boss != null ? boss.eBossBattleState : dfBossEvent.BossBattleState.EndBattle;
    }

    /// <summary>A mecha of the running event is recycled after delay seconds; the event stops counting it then.</summary>
    public void NotifyMechaRecycle(dfMecha mecha, float delay)
    {
        if (mecha == null)
        {
            return;
        }
        if (delay <= 0f)
        {
            if (curEvent != null)
            {
                curEvent.MechaRecycle(mecha);
            }
            return;
        }
        PendingRecycle pending;
        pending.mecha = mecha;
        pending.time = Time.time + delay;
        pendingRecycles.Add(pending);
    }

    /// <summary>A boss fight is over: the race goes up one level.</summary>
    public void OnBossModeLevelUp()
    {
        if (ssScoreMgr.Instance != null)
        {
            ssScoreMgr.Instance.Level = ssScoreMgr.Instance.Level + 1;
        }
    }

    /// <summary>
    /// Starts a boss event at once at curDistance, outside the distance-ordered event list (the
    /// boss of a station boss stage). A running event is replaced.
    /// </summary>
    public void StartBossEvent(SSRes.FlightModeEvent cfg, uint curDistance)
    {
        if (cfg == null)
        {
            return;
        }
        dfBossEvent boss = new dfBossEvent();
        boss.Initialize(cfg, curDistance, (uint)nextEventIndex);
        curEvent = boss;
        lastBossEvent = boss;
        uPreBossEventDis = curDistance;
        uNextBossEventDis = NextBossDistance(nextEventIndex);
        curEvent.StartEvent();
    }
}
