/*
 * Counts down to the next energy recharge and asks the server to recharge when the countdown ends.
 * UpdateEnergyCount subtracts elapsed time from fNextChargeTime while energy is below 100 and
 * timing is enabled, and calls RequestRefillEnergy at zero. ResponseRefillEnergy stores the new
 * energy and countdown, or schedules another request on failure.
 */
using UnityEngine;
using Protocol;

public class ssEnergyData
{
    public static float fNextChargeTime = 100.0f;

    public static bool EnableRefillEnergyTiming = true;

    public static void StartRefillEnergyTiming()
    {
        EnableRefillEnergyTiming = true;
    }

    public static void StopRefillEnergyTiming()
    {
        EnableRefillEnergyTiming = false;
    }

    static void ResponseRefillEnergy(CSMsgResult result, Protocol.CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {

            Protocol.CSResRechargeEnergyPara rsp = msg.stMsgPara.stResRechargeEnergyPara;

            ssPlayerInfo.Energy = (int)rsp.dwCurEnergy;
            fNextChargeTime = (float)rsp.ullNextChargeTime;

            if (MenuLevelTopNav.HasInstance)
            {
                MenuLevelTopNav.Refresh();
            }
        }
        else
        {
            // On failure the request is invoked again with a delay argument of 10, then the
            // default error handling runs.
            CoroutineManager.Invoke(typeof(ssEnergyData),"RequestRefillEnergy",10);
            Network.Instance.DefaultErrorHandler(false);
        }
    }

    public static void RequestRefillEnergy()
    {

        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQ_RECHARGE_ENERGY);

        Protocol.CSReqRechargeEnergyPara req = msg.stMsgPara.stReqRechargeEnergyPara;

        Network.Instance.SendCSMsg(ref msg, ResponseRefillEnergy);
    }

    //UI 补充体力 倒计时
    public static float lastRealEnergyTime = 0.0f;
    public static void UpdateEnergyCount()
    {
        // Once fNextChargeTime reaches zero this condition fails, so only one request goes out
        // until a response resets the countdown.
        if (ssPlayerInfo.m_SelfPlayerBaseInfo != null && ssPlayerInfo.Energy < 100 && fNextChargeTime > 0 && EnableRefillEnergyTiming)
        {
            float tmpTimiDelta = 0;
            // The first tick uses the frame delta; later ticks use real time since the previous
            // tick, so time-scale changes do not slow the countdown. Because lastRealEnergyTime is
            // updated only here, the first tick after the condition was false also counts the time
            // it was false.
            if(lastRealEnergyTime <=0 )
            {
                tmpTimiDelta = Time.deltaTime;
            }
            else
            {
               tmpTimiDelta = Time.realtimeSinceStartup - lastRealEnergyTime;
            }
            lastRealEnergyTime = Time.realtimeSinceStartup;
         
            fNextChargeTime -= tmpTimiDelta;
            if (fNextChargeTime <= 0)
            {
                RequestRefillEnergy();
            }
        }
    }
}
