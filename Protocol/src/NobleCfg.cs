using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record NobleCfg, nested in protocol messages.
    public class NobleCfg
    {
        public byte bLevelNum;
        public NobleInfo[] astNobleInfo;
        public uint dwCfgVersion;

        /// <summary>
        /// The capacity of 32 is the bound that pack and unpack check bLevelNum against.
        /// </summary>
        public NobleCfg()
        {
            astNobleInfo = new NobleInfo[32];
            for (int i = 0; i < 32; i++) astNobleInfo[i] = new NobleInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Constructs all 32 entries, not only the first bLevelNum. It stops and returns the error
        /// of the first entry that fails, leaving later entries and dwCfgVersion untouched.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bLevelNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astNobleInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwCfgVersion = 0;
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
                // The count byte is already written when this fails. A count above 32 still leaves
                // that byte in destBuf.
                if (32 < bLevelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bLevelNum entries go on the wire. The rest are neither written
                // nor read.
                for (int i = 0; i < (int)bLevelNum; i++)
                {
                    ret = astNobleInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwCfgVersion);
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
                // Checked before any entry is read, so the index stays within the 32-slot array.
                // Entries past the count keep their previous contents.
                if (32 < bLevelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bLevelNum; i++)
                {
                    ret = astNobleInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
