/*
 * Serializes a request carrying a single 32-bit UID through the TDR buffer classes: pack writes
 * dwUID with writeUInt32, and unpack reads it back with readUInt32, so both sides must agree on
 * this one-field layout. Both methods first normalise cutVer, then return whatever error the
 * buffer reports.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSReqGetOutgameFriendLastUpdateTime
    {
            
        public uint dwUID;
        
        public CSReqGetOutgameFriendLastUpdateTime()
        {
        }

        /// <summary>
        /// Both bounds are 712. After clamping, a cutVer of 0 or above 712 becomes 712, while any
        /// cutVer from 1 to 711 fails with TDR_ERR_CUTVER_TOO_SMALL before a byte is written or
        /// read.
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
			
			
            iRet = srcBuf.readUInt32(ref dwUID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			return iRet;
   	    }
    }
}
