using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetInstanceJewelInfo, server to client.
    public class CSResGetInstanceJewelInfo
    {
        public PromptInfo stResultInfo;
        public ushort wJewelNum;
        public JewelInfo[] astJewelInfo;
        public ushort wInstanceNum;
        public InstanceItemInfo[] astInstanceItemInfo;

        public CSResGetInstanceJewelInfo()
        {
            stResultInfo = new PromptInfo();
            // Both arrays hold 100 entries. wJewelNum and wInstanceNum are 16-bit, so values from
            // 101 to 65535 can occur, and pack and unpack refuse them.
            astJewelInfo = new JewelInfo[100];
            for (int i = 0; i < 100; i++) astJewelInfo[i] = new JewelInfo();
            astInstanceItemInfo = new InstanceItemInfo[100];
            for (int i = 0; i < 100; i++) astInstanceItemInfo[i] = new InstanceItemInfo();
        }

        /// <summary>
        /// A cutVer below 195 is rejected. A cutVer of 0, or one above 714, is clamped to 714
        /// before it is passed to each nested pack or unpack.
        /// </summary>
        public static readonly uint BASEVERSION = 195;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            wJewelNum = 0;
            // Clears all 100 entries of each array, whatever the counts are.
            for (int i = 0; i < 100; i++)
            {
                ret = astJewelInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            wInstanceNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astInstanceItemInfo[i].construct();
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
                // Each count is written just before its entries, so the layout is count, list,
                // count, list. Reordering these steps breaks the matching unpack.
                ret = destBuf.writeUInt16(wJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // With wJewelNum 3, only astJewelInfo[0] to [2] are written, and the other 97
                // slots are ignored.
                if (100 < wJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wJewelNum; i++)
                {
                    ret = astJewelInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt16(wInstanceNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wInstanceNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wInstanceNum; i++)
                {
                    ret = astInstanceItemInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Stops at the first failing read. Fields after that point keep their previous values.
        /// </summary>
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
                ret = srcBuf.readUInt16(ref wJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wJewelNum; i++)
                {
                    ret = astJewelInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt16(ref wInstanceNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wInstanceNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots from wInstanceNum upward are not touched and may still hold data from an
                // earlier message.
                for (int i = 0; i < (int)wInstanceNum; i++)
                {
                    ret = astInstanceItemInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
