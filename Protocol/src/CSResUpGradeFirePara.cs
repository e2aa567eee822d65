using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response UpGradeFire, server to client.
    public class CSResUpGradeFirePara
    {
        /// <summary>
        /// Two counted arrays of 100 slots each: a 2-byte count followed by its entries, then a
        /// 1-byte count followed by its entries.
        /// </summary>
        public PromptInfo stResultInfo;
        public ushort wUpGradeNum;
        public FireInfo[] astUpGradeArray;
        public byte bItemNum;
        public ItemUseInfo[] astItemArray;

        /// <summary>
        /// Both arrays are filled at creation, so every slot below 100 can be packed, unpacked or
        /// reset.
        /// </summary>
        public CSResUpGradeFirePara()
        {
            stResultInfo = new PromptInfo();
            astUpGradeArray = new FireInfo[100];
            for (int i = 0; i < 100; i++) astUpGradeArray[i] = new FireInfo();
            astItemArray = new ItemUseInfo[100];
            for (int i = 0; i < 100; i++) astItemArray[i] = new ItemUseInfo();
        }

        public static readonly uint BASEVERSION = 540;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets both counts to 0 and all 200 slots, stopping at the first nested error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            wUpGradeNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astUpGradeArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bItemNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astItemArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is written before its range check, so a count above 100 fails with the
                // count already in the buffer.
                ret = destBuf.writeUInt16(wUpGradeNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wUpGradeNum is a ushort and can reach 65535, far beyond the 100 slots; a count
                // of 101 returns TDR_ERR_REFER_SURPASS_COUNT.
                if (100 < wUpGradeNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wUpGradeNum; i++)
                {
                    ret = astUpGradeArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // The item count sits after the last upgrade entry, so its position depends on
                // wUpGradeNum.
                ret = destBuf.writeUInt8(bItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The same 100-slot cap applies to this byte count, which can reach 255.
                if (100 < bItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bItemNum; i++)
                {
                    ret = astItemArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wUpGradeNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked before any entry is read, so a count from the wire cannot run past the
                // array.
                if (100 < wUpGradeNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wUpGradeNum; i++)
                {
                    ret = astUpGradeArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bItemNum; i++)
                {
                    // Slots at and above bItemNum keep their previous contents; construct clears
                    // them.
                    ret = astItemArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
