using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record VehicleSkillInfoArray, nested in protocol messages.
    public class VehicleSkillInfoArray
    {
        public ushort wNum;
        public ActivityVehicleSkillInfo[] astVehicleSkillInfo;
        public uint dwVersion;
        public DataVersion stClientVersion;

        /// <summary>
        /// Preallocates 100 entries, the same bound enforced on wNum, so any accepted count can be
        /// indexed directly.
        /// </summary>
        public VehicleSkillInfoArray()
        {
            astVehicleSkillInfo = new ActivityVehicleSkillInfo[100];
            for (int i = 0; i < 100; i++) astVehicleSkillInfo[i] = new ActivityVehicleSkillInfo();
            stClientVersion = new DataVersion();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets the count, every one of the 100 entries and the nested client version, returning
        /// the first failure from an entry.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            wNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astVehicleSkillInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwVersion = 0;
            ret = stClientVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt16(wNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wNum can hold up to 65535; anything above the 100 slots is refused before the
                // array is indexed.
                if (100 < wNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wNum; i++)
                {
                    ret = astVehicleSkillInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // dwVersion and the nested client version come after the list, so their position
                // shifts with wNum; the normalised cutVer is passed down unchanged.
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stClientVersion.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt16(ref wNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Entries past wNum are not read and keep their previous values.
                for (int i = 0; i < (int)wNum; i++)
                {
                    ret = astVehicleSkillInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stClientVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
