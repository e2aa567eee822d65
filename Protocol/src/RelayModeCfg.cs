using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record RelayModeCfg, nested in protocol messages.
    public class RelayModeCfg
    {
        /// <summary>
        /// Layout: the nested RelayBaseCondCfg, then a count byte and that many 32-bit vehicle IDs,
        /// then a count byte and that many SkillInfoArray records. Both counts are capped at 100,
        /// the array capacity.
        /// </summary>
        public RelayBaseCondCfg stRelayBaseCondCfg;
        public byte bAssistVehicleNum;
        public uint[] AssistVehicleIDArray;
        public byte bSkillNum;
        public SkillInfoArray[] astSkillInfoArray;

        public RelayModeCfg()
        {
            stRelayBaseCondCfg = new RelayBaseCondCfg();
            // Both arrays are sized to 100 up front. Only the leading count entries are ever
            // encoded.
            AssistVehicleIDArray = new uint[100];
            astSkillInfoArray = new SkillInfoArray[100];
            for (int i = 0; i < 100; i++) astSkillInfoArray[i] = new SkillInfoArray();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // construct resets all 100 skill slots, not just the first bSkillNum, and stops at the
            // first nested failure.
            ret = stRelayBaseCondCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bAssistVehicleNum = 0;
            Array.Clear(AssistVehicleIDArray, 0, AssistVehicleIDArray.Length);
            bSkillNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astSkillInfoArray[i].construct();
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
                // The normalized cutVer is passed down so nested records encode at the same
                // version.
                ret = stRelayBaseCondCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bAssistVehicleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte is already written when this check fails. For example, 3 vehicles
                // take 1 + 3 × 4 = 13 bytes.
                if (100 < bAssistVehicleNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAssistVehicleNum; i++)
                {
                    ret = destBuf.writeUInt32(AssistVehicleIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bSkillNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bSkillNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSkillNum; i++)
                {
                    ret = astSkillInfoArray[i].pack(ref destBuf, cutVer);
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
                ret = stRelayBaseCondCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bAssistVehicleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 100 from the input is refused before the loop could index past
                // AssistVehicleIDArray.
                if (100 < bAssistVehicleNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAssistVehicleNum; i++)
                {
                    ret = srcBuf.readUInt32(ref AssistVehicleIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bSkillNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bSkillNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSkillNum; i++)
                {
                    // Slots past bSkillNum keep whatever they held before this call.
                    ret = astSkillInfoArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
