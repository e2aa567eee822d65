using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record Content, nested in protocol messages.
    public class Content
    {
        public ItemValue stItemValue;
        public ContentData stData;
        public uint dwGoldNum;
        public uint dwTireNum;

        public Content()
        {
            stItemValue = new ItemValue();
            stData = new ContentData();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stItemValue.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stData.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwGoldNum = 0;
            dwTireNum = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stItemValue.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stData.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwGoldNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTireNum);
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
                ret = stItemValue.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stData.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwGoldNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
