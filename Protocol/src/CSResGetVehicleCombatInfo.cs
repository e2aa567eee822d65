using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetVehicleCombatInfo, server to client.
    public class CSResGetVehicleCombatInfo
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// A ushort count (0 to 65535) against 100 slots. Counts from 101 upward fail in both pack
        /// and unpack.
        /// </summary>
        public ushort wVehicleCombatNum;
        public VehicleCombatInfo[] astVehicleCombatInfo;

        public CSResGetVehicleCombatInfo()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are allocated here because construct, pack and unpack index them
            // directly.
            astVehicleCombatInfo = new VehicleCombatInfo[100];
            for (int i = 0; i < 100; i++) astVehicleCombatInfo[i] = new VehicleCombatInfo();
        }

        /// <summary>
        /// Versions below 237 fail with TDR_ERR_CUTVER_TOO_SMALL. A cutVer of 0, or one above 714,
        /// becomes 714 before the check.
        /// </summary>
        public static readonly uint BASEVERSION = 237;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            wVehicleCombatNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astVehicleCombatInfo[i].construct();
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
                ret = destBuf.writeUInt16(wVehicleCombatNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Bounds the count before any entry is packed, so no index past 99 is used.
                if (100 < wVehicleCombatNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wVehicleCombatNum; i++)
                {
                    ret = astVehicleCombatInfo[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt16(ref wVehicleCombatNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same bound on the received count. Entries past wVehicleCombatNum are not read
                // and keep their earlier contents until construct resets them.
                if (100 < wVehicleCombatNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wVehicleCombatNum; i++)
                {
                    ret = astVehicleCombatInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
