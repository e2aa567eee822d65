/*
 * Serializes an upgrade request as three fields in fixed order: the 32-bit vehicle ID, a one-byte
 * pay type and a 32-bit parameter version. The layout matches the refit request's except that the
 * middle byte is bPayType, so a reader must already know which message it holds before calling
 * unpack.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSReqUpgradeVehiclePara
    {
            
        public uint dwVehicleID;
        public byte bPayType;
        public uint dwVehicleParamVersion;
        
        public CSReqUpgradeVehiclePara()
        {
        }

        /// <summary>
        /// Both bounds are 1, so any cutVer is accepted: 0 and values above 1 are clamped to 1, and
        /// 1 itself passes the BASEVERSION test.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        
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
			
            iRet = destBuf.writeUInt32(dwVehicleID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = destBuf.writeUInt8(bPayType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            iRet = destBuf.writeUInt32(dwVehicleParamVersion);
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
			
			
            // Reading stops at the first failing field, so on a short buffer dwVehicleID may
            // already hold the new value while bPayType and dwVehicleParamVersion keep their old
            // ones.
            iRet = srcBuf.readUInt32(ref dwVehicleID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = srcBuf.readUInt8(ref bPayType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            iRet = srcBuf.readUInt32(ref dwVehicleParamVersion);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			return iRet;
   	    }
    }
}
