using tsf4g_tdr_csharp;

namespace Protocol
{
    // Room parameters: distances and ranges in thousandths, intervals and timeouts in ms, the prop row positions and the start-nitro levels.
    public class CSResMulEnterRoomPara
    {
        public PromptInfo stResultInfo;
        public uint dwTotalDistance;
        public uint dwCompassLength;
        public uint dwRoadBlockID;
        public uint dwHighUDPTranInterval;
        public uint dwLowUDPTranInterval;
        public uint dwP2PChangeUDPTimeout;
        public uint dwUDPChangeTCPTimeout;
        public uint dwTCPHelloInterval;
        public uint dwClientP2PDelayTimeout;
        public byte bItemNumPerRow;
        public ushort wGeneratePropNum;
        public uint[] GenPropDistance;
        public uint dwBalanceDis;
        public uint dwBalanceWidth;
        public uint dwMissleLockWidthRange;
        public uint dwMissleLockAngleRange;
        public uint dwMissleLockZRange;
        public uint dwStartNitroDurationPerLevel;
        public byte bStartNitroAccNum;
        public uint[] StartNitroAcc;

        public CSResMulEnterRoomPara()
        {
            stResultInfo = new PromptInfo();
            // The arrays are sized to the wire caps of 128 and 16. wGeneratePropNum and
            // bStartNitroAccNum say how many leading entries are in use.
            GenPropDistance = new uint[128];
            StartNitroAcc = new uint[16];
        }

        /// <summary>
        /// Valid from version 265. A cutVer from 1 to 264 is refused, and 0 becomes 714.
        /// </summary>
        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // The order of these writes is the wire layout and must stay in step with unpack line
            // for line.
            ret = stResultInfo.pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwTotalDistance); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwCompassLength); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwRoadBlockID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwHighUDPTranInterval); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwLowUDPTranInterval); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwP2PChangeUDPTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwUDPChangeTCPTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwTCPHelloInterval); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwClientP2PDelayTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bItemNumPerRow); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt16(wGeneratePropNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Fails if the count exceeds 128, or if the array, which a caller may have replaced,
            // is null or shorter than the count. A count of 0 needs no array. The count itself has
            // already been written by this point.
            if (128 < wGeneratePropNum || (0 < wGeneratePropNum && (GenPropDistance == null || GenPropDistance.Length < wGeneratePropNum))) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // Each distance is a uint32, so three props take 2 count bytes plus 12 data bytes.
            for (int i = 0; i < wGeneratePropNum; i++)
            {
                ret = destBuf.writeUInt32(GenPropDistance[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = destBuf.writeUInt32(dwBalanceDis); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwBalanceWidth); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwMissleLockWidthRange); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwMissleLockAngleRange); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwMissleLockZRange); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt32(dwStartNitroDurationPerLevel); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bStartNitroAccNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The nitro list follows the same rule, capped at 16 behind a one-byte count.
            if (16 < bStartNitroAccNum || (0 < bStartNitroAccNum && (StartNitroAcc == null || StartNitroAcc.Length < bStartNitroAccNum))) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            for (int i = 0; i < bStartNitroAccNum; i++)
            {
                ret = destBuf.writeUInt32(StartNitroAcc[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = stResultInfo.unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwTotalDistance); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwCompassLength); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwRoadBlockID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwHighUDPTranInterval); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwLowUDPTranInterval); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwP2PChangeUDPTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwUDPChangeTCPTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwTCPHelloInterval); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwClientP2PDelayTimeout); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bItemNumPerRow); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt16(ref wGeneratePropNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The count is checked before the array is touched, so a value over 128 never indexes
            // past the end.
            if (128 < wGeneratePropNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // A null or short array left by a caller is replaced with a full 128-slot one before
            // reading. When the array is reused, entries past the count keep their earlier values.
            if (GenPropDistance == null || GenPropDistance.Length < 128) GenPropDistance = new uint[128];
            for (int i = 0; i < wGeneratePropNum; i++)
            {
                ret = srcBuf.readUInt32(ref GenPropDistance[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = srcBuf.readUInt32(ref dwBalanceDis); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwBalanceWidth); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwMissleLockWidthRange); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwMissleLockAngleRange); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwMissleLockZRange); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwStartNitroDurationPerLevel); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bStartNitroAccNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The one-byte count can reach 255, but only up to 16 is accepted.
            if (16 < bStartNitroAccNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // Same replacement as for GenPropDistance, here with 16 slots.
            if (StartNitroAcc == null || StartNitroAcc.Length < 16) StartNitroAcc = new uint[16];
            for (int i = 0; i < bStartNitroAccNum; i++)
            {
                ret = srcBuf.readUInt32(ref StartNitroAcc[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
