/*
 * Spawns a timed series of enemy mechas, each in a random lane 300 units ahead, optionally after
 * pausing level NPC rows and waiting for the player to cover 400 units. Initialize builds
 * cumulative spawn times and Update counts them down and spawns. Once nothing is pending and
 * ListGenMecha is empty, the end delay runs out and EndEvent restores distance growth and NPC
 * generation.
 */
using UnityEngine;


//飞弹和陨石雨
public class dfMissileAndAeroliteEvent  : dfBaseEvent
{
    SSRes.FlightModeEvent m_stNextEvent;

    /// <summary>
    /// Spawn countdowns in seconds, one per mecha; a negative value means spawned or skipped.
    /// </summary>
    float[] fGenerateTime;

    float m_fEndDelayTime;
	
    float m_fStarDistance;

    public void Initialize(SSRes.FlightModeEvent stNextEvent, uint dwEventDistance)
    {
        base.Initialize(dwEventDistance);
		
        eEventType = dfEventManager.DF_EVENT_TYPE.MissileAndAerolite;

        m_stNextEvent = stNextEvent;

        // The array length follows bMechaNum, so MechaTime and MechaID must hold at least that
        // many entries.
        fGenerateTime = new float[m_stNextEvent.bMechaNum];

        m_fEndDelayTime = (float)m_stNextEvent.dwEndDelayTime/1000.0f;
        float temp = (float)m_stNextEvent.dwBeginDelayTime / 1000.0f;

        for (int i = 0; i < m_stNextEvent.bMechaNum; ++i)
        {
            // Spawn times are cumulative, each adding a random share of its MechaTime in ms. For
            // example, a begin delay of 1000 ms with MechaTime 500 and 800 gives a first spawn at
            // 1.0 to 1.5 s and a second up to 0.8 s after that.
            temp += (Random.Range(0.0f,(float)m_stNextEvent.MechaTime[i]) /1000.0f);
            fGenerateTime[i] = temp;
        }

        m_fStarDistance = 0.0f;
        // Only a value of exactly 1 pauses NPC rows and sets a 400 unit approach; EndEvent checks
        // the same value.
        if(m_stNextEvent.bStopGenerateLevelRow ==1)
        {
            ssTrackManager.Instance.StopGenerateNPCByEvent();
            m_fStarDistance = 400.0f;
            
        }

        ssGameWorld.Instance.StopIncreaseDistance();
    }
    /// <summary>
    /// Recycles every active NPC vehicle more than 10 units ahead of the player, found through a
    /// scene-wide FindObjectsOfType search.
    /// </summary>
    public void SpellAEOToNPCVehicles()
    {
        Object[] objlist = Object.FindObjectsOfType(typeof(ssNPCVehicle));
        int maxnum = objlist.Length;
        float playerz = ssPlayerVehicle.Instance.Position.z + 10;
        for(int i = 0; i < maxnum; i++)
        {
            ssNPCVehicle npc = objlist[i] as ssNPCVehicle;
            if (npc.gameObject.active == true)
            {
                if (npc.Position.z > playerz)
                {
                    npc.Recycle(-1.0f);
                }
            }
        }
    }
    public override void Update(float deltaTime)
    {
        if(bEventEnd == true)
        {
            return;
        }

        // During the approach nothing counts down; spawning starts on the first frame after the
        // distance reaches zero.
        if(m_stNextEvent.bStopGenerateLevelRow ==1 && m_fStarDistance >0)
        {
            m_fStarDistance -= ssPlayerVehicle.Instance.Movement.z;
            return;
        }

        // iNumTotal counts timers still pending this frame; ids of 1 or less count down and expire
        // without spawning.
        int iNumTotal = 0;
        for (int i = 0; i < m_stNextEvent.bMechaNum; ++i)
        {
            if (fGenerateTime[i] >= 0)
            {
                iNumTotal++;
                fGenerateTime[i] -= deltaTime;
                int nResID = (int)m_stNextEvent.MechaID[i];

                if (fGenerateTime[i] < 0.0f && nResID > 1)
                {
                    
                    if (ssGameWorld.Instance.EnemyMechaRes != null)
                    {
                        Vector3 pos;
                        // The lane is a random step times 5 units around the centre.
                        pos.x = NGUITools.RandomRange(-2, 2) * 5;
                        pos.y = ssTrackManager.Instance.NPCSpawnHeight;
                        pos.z = ssPlayerVehicle.Instance.Position.z + 300.0f;

                        ssObjectPool objectPool = ssGameWorld.Instance.EnemyMechaRes.GenerateGameObjPool(nResID - 1);

                        if (objectPool != null)
                        {
                            dfEnemyMecha Mecha = objectPool.AllocEx<dfEnemyMecha>(pos, Quaternion.identity, Vector3.one, ssGameWorld.Instance.CompassBossMode);
                            SSRes.FlightModeMecha cfg = ssPlayerProfile.Instance.m_FlightModeMechaCfg[nResID - 1];

                            Mecha.InitByCfg(cfg);
                            ListGenMecha.Add(Mecha);
                        }
                    }
                }
            }
        }

        // The end delay starts only once nothing is pending and all spawned mechas have left
        // ListGenMecha.
        if (iNumTotal == 0 && ListGenMecha.Count == 0)
        {
            if (m_fEndDelayTime > 0)
            {
                m_fEndDelayTime -= deltaTime;
            }
            else
            {
                EndEvent();
            }
        }
    }

    public override void EndEvent()
    {
        base.EndEvent();

        // Resumes NPC rows only when Initialize stopped them.
        if(m_stNextEvent.bStopGenerateLevelRow ==1)
        {
            ssTrackManager.Instance.ContinueGenerateNPCByEvent();
        }
        ssGameWorld.Instance.ContinueIncreaseDistance();
    }
}
