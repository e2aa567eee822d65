/*
 * Counts down to the next physical point refill and asks the server for a refill when the
 * countdown runs out. UpdatePhysicalPointCount is called repeatedly and subtracts elapsed real
 * time from NextRefillPhysicalPointTime. The server's response sets the player's points and the
 * next countdown. On failure, another request is scheduled after 10 seconds.
 */
using System.Security.Cryptography;
using Protocol;
using UnityEngine;

public class dwPhysicalPointDate
{
    public static int MaxPhysicalPoint = 100;
    public static float NextRefillPhysicalPointTime = 600.0f;

    public static bool EnableRefillPhysicalPointTiming = true;
    public static Protocol.PhysicalPointBuyCfg PhysicalPointBuyCfgPara;

    public static void StartRefillPhysicalPointTiming()
    {
        MaxPhysicalPoint = ssPlayerInfo.dwMaxPhysicalPoint;
        EnableRefillPhysicalPointTiming = true;
    }

    public static uint GetPhysicalPointCfgVersion()
    {
        if (PhysicalPointBuyCfgPara != null)
        {
            return PhysicalPointBuyCfgPara.dwVersion;
        }
        // Version 0 stands for having no buy config yet.
        return 0;
    }

    public static bool NeedUpdatePhysicalPoint(int CurPhysicalPoint,int NextPhysicalPoint)
    {
        if (PhysicalPointBuyCfgPara != null)
        {
            // With a limit of 100, going from 100 to 101 is ignored, while a drop from 100 to 90
            // still updates.
            if (NextPhysicalPoint > CurPhysicalPoint && CurPhysicalPoint >= PhysicalPointBuyCfgPara.dwMaxPhysicalPointLimit)
            {
                //超过最大上限，忽略增加的体力值
                return false;
            }
           return true;
        }
        return true;
    }

    public static void StopRefillPhysicalPointTiming()
    {
        EnableRefillPhysicalPointTiming = false;
    }

    private static void ResponseRefillPhysicalPoint(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResRechargePhysicalPointPara data=msg.stMsgPara.stCSResRechargePhysicalPointPara;
            ssPlayerInfo.dwPhysicalPoint = (int)data.dwCurPhysicalPoint;
            NextRefillPhysicalPointTime = data.ullNextChargeTime;
            // A next charge time of 0 means there is nothing more to refill, so the countdown
            // stops.
            if (data.ullNextChargeTime == 0)
            {
                EnableRefillPhysicalPointTiming=false;
            }
            if (MenuComponent<dwMenuTopNav>.HasInstance)
            {
                MenuComponent<dwMenuTopNav>.Refresh();
            }
        }
        else
        {
            CoroutineManager.Invoke(typeof(dwPhysicalPointDate), "RequestRefillPhysicalPoint", 10.0f);
            Network.Instance.DefaultErrorHandler(false);
        }
    }

    public static void RequestRefillPhysicalPoint()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg((CSMSGIDS)CSMSGIDS.ID_CS_REQ_RECHARGE_PHYSICAL_POINT);
        CSReqRechargePhysicalPointPara data=msg.stMsgPara.stCSReqRechargePhysicalPointPara;
        
        Network.Instance.SendCSMsg(ref msg, ResponseRefillPhysicalPoint, null);
    }

    static public float lastRealTireTime;
    /// <summary>
    /// 更新体力计时
    /// </summary>
    public static void UpdatePhysicalPointCount()
    {
        // While a request is pending, the countdown stays at or below zero, so this check keeps
        // further requests from being sent.
        if (ssPlayerInfo.m_SelfPlayerBaseInfo != null &&
            ssPlayerInfo.dwPhysicalPoint < MaxPhysicalPoint &&
            NextRefillPhysicalPointTime > 0.0f &&
            EnableRefillPhysicalPointTiming)
        {
            float deltaTime = 0.0f;

            // With no earlier timestamp, the frame delta is used.
            if (lastRealTireTime<=0)
            {
                deltaTime = UnityEngine.Time.deltaTime;
            }
            else
            {
                // This uses real time, so time scale does not affect it. It also includes any gap
                // since the last counted call.
                deltaTime = UnityEngine.Time.realtimeSinceStartup - lastRealTireTime;
            }
            lastRealTireTime = UnityEngine.Time.realtimeSinceStartup;

            NextRefillPhysicalPointTime -= deltaTime;
            if (NextRefillPhysicalPointTime <= 0.0f)
            {
                RequestRefillPhysicalPoint();
            }
        }
    }
}
