/*
 * Serializes one friend entry: a length-prefixed, zero-terminated friend UID string held in a
 * 128-byte array, followed by a 32-bit update time and a one-byte flag. Pack writes a placeholder
 * length, then the string and its terminator, and then backfills the length. Unpack reads that
 * length and checks it against the remaining input, the array size and the terminator before
 * reading the other two fields.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    public class OutgameFriendUpdateTimeInfo
    {
        public byte[] szFriendUID;
        public uint dwUpdateTime;
        public byte bNeedSendInviteRequest;
        
        public OutgameFriendUpdateTimeInfo()
        {
            // Pack accepts strings of up to 127 bytes so the terminator still fits, and unpack
            // accepts a prefixed length of at most 128.
            szFriendUID = new byte[128];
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
			
            int cur1 = destBuf.getUsedSize();
            // Four bytes are reserved at cur1 for the length prefix, which is only known once the
            // string has been written.
            iRet = destBuf.reserve(4);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
            int cur2 = destBuf.getUsedSize();
            int strRealLen = TdrTypeUtil.cstrlen(szFriendUID);
            // A real length of 128 or more leaves no room for the terminator, so it is rejected
            // when only the reserved prefix has been written.
            if (strRealLen >= 128)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szFriendUID, strRealLen);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
            iRet = destBuf.writeUInt8(0);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
            // nSize counts the bytes written since cur2, which is the string plus its terminator;
            // for "abc" that is 3 + 1 = 4, and that value is written into the reserved slot at
            // cur1.
            int nSize = destBuf.getUsedSize() - cur2;
            iRet = destBuf.writeUInt32((uint)nSize, cur1);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
			
            iRet = destBuf.writeUInt32(dwUpdateTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = destBuf.writeUInt8(bNeedSendInviteRequest);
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
			
			uint nTotalSize = 0;
            iRet = srcBuf.readUInt32 (ref nTotalSize);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
            // The prefix is checked against the unread input first, so a declared length longer
            // than the remaining data returns TDR_ERR_SHORT_BUF_FOR_READ before any string byte is
            // read.
            if ((int)nTotalSize > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            int strBufLen = szFriendUID.GetLength(0);

            // The length must fit the 128-byte array and must be at least 1, since even an empty
            // string carries its terminator.
            if ((int)nTotalSize >  strBufLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            else if (nTotalSize < 1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            iRet = srcBuf.readCString(ref szFriendUID, (int)nTotalSize);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }

            // The last byte within the declared length must be the terminator, and the count that
            // cstrlen reports plus one must equal the prefix; for a prefix of 4 holding
            // 'a','b','c',0, both checks pass.
            if (szFriendUID[nTotalSize - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int  strRealLen = TdrTypeUtil.cstrlen(this.szFriendUID) + 1;
            if (nTotalSize != strRealLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            iRet = srcBuf.readUInt32(ref dwUpdateTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
			
			iRet = srcBuf.readUInt8(ref bNeedSendInviteRequest);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}
            
			return iRet;
   	    }
    }
}
