/*
 * Serializes the reply to setting friend update times: the PromptInfo result block followed by the
 * 32-bit UID. Pack and unpack clamp cutVer to 712, pass it to the nested result and stop at the
 * first error. Unlike the set request, no friend list is sent back.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSResSetOutgameFriendLastUpdateTime
    {
            
        public PromptInfo stResultInfo;
        public uint dwUID;
        
        public CSResSetOutgameFriendLastUpdateTime()
        {
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// A cutVer from 1 to 711 fails the BASEVERSION test before anything is written; 0 or
        /// anything above 712 is treated as 712.
        /// </summary>
        public static readonly uint BASEVERSION = 712;
        public static readonly uint CURRVERSION = 712;
        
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
			
            iRet = destBuf.writeUInt32(dwUID);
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
			
            // dwUID is read only after stResultInfo unpacks without error, so a failed result
            // block leaves the previous UID in place.
            iRet = srcBuf.readUInt32(ref dwUID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			return iRet;
   	    }
    }
}
