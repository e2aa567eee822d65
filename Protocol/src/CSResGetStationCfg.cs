using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetStationCfg, server to client.
    public class CSResGetStationCfg
    {
        public PromptInfo stResultInfo;
        public uint dwVersion;
        public ushort wStationNum;
        /// <summary>
        /// Fixed capacity of 10. Only the first wStationNum entries travel on the wire.
        /// </summary>
        public SingleStationCfg[] astStationCfgs;
        public byte bNeedUpdate;

        public CSResGetStationCfg()
        {
            stResultInfo = new PromptInfo();
            // All ten slots are allocated here because construct, pack and unpack index them
            // directly.
            astStationCfgs = new SingleStationCfg[10];
            for (int i = 0; i < 10; i++) astStationCfgs[i] = new SingleStationCfg();
        }

        /// <summary>
        /// Versions below 110 are rejected. A cutVer of 0, or one above 714, becomes 714 before the
        /// check.
        /// </summary>
        public static readonly uint BASEVERSION = 110;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwVersion = 0;
            wStationNum = 0;
            for (int i = 0; i < 10; i++)
            {
                ret = astStationCfgs[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bNeedUpdate = 0;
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
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count precedes the entries so unpack knows how many records to read.
                ret = destBuf.writeUInt16(wStationNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wStationNum is a ushort, but only 10 slots exist. A larger count fails here
                // instead of indexing past the array.
                if (10 < wStationNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wStationNum; i++)
                {
                    ret = astStationCfgs[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdate);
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
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wStationNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same bound on the received count. Slots past wStationNum are not touched and
                // keep their earlier contents; construct clears them.
                if (10 < wStationNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wStationNum; i++)
                {
                    ret = astStationCfgs[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // bNeedUpdate follows the variable-length list, so its offset depends on
                // wStationNum.
                ret = srcBuf.readUInt8(ref bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
