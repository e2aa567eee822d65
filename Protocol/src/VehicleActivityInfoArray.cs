using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record VehicleActivityInfoArray, nested in protocol messages.
    public class VehicleActivityInfoArray
    {
        public byte bActivityNum;
        public VehicleSkillActivityInfo[] astActivityInfo;

        /// <summary>
        /// All 32 slots are preallocated, so unpack can fill any index below bActivityNum without
        /// allocating.
        /// </summary>
        public VehicleActivityInfoArray()
        {
            astActivityInfo = new VehicleSkillActivityInfo[32];
            for (int i = 0; i < 32; i++) astActivityInfo[i] = new VehicleSkillActivityInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets the count to 0 and reinitialises every slot, including those past the old count.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bActivityNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astActivityInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Layout is one count byte followed by bActivityNum entries. For example, bActivityNum 3
        /// writes 1 byte plus three packed entries.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bActivityNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte is already in destBuf when this fails, so the buffer is left with
                // a partial record.
                if (32 < bActivityNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bActivityNum; i++)
                {
                    ret = astActivityInfo[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bActivityNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Counts above the 32 slots are rejected before indexing. Slots past the count
                // keep their previous contents.
                if (32 < bActivityNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bActivityNum; i++)
                {
                    ret = astActivityInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
