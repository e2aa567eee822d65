/*
 * Serializes the reply to the friend update-time query: a nested PromptInfo result, the UID, a
 * count, and then that many OutgameFriendUpdateTimeInfo entries. Pack and unpack walk the fields
 * in exactly that order and hand the clamped cutVer to every nested pack or unpack, so each nested
 * type applies its own version gate. The list mirrors the one in the set request, with the same
 * 2000-entry ceiling and preallocated entries.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class CSResGetOutgameFriendLastUpdateTime
    {
            
        public PromptInfo stResultInfo;
        public uint dwUID;
        public uint dwOutgameFriendNum;
        public OutgameFriendUpdateTimeInfo[] astOutgameFriendUpdateTimeInfo;
        
        public CSResGetOutgameFriendLastUpdateTime()
        {
            stResultInfo = new PromptInfo();
            // Every slot is created here, so indexing below the count never meets null. Because
            // unpack reuses these objects, entries past the received count keep whatever they held
            // before.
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
			
			// The nested result block goes first and is written by PromptInfo's own pack, which
			// receives the same clamped cutVer.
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
			
			iRet = destBuf.writeUInt32(dwOutgameFriendNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}

            // The same 2000 ceiling applies on pack. The count has already been written when this
            // check fails, so destBuf is left partly filled.
            if (dwOutgameFriendNum > 2000)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
			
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
			
			
			iRet = stResultInfo.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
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

            // A received count above 2000 is rejected before the loop because the array has only
            // 2000 slots. A count of 0 skips the loop and leaves the list untouched.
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
