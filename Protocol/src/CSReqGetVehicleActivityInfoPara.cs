/*
 * Serializes a request whose only field is the byte bDummyData, so its packed form is that one
 * value, written with writeUInt8 and read back with readUInt8. Pack and unpack share the same
 * version gate and pass the buffer's error code back unchanged when the write or read fails.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSReqGetVehicleActivityInfoPara
    {
            
        public byte bDummyData;
        
        public CSReqGetVehicleActivityInfoPara()
        {
        }

        /// <summary>
        /// Both bounds are 7. A cutVer of 0 or 9 is clamped to 7 and passes, while a cutVer of 3 is
        /// below BASEVERSION and returns TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 7;
        public static readonly uint CURRVERSION = 7;
        
        /// <summary>
        /// Sets no field and always reports success.
        /// </summary>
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
			
            iRet = destBuf.writeUInt8(bDummyData);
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
			
			
            iRet = srcBuf.readUInt8(ref bDummyData);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			return iRet;
   	    }
    }
}
