using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record RelayReqStartGameInfo, nested in protocol messages.
    public class RelayReqStartGameInfo
    {
        /// <summary>
        /// Layout: a count byte and that many RelayVehicleInfoArray records (at most 100), then a
        /// count byte and that many one-byte skill IDs (at most 32).
        /// </summary>
        public byte bRelayVehicleNum;
        public RelayVehicleInfoArray[] astRelayVehicleInfoArray;
        public byte bTeamSkillNum;
        public byte[] szSkillIDArray;

        public RelayReqStartGameInfo()
        {
            astRelayVehicleInfoArray = new RelayVehicleInfoArray[100];
            for (int i = 0; i < 100; i++) astRelayVehicleInfoArray[i] = new RelayVehicleInfoArray();
            // szSkillIDArray holds raw IDs, one per byte. It is encoded element by element, with
            // no length prefix and no terminator.
            szSkillIDArray = new byte[32];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bRelayVehicleNum = 0;
            // All 100 vehicle slots are reset regardless of bRelayVehicleNum, and the first nested
            // failure stops the reset.
            for (int i = 0; i < 100; i++)
            {
                ret = astRelayVehicleInfoArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bTeamSkillNum = 0;
            Array.Clear(szSkillIDArray, 0, szSkillIDArray.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bRelayVehicleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRelayVehicleNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRelayVehicleNum; i++)
                {
                    ret = astRelayVehicleInfoArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bTeamSkillNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The two lists have different caps, 100 and 32, and each check matches its own
                // array length. For example, 2 skills add 1 + 2 = 3 bytes.
                if (32 < bTeamSkillNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bTeamSkillNum; i++)
                {
                    ret = destBuf.writeUInt8(szSkillIDArray[i]);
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
                ret = srcBuf.readUInt8(ref bRelayVehicleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRelayVehicleNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRelayVehicleNum; i++)
                {
                    ret = astRelayVehicleInfoArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bTeamSkillNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is checked before indexing szSkillIDArray. Entries past bTeamSkillNum
                // keep their old values.
                if (32 < bTeamSkillNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bTeamSkillNum; i++)
                {
                    ret = srcBuf.readUInt8(ref szSkillIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
