using tsf4g_tdr_csharp;

namespace Protocol
{
    // Registers the UDP channel for the room.
    public class CSReqMulUdpRegisterPara
    {
        /// <summary>
        /// Layout is dwRoomID then dwAccessCode: 4 + 4 = 8 bytes. unpack reads them in the same
        /// order.
        /// </summary>
        public uint dwRoomID;
        public uint dwAccessCode;

        public CSReqMulUdpRegisterPara()
        {
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // cutVer is clamped but not used after the range check, so every accepted version gets
            // the same 8 bytes.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeUInt32(dwRoomID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Not reached if dwRoomID failed to write, so a failed call never writes dwAccessCode
            // on its own.
            ret = destBuf.writeUInt32(dwAccessCode); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            // A failed read returns at once, and dwAccessCode then keeps its old value.
            ret = srcBuf.readUInt32(ref dwRoomID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt32(ref dwAccessCode); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
