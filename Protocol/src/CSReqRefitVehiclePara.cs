/*
 * Serializes a refit request as three fields in fixed order: a 32-bit vehicle ID, a one-byte refit
 * type and a 32-bit parameter version. Unpack must read the fields in the same order that pack
 * writes them, because nothing in the stream marks where one field ends. Each step stops at the
 * first non-success code from the buffer, so a failed unpack can leave earlier fields updated and
 * later ones stale.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSReqRefitVehiclePara
    {
            
        public uint dwVehicleID;
        public byte bRefitType;
        public uint dwVehicleParamVersion;
        
        public CSReqRefitVehiclePara()
        {
        }

        /// <summary>
        /// With both bounds at 1, a cutVer of 0 or any larger value is clamped to 1 and 1 itself
        /// passes, so the version check never rejects a call here.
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
			
			// No length or tag precedes any field, so adding a field between these writes would
			// shift everything after it for the reader.
			iRet = destBuf.writeUInt8(bRefitType);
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
			
			
            iRet = srcBuf.readUInt32(ref dwVehicleID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = srcBuf.readUInt8(ref bRefitType);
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
