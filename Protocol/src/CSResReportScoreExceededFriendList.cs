/*
 * Wraps a single PromptInfo result as a complete reply. Pack and unpack clamp cutVer, reject
 * values below 710, and then hand the entire body to stResultInfo with that cutVer. The class adds
 * no bytes of its own, so its packed form is exactly PromptInfo's.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSResReportScoreExceededFriendList
    {
            
        public PromptInfo stResultInfo;
        
        public CSResReportScoreExceededFriendList()
        {
            // Created here because pack and unpack call stResultInfo without checking for null.
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// With both bounds at 710, a cutVer of 0 or 800 becomes 710 and passes, while 709 returns
        /// TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 710;
        public static readonly uint CURRVERSION = 710;
        
        public TdrError.ErrorType construct ()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            			 
            return iRet;
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            
            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }            
			
			iRet = stResultInfo.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
            
            return iRet;
        }
    
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
			
			
			iRet = stResultInfo.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
            
			return iRet;
   	    }
    }
}
