using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response MountJewel, server to client.
    public class CSResMountJewelPara
    {
        public PromptInfo stResultInfo;
        public byte bJewelNum;
        public JewelInfo[] astCurJewelInfo;
        public VehicleRefit stCurVehicleInfo;
        public uint dwCurCombatValue;

        public CSResMountJewelPara()
        {
            stResultInfo = new PromptInfo();
            // 100 slots are preallocated so unpack can fill them in place. pack sends only the
            // first bJewelNum of them.
            astCurJewelInfo = new JewelInfo[100];
            for (int i = 0; i < 100; i++) astCurJewelInfo[i] = new JewelInfo();
            stCurVehicleInfo = new VehicleRefit();
        }

        /// <summary>
        /// A cutVer from 1 to 169 is rejected with TDR_ERR_CUTVER_TOO_SMALL, and 0 means 714.
        /// </summary>
        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bJewelNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astCurJewelInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stCurVehicleInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurCombatValue = 0;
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
                ret = destBuf.writeUInt8(bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bJewelNum is a byte and can hold up to 255, but the array has only 100 slots.
                // The count is already in destBuf when this check fails.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = astCurJewelInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // stCurVehicleInfo follows the variable-length jewel list, so where it sits on the
                // wire depends on bJewelNum.
                ret = stCurVehicleInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurCombatValue);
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
                ret = srcBuf.readUInt8(ref bJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is rejected before any entry is read. Slots past bJewelNum are not
                // reset and keep older data.
                if (100 < bJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelNum; i++)
                {
                    ret = astCurJewelInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stCurVehicleInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurCombatValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
