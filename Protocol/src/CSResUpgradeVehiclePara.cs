/*
 * Serializes the reply to a vehicle upgrade: a PromptInfo result, the vehicle's old and new
 * VehicleIDInfo, then the consumed and current gold and trophy counts as 32-bit values. Pack and
 * unpack follow that order exactly and forward the clamped cutVer to each nested structure. Every
 * step returns the first non-success code, so a failure leaves the buffer or the fields partly
 * processed.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSResUpgradeVehiclePara
    {
            
        public PromptInfo stResultInfo;
        public VehicleIDInfo stOldVehicleID;
        public VehicleIDInfo stNewVehicleID;
        public uint dwConsumedGold;
        public uint dwCurGold;
        public uint dwConsumedTrophy;
        public uint dwCurTrophy;
        
        public CSResUpgradeVehiclePara()
        {
            // All three nested objects are created here because pack and unpack call into them
            // with no null check.
            stResultInfo = new PromptInfo();
            stOldVehicleID = new VehicleIDInfo();
            stNewVehicleID = new VehicleIDInfo();
        }

        /// <summary>
        /// The two bounds differ, but no field here is gated by version. For example, a cutVer of 0
        /// or 500 becomes 176 and a cutVer of 100 stays 100; in each case every field is still
        /// written, and only the nested calls see the different value.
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
			
			// Old and new IDs share the VehicleIDInfo type, so only their order in the stream
			// tells them apart. Swapping these two calls on one side would swap the IDs the other
			// side sees.
			iRet = stOldVehicleID.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = stNewVehicleID.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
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
			
			// Trophy values follow the gold values, and each pair is sent as given, with neither
			// value computed from the other.
			iRet = destBuf.writeUInt32(dwConsumedTrophy);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            iRet = destBuf.writeUInt32(dwCurTrophy);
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
			
			iRet = stOldVehicleID.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = stNewVehicleID.unpack(ref srcBuf, cutVer);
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
			
			iRet = srcBuf.readUInt32(ref dwConsumedTrophy);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            iRet = srcBuf.readUInt32(ref dwCurTrophy);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			return iRet;
   	    }
    }
}
