/*
 * Keeps one login-award config in a static field, works out the current month and its length from
 * server time, and sends the request to claim an award by index. SetLoginAwardCfg must run before
 * GetLoginAwardCfg can return anything other than null.
 */
using System;
using Protocol;


public class ssLoginAwardData 
{
    /// <summary>
    /// Starts as null and is only replaced by a non-null argument, so a null passed to the setter
    /// keeps the earlier config.
    /// </summary>
    private static MonthAccLoginTaskInfo m_loginAwardCfg = null;
    
    public static void SetLoginAwardCfg(MonthAccLoginTaskInfo para)
    {
        if (para != null)
        {
            m_loginAwardCfg = para;
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("LoginAwardData is error!");
        }
    }


    public static MonthAccLoginTaskInfo GetLoginAwardCfg()
    {
        if (m_loginAwardCfg != null)
        {
            return m_loginAwardCfg;
        }
        return null;

    }

    /// <summary>
    /// Server time is converted to local time first. For example, a time in April returns 4 and
    /// sets the out value to 30.
    /// </summary>
    public static int GetMonthAndDay(out int m_MaxDayInMonth)
    {
        DateTime time = ssUtil.ConvertServerTime2LocalDataTime((uint)ssUtil.GetCurrentServerTime());
        m_MaxDayInMonth = DateTime.DaysInMonth(time.Year, time.Month);
        return time.Month;
    }

    public static void RequestGetAccLoginAward(int index)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_REQ_GET_ACC_LOGIN_AWARD);
        // The index is cast to a byte, so 256 would be sent as 0.
        msg.stMsgPara.stReqGetMonAccLoginAwardImplPara.bCurAwardId = (byte)index;
        Network.Instance.SendCSMsg(ref msg, new CSMsgDelegate(ResponseGetAccLoginAward));
    }

    static void ResponseGetAccLoginAward(CSMsgResult result, CSMsg msg)
    {

        if(result == CSMsgResult.Succeeded)
        {
        }
    }
}
