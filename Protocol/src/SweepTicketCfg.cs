using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record SweepTicketCfg, nested in protocol messages.
    public class SweepTicketCfg
    {
        /// <summary>
        /// Wire layout is bLevelNum, that many nested entries, bConsumeSweepTicketEachStation, then
        /// dwVersion as uint32. Here dwVersion comes last, unlike in TCarActiveCfgArray.
        /// </summary>
        public byte bLevelNum;
        public SysGiveSweepTicketForNoblePlayerCfg[] astSysGiveSweepTicketForNoblePlayerCfg;
        public byte bConsumeSweepTicketEachStation;
        public uint dwVersion;

        public SweepTicketCfg()
        {
            // 100 slots are created up front. unpack fills them in place and never allocates.
            astSysGiveSweepTicketForNoblePlayerCfg = new SysGiveSweepTicketForNoblePlayerCfg[100];
            for (int i = 0; i < 100; i++) astSysGiveSweepTicketForNoblePlayerCfg[i] = new SysGiveSweepTicketForNoblePlayerCfg();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bLevelNum = 0;
            // Every slot is reset, including those past bLevelNum, so a later smaller count leaves
            // no stale data in the unused tail.
            for (int i = 0; i < 100; i++)
            {
                ret = astSysGiveSweepTicketForNoblePlayerCfg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bConsumeSweepTicketEachStation = 0;
            dwVersion = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bLevelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bLevelNum is checked after it is written, so on this error destBuf already holds
                // the count byte.
                if (100 < bLevelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLevelNum; i++)
                {
                    ret = astSysGiveSweepTicketForNoblePlayerCfg[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bConsumeSweepTicketEachStation);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt8(ref bLevelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This bounds the loop to the 100 allocated slots. The two trailing fields are
                // read only if every entry succeeds.
                if (100 < bLevelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLevelNum; i++)
                {
                    ret = astSysGiveSweepTicketForNoblePlayerCfg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bConsumeSweepTicketEachStation);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
