/*
 * Builds outgoing protocol messages, each stamped with a fresh sequence number and a millisecond
 * timestamp. irBuildCSMsg wraps an inner message ID inside a holder message and stamps it with the
 * UDP time and the match access code. Two handlers reset to the main menu and show the login
 * screen after a delay; one also opens a feedback page.
 */
using tsf4g_tdr_csharp;
using UnityEngine;
using Protocol;

public class ssProtocolUtility
{
   
    public static ushort mMsgSequeue = 0;
  
	public static CSMsg BuildCSMsg(CSMSGIDS msgId)
	{
	    CSMsg kMsg = new CSMsg();
	    kMsg.stHead.construct();
	    kMsg.stHead.dwUID			= 0;
	    kMsg.stHead.dwSessionID		= 0;
	    kMsg.stHead.wMsgID			= (ushort)msgId;
	    kMsg.stHead.wMsgSeq			= ssProtocolUtility.GetNextSequeue();;
	    kMsg.stHead.dwClientTime	= (uint)(Time.realtimeSinceStartup * 1000);
	    kMsg.stMsgPara.construct((long)msgId);

		return kMsg;
	}

    public static CSMsg irBuildCSMsg(CSMSGIDS typeId, CSMSGIDS msgId)
    {
        CSMsg csmsg = BuildCSMsg(typeId);
        if (csmsg.stMsgPara.stCSMulMsgHolderPara != null)
        {
            csmsg.stMsgPara.stCSMulMsgHolderPara.dwMsgID = (uint)msgId;
            csmsg.stMsgPara.stCSMulMsgHolderPara.dwClientUdpTime = (uint)(Time.realtimeSinceStartup * 1000);
            csmsg.stMsgPara.stCSMulMsgHolderPara.stMsgPara.construct((long)msgId);
            if(irPVPMatchData.MatchingResult != null)
                csmsg.stMsgPara.stCSMulMsgHolderPara.dwAccessCode = irPVPMatchData.MatchingResult.dwAccessCode;
        }
        return csmsg;
    }

    public static void DecodingFailedOKProcess()
    {
       
        ssGame.Instance.ResetToMainMenu();
        WGPlatform.Instance.OpenURL(Localization.instance.Get("FeedBack_UrlHome"));
        if (ViewSplash.Instance!=null)
        {
            ViewSplash.Instance.handleShowLogin(3f);
        }
    }

    public static void DecodingFailedCancelProcess()
    {
        ssGame.Instance.ResetToMainMenu();
        if (ViewSplash.Instance != null)
        {
            ViewSplash.Instance.handleShowLogin(3f);
        }
    }

    /// <summary>
    /// Sequence numbers skip 0: at 65535 it returns 65535 and wraps to 0, and the next call bumps
    /// that to 1, returns 1 and stores 2.
    /// </summary>
    private static ushort GetNextSequeue()
    {
        if(mMsgSequeue == 0)
    		mMsgSequeue++;
        ushort nReturn = mMsgSequeue;
        mMsgSequeue = (ushort)(mMsgSequeue + 1);
        return nReturn;
    }

}
