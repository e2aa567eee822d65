/*
 * Serializes the reply to a vehicle refit: a PromptInfo result, a VehicleIDInfo, the refit type
 * and level bytes, and two 32-bit gold amounts, in that order for both pack and unpack. The nested
 * structures receive the clamped cutVer and apply their own gates, while the four plain fields are
 * always written and read. The first non-success code from any step is returned at once.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSResRefitVehiclePara
    {
            
        public PromptInfo stResultInfo;
        public VehicleIDInfo stVehicleID;
        public byte bRefitType;
        public byte bLevel;
        public uint dwConsumedGold;
        public uint dwCurGold;
        
        public CSResRefitVehiclePara()
        {
            // Both nested objects are created here because pack and unpack call methods on them
            // directly, with no null check.
            stResultInfo = new PromptInfo();
            stVehicleID = new VehicleIDInfo();
        }

        /// <summary>
        /// BASEVERSION and CURRVERSION differ, yet no field here is skipped for a lower cutVer; the
        /// value only matters as what is passed to PromptInfo and VehicleIDInfo. For example, a
        /// cutVer of 0 or 300 becomes 176, and a cutVer of 50 stays 50.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 176;
        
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
			
			iRet = stVehicleID.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = destBuf.writeUInt8(bRefitType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = destBuf.writeUInt8(bLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			// The consumed and current gold values are separate fields; neither pack nor unpack
			// derives one from the other.
			iRet = destBuf.writeUInt32(dwConsumedGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            iRet = destBuf.writeUInt32(dwCurGold);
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
			
			iRet = stVehicleID.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = srcBuf.readUInt8(ref bRefitType);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = srcBuf.readUInt8(ref bLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = srcBuf.readUInt32(ref dwConsumedGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            iRet = srcBuf.readUInt32(ref dwCurGold);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			return iRet;
   	    }
    }
}
