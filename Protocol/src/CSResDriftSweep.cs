using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response DriftSweep, server to client.
    public class CSResDriftSweep
    {
        public PromptInfo stResultInfo;
        public uint dwCurPhysicalPoint;
        public uint dwCurSweepTicket;
        public uint dwCurChallNum;
        public byte bSweepCount;
        public SweepAwards[] astSweepAwards;
        public byte bExtraNum;
        public AwardInfo[] astExtraAwards;
        public uint dwCurSilver;
        public uint dwDriftExpPerRound;
        public uint dwSilverPerRound;

        public CSResDriftSweep()
        {
            stResultInfo = new PromptInfo();
            // Every slot is allocated up front, so pack and unpack can index any entry below the
            // limit without meeting null.
            astSweepAwards = new SweepAwards[32];
            for (int i = 0; i < 32; i++) astSweepAwards[i] = new SweepAwards();
            astExtraAwards = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astExtraAwards[i] = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 600;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurPhysicalPoint = 0;
            dwCurSweepTicket = 0;
            dwCurChallNum = 0;
            bSweepCount = 0;
            // Resets every slot, not only the first bSweepCount, so a reused object keeps no old
            // awards.
            for (int i = 0; i < 32; i++)
            {
                ret = astSweepAwards[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bExtraNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astExtraAwards[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwCurSilver = 0;
            dwDriftExpPerRound = 0;
            dwSilverPerRound = 0;
            return ret;
        }

        /// <summary>
        /// The wire order here is a contract that unpack mirrors. The scalars in this type take 26
        /// bytes: three 4-byte values, two count bytes, then three more 4-byte values, plus the
        /// nested parts. Every field is written for any accepted cutVer, which is only passed on to
        /// nested types.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above 714, becomes 714. Values 1 to 599 fail below.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurPhysicalPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurSweepTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurChallNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bSweepCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // By this point the count byte is already in destBuf, so a count above 32 returns
                // with a partial message. bSweepCount is a byte and can hold up to 255, but the
                // array has only 32 slots.
                if (32 < bSweepCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bSweepCount entries go on the wire, and the remaining slots are
                // skipped. A count of 0 writes no entries.
                for (int i = 0; i < (int)bSweepCount; i++)
                {
                    ret = astSweepAwards[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bExtraNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bExtraNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bExtraNum; i++)
                {
                    ret = astExtraAwards[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwCurSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDriftExpPerRound);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSilverPerRound);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Must read the fields in exactly the order pack writes them. A failure midway leaves the
        /// earlier fields overwritten and the later ones unchanged.
        /// </summary>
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
                ret = srcBuf.readUInt32(ref dwCurPhysicalPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurSweepTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurChallNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bSweepCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This check must come before the loop, which indexes the fixed 32-slot array. On
                // this error, bSweepCount keeps the out-of-range value just read.
                if (32 < bSweepCount) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSweepCount; i++)
                {
                    ret = astSweepAwards[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bExtraNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same rule for the extra awards, with 100 slots. bExtraNum keeps the rejected
                // value.
                if (100 < bExtraNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bExtraNum; i++)
                {
                    ret = astExtraAwards[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwCurSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDriftExpPerRound);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSilverPerRound);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
