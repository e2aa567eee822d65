using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response DriftEndRound, server to client.
    public class CSResDriftEndRound
    {
        public PromptInfo stResultInfo;
        public Awards stAwards;
        public byte bResult;
        public byte bMyCarNum;
        public DriftEndGameResult[] astMyDriftGameResult;
        public byte bRivalCarNum;
        public DriftEndGameResult[] astRivalDriftGameResult;
        public uint dwMyTeamTotalScore;
        public uint dwRivalTeamTotalScore;
        public uint dwDriftExpPerRound;
        public uint dwSilverPerRound;
        public uint[] BeforeCarExp;
        public uint[] AfterCarExp;

        public CSResDriftEndRound()
        {
            stResultInfo = new PromptInfo();
            stAwards = new Awards();
            // Both result arrays and both exp arrays get 100 slots. This matches the range checks
            // below, which reject counts above 100.
            astMyDriftGameResult = new DriftEndGameResult[100];
            for (int i = 0; i < 100; i++) astMyDriftGameResult[i] = new DriftEndGameResult();
            astRivalDriftGameResult = new DriftEndGameResult[100];
            for (int i = 0; i < 100; i++) astRivalDriftGameResult[i] = new DriftEndGameResult();
            BeforeCarExp = new uint[100];
            AfterCarExp = new uint[100];
        }

        /// <summary>
        /// Versions below 600 are rejected after clamping. A cutVer of 0 becomes 714 and passes.
        /// </summary>
        public static readonly uint BASEVERSION = 600;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stAwards.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bResult = 0;
            bMyCarNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astMyDriftGameResult[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bRivalCarNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astRivalDriftGameResult[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwMyTeamTotalScore = 0;
            dwRivalTeamTotalScore = 0;
            dwDriftExpPerRound = 0;
            dwSilverPerRound = 0;
            // Array.Clear zeroes all 100 slots of both exp arrays, not just the first bMyCarNum.
            Array.Clear(BeforeCarExp, 0, BeforeCarExp.Length);
            Array.Clear(AfterCarExp, 0, AfterCarExp.Length);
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
                // stAwards is always packed, between the result info and bResult.
                ret = stAwards.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bResult);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bMyCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bMyCarNum and bRivalCarNum are independent bytes, each capped at 100. A value
                // from 101 to 255 fails after its count byte is already written.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = astMyDriftGameResult[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bRivalCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRivalCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRivalCarNum; i++)
                {
                    ret = astRivalDriftGameResult[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwMyTeamTotalScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRivalTeamTotalScore);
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
            {
                // BeforeCarExp has no count of its own on the wire. Its length is bMyCarNum, one
                // entry per own car, and bRivalCarNum plays no part.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // With bMyCarNum 3, this writes 12 bytes here and 12 more for AfterCarExp, at the
                // very end of the message.
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = destBuf.writeUInt32(BeforeCarExp[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // AfterCarExp uses the same bMyCarNum, so entry i here and entry i in BeforeCarExp
                // share the same index.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = destBuf.writeUInt32(AfterCarExp[i]);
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
                ret = stAwards.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bResult);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bMyCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Result slots at or past their count keep old values. construct resets all of
                // them before reuse.
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = astMyDriftGameResult[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bRivalCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRivalCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRivalCarNum; i++)
                {
                    ret = astRivalDriftGameResult[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwMyTeamTotalScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRivalTeamTotalScore);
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
            {
                // This depends on bMyCarNum as read earlier in this call, so these loops must stay
                // after that read. Reordering them would read the arrays with the wrong length.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    // Exp entries at or past bMyCarNum are not overwritten and keep values from
                    // earlier use.
                    ret = srcBuf.readUInt32(ref BeforeCarExp[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = srcBuf.readUInt32(ref AfterCarExp[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
