/*
 * Counts down to the next Tire refill while the player has fewer than MaxHeartCount, then asks the
 * server for a refill. The response sets the count, the remaining time and RefillTime.
 * UpdateHeartCount advances the timer on repeated calls, and the Start and Stop methods gate it.
 */
using UnityEngine;
using Protocol;

public class ssHeartData
{
    public const int MaxHeartCount = 5;

    public static float RefillTime = 600F;

    public static float NextRefillTireTime = 600F;

    public static float lastRealTireTime = 0;

	//tire refill timing
	public static bool EnableRefillTireTiming = true;
	
	public static void StartRefillTireTiming()
	{
		EnableRefillTireTiming = true;
	}
	
	public static void StopRefillTireTiming()
	{
		EnableRefillTireTiming = false;	
	}
	
	 private static void ResponseRefillTire(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.None)
        {
                CSResRefillTirePara para = msg.stMsgPara.stResRefillTirePara;
                ssPlayerInfo.Tire = (int)para.dwNewTireNum;
                NextRefillTireTime = para.dwRemainRefillTime;
                RefillTime = para.dwRefillTime;

                if(MenuComponent<MenuTopNav>.HasInstance)
                {
                    MenuComponent<MenuTopNav>.Refresh();
                }

                if(MenuComponent<MenuQuickStart>.HasInstance)
                {
                    MenuComponent<MenuQuickStart>.Refresh();
                }

        }
        else
        {
            // On failure, RequestRefillTire is scheduled again after 10 seconds by its name as a
            // string, so this string must follow any rename.
            CoroutineManager.Invoke(typeof(ssHeartData), "RequestRefillTire", 10.0f);
            Network.Instance.DefaultErrorHandler(false);
        }
    }

    public static void RequestRefillTire()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_REFILL_TIRE_REQ);

        CSReqRefillTirePara para = msg.stMsgPara.stReqRefillTirePara;
        // Sends the count expected after this refill, one more than the current value.
        para.dwCurTireNum = (uint)ssPlayerInfo.Tire + 1;

        Network.Instance.SendCSMsg(ref msg, ResponseRefillTire);
    }


    public static void UpdateHeartCount()
    {       
		
		// Requiring NextRefillTireTime > 0 means that once the countdown reaches zero, no further
		// request is sent until a response sets a new remaining time.
		if(ssPlayerInfo.m_SelfPlayerBaseInfo != null 
            && ssPlayerInfo.Tire < MaxHeartCount 
            && NextRefillTireTime > 0 
            && EnableRefillTireTiming)
		{
			float deltaTime = 0;
			
			// The first call, with lastRealTireTime at 0, uses the frame delta. Later calls use
			// real time, which time scaling does not slow: last 100 and now 130 subtracts 30.
			if(lastRealTireTime <= 0)
            {
				deltaTime = Time.deltaTime;
			}
			else
			{
				deltaTime = (Time.realtimeSinceStartup - lastRealTireTime); 
			}
			
			lastRealTireTime = Time.realtimeSinceStartup;
			
            NextRefillTireTime -= deltaTime;
            if (NextRefillTireTime <= 0)
            {
                RequestRefillTire();
            }
        }
    }
}
