/*
 * Serializes a request holding a UID and a counted list of friend update-time entries. Pack writes
 * dwUID, then dwOutgameFriendNum, then that many OutgameFriendUpdateTimeInfo records; unpack reads
 * them in the same order and fills the preallocated entries in place. The count is the only thing
 * telling the reader how many entries follow, so it must match how many array slots the caller has
 * filled.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSReqSetOutgameFriendLastUpdateTime
    {
            
        public uint dwUID;
        public uint dwOutgameFriendNum;
        public OutgameFriendUpdateTimeInfo[] astOutgameFriendUpdateTimeInfo;
        
        public CSReqSetOutgameFriendLastUpdateTime()
        {
            // All 2000 slots are filled up front, so pack and unpack can index any entry below the
            // count without a null check; unpack fills these same objects rather than creating new
            // ones.
            astOutgameFriendUpdateTimeInfo = new OutgameFriendUpdateTimeInfo[2000];
            for (int i = 0; i < 2000; i++)
            {
                astOutgameFriendUpdateTimeInfo[i] = new OutgameFriendUpdateTimeInfo();
            }
        }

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
			
			iRet = destBuf.writeUInt32(dwOutgameFriendNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}

            // Counts above 2000 are rejected because the array holds only 2000 entries. The check
            // runs after the count is written, so when it fails destBuf already holds dwUID and
            // the count.
            if (dwOutgameFriendNum > 2000)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
			
			// cutVer, already clamped to 712, is passed down, so each entry applies its own
			// version gate to the same value.
			for (int i = 0; i < dwOutgameFriendNum; i++)
		    {
				iRet = astOutgameFriendUpdateTimeInfo[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
				    return iRet;
				}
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
			
			iRet = srcBuf.readUInt32(ref dwOutgameFriendNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}

            if (dwOutgameFriendNum > 2000)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
			
			for (int i = 0; i < dwOutgameFriendNum; i++)
		    {
				iRet = astOutgameFriendUpdateTimeInfo[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
				    return iRet;
				}
		    }
            
			return iRet;
   	    }
    }
}
