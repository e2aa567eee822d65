/*
 * Serializes a push token and its tag strings in the TDR binary format, using length-prefixed,
 * zero-terminated strings. TagsDBInfo holds one 128-byte tag, TagsDBInfoArray a count and up to 16
 * tags, and XgPushInfo a 1024-byte token followed by the tag array, a type byte and two four-byte
 * words. Each string is written as a four-byte length, filled in after the text and its zero
 * terminator are written. unpack checks that length against the remaining input, the field size
 * and the terminator's position before accepting it. All three types use version 708 only.
 */
using tsf4g_tdr_csharp; 

namespace Protocol 
{ 
    /// <summary>
    /// One tag held as a zero-terminated byte string in a fixed 128-byte array, so at most 127 text
    /// bytes fit.
    /// </summary>
    public class TagsDBInfo
    {
        public byte[] szPushTag;

        public TagsDBInfo()
        {
            szPushTag = new byte[128];
        }

        public static readonly uint BASEVERSION = 708;
        public static readonly uint CURRVERSION = 708;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // iCurPkgLen marks where the four-byte length goes. iOldUsedSize is taken after
            // reserve(4), so it marks where the string bytes begin, and the length counts only the
            // string and its terminator.
            int iCurPkgLen = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            int iOldUsedSize = destBuf.getUsedSize();
            // A text length of 128 or more would leave no room for the terminator inside the
            // 128-byte field, so it is refused before anything after the reserved slot is written.
            int szPushTagLen = TdrTypeUtil.cstrlen(szPushTag);
            if (szPushTagLen >= 128)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            
            iRet = destBuf.writeCString(szPushTag, szPushTagLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The terminator is written explicitly, so the stored length is the text length plus
            // one.
            iRet = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Example: the tag "abc" gives szPushTagLen 3 and writes 3 bytes plus the zero, so
            // iPkgLen is 4 and the tag takes 8 bytes including its prefix.
            int iPkgLen = destBuf.getUsedSize() - iOldUsedSize;

            // This overload takes the saved offset iCurPkgLen, filling the reserved slot with the
            // length instead of appending it.
            iRet = destBuf.writeUInt32((uint)iPkgLen, iCurPkgLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Reads the length, validates it, copies exactly that many bytes into szPushTag, then
        /// checks the terminator so that the length and the string agree.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            uint nPkgLen = 0;
            iRet = srcBuf.readUInt32(ref nPkgLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // These checks reject a length larger than the bytes left in srcBuf, larger than the
            // 128-byte field, or 0. A valid string always carries at least its terminator.
            if ((int)nPkgLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if ((int)nPkgLen > szPushTag.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > nPkgLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            iRet = srcBuf.readCString(ref szPushTag, (int)nPkgLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The last copied byte must be the terminator; for example, a length of 4 over the
            // bytes "abcd" fails here.
            if (szPushTag[nPkgLen - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // A zero earlier in the copied bytes makes cstrlen shorter than the stated length. For
            // a length of 4 over a, zero, b, zero, cstrlen is 1, so 2 differs from 4 and the read
            // fails.
            int iCstrLen = TdrTypeUtil.cstrlen(szPushTag) + 1;
            if (nPkgLen != iCstrLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            return iRet;
        }
   } 



    /// <summary>
    /// A counted list of up to 16 tags, laid out as a count byte followed by the first bNum tags,
    /// each with its own length prefix.
    /// </summary>
    public class TagsDBInfoArray
    {
        public byte bNum;
        public TagsDBInfo[] astTagsDBInfo;

        public TagsDBInfoArray()
        {
            astTagsDBInfo = new TagsDBInfo[16];
            for (int i = 0; i < 16; i++) { astTagsDBInfo[i] = new TagsDBInfo(); }
        }

        public static readonly uint BASEVERSION = 708;
        public static readonly uint CURRVERSION = 708;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt8(bNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // A count above 16 returns TDR_ERR_REFER_SURPASS_COUNT instead of indexing past
            // astTagsDBInfo.
            if (16 < bNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bNum; i++)
            {
            
                iRet = astTagsDBInfo[i].pack(ref destBuf, cutVer); 
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt8(ref bNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (16 < bNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Tags are unpacked in place. On failure, earlier tags hold new text and slots at or
            // past bNum keep their old contents.
            for (int i = 0; i < bNum; i++)
            {
            
                iRet = astTagsDBInfo[i].unpack(ref srcBuf, cutVer); 
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }
   } 



    /// <summary>
    /// Top-level record. The token comes first with its own length prefix, so the reader cannot
    /// locate the tag array until the token has been read.
    /// </summary>
    public class XgPushInfo
    {
        public byte[] szXgPushToken;
        public TagsDBInfoArray stTagsDBInfoArray;
        public byte bLastPushType;
        public uint dwLastPushTime;
        public uint dwRegisterTime;

        public XgPushInfo()
        {
            // The token buffer holds at most 1023 text bytes plus the terminator. pack refuses
            // longer text and unpack refuses a stated length over 1024.
            szXgPushToken = new byte[1024];
            stTagsDBInfoArray = new TagsDBInfoArray();
        }

        public static readonly uint BASEVERSION = 708;
        public static readonly uint CURRVERSION = 708;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Uses the same filled-in length prefix as TagsDBInfo.pack, applied to the 1024-byte
            // token.
            int iCurPkgLen = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            int iOldUsedSize = destBuf.getUsedSize();
            int szXgPushTokenLen = TdrTypeUtil.cstrlen(szXgPushToken);
            if (szXgPushTokenLen >= 1024)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            
            iRet = destBuf.writeCString(szXgPushToken, szXgPushTokenLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            iRet = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            int iPkgLen = destBuf.getUsedSize() - iOldUsedSize;

            iRet = destBuf.writeUInt32((uint)iPkgLen, iCurPkgLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The tag array follows the token immediately and receives the same clamped cut
            // version, which can only be 708 here.
            iRet = stTagsDBInfoArray.pack(ref destBuf, cutVer); 
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bLastPushType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwLastPushTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwRegisterTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The token checks match TagsDBInfo.unpack with a 1024-byte limit. All of them must
            // pass before the tag array and trailing fields are read.
            uint nPkgLen = 0;
            iRet = srcBuf.readUInt32(ref nPkgLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if ((int)nPkgLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if ((int)nPkgLen > szXgPushToken.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > nPkgLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            iRet = srcBuf.readCString(ref szXgPushToken, (int)nPkgLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            if (szXgPushToken[nPkgLen - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int iCstrLen = TdrTypeUtil.cstrlen(szXgPushToken) + 1;
            if (nPkgLen != iCstrLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            iRet = stTagsDBInfoArray.unpack(ref srcBuf, cutVer); 
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bLastPushType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwLastPushTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwRegisterTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
   } 
} 
