using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record GameModeInfo, nested in protocol messages.
    public class GameModeInfo
    {
        public byte bGameModeNum;
        public STGameModeArray[] astGameModeArray;

        /// <summary>
        /// All 100 slots are created up front because pack and unpack index into them without null
        /// checks.
        /// </summary>
        public GameModeInfo()
        {
            astGameModeArray = new STGameModeArray[100];
            for (int i = 0; i < 100; i++) astGameModeArray[i] = new STGameModeArray();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets the count and every slot, and stops at the first slot that reports an error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bGameModeNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astGameModeArray[i].construct();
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
                ret = destBuf.writeUInt8(bGameModeNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte is already in destBuf when this check fails, so a rejected pack
                // still leaves one byte written.
                if (100 < bGameModeNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bGameModeNum slots go on the wire. A count of 3 sends slots 0 to
                // 2, and slots 3 to 99 are ignored.
                for (int i = 0; i < (int)bGameModeNum; i++)
                {
                    ret = astGameModeArray[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bGameModeNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 100 read from the wire is rejected before any slot is indexed.
                if (100 < bGameModeNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bGameModeNum; i++)
                {
                    // Slots past the count are not cleared and keep whatever they held before.
                    ret = astGameModeArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
