using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetFloatingLayerAD, server to client.
    public class CSResGetFloatingLayerADPara
    {
        public PromptInfo stResultInfo;
        public ActivityQualifyInfo stActivityQualifyInfo;
        public byte bURLNum;
        public StURL[] astStURL;
        public byte bActivityQualifyNum;

        /// <summary>
        /// astStURL has 32 slots, so bURLNum must stay within 0 to 32.
        /// </summary>
        public CSResGetFloatingLayerADPara()
        {
            stResultInfo = new PromptInfo();
            stActivityQualifyInfo = new ActivityQualifyInfo();
            astStURL = new StURL[32];
            for (int i = 0; i < 32; i++) astStURL[i] = new StURL();
        }

        /// <summary>
        /// With BASEVERSION 1, any cutVer is accepted once 0 and values above 714 are clamped to
        /// 714.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stActivityQualifyInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bURLNum = 0;
            // All 32 entries are reset, not only the first bURLNum.
            for (int i = 0; i < 32; i++)
            {
                ret = astStURL[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bActivityQualifyNum = 0;
            return ret;
        }

        /// <summary>
        /// Order is prompt, qualify info, URL count, URLs, then bActivityQualifyNum. unpack mirrors
        /// this order.
        /// </summary>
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
                ret = stActivityQualifyInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bURLNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count byte of 33 to 255 is rejected here, after it has already been written.
                if (32 < bURLNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bURLNum; i++)
                {
                    ret = astStURL[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // A plain byte that is not a loop bound here. It must stay after the URL list to
                // match unpack.
                ret = destBuf.writeUInt8(bActivityQualifyNum);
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
                ret = stActivityQualifyInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bURLNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Guards the loop so at most 32 entries are read.
                if (32 < bURLNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bURLNum; i++)
                {
                    // Entries at bURLNum and above keep their previous values.
                    ret = astStURL[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bActivityQualifyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
