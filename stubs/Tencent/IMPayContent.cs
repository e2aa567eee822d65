// Stand-in for Tencent iMSDK: the order and set-up records the game fills for payment.
using System.Collections.Generic;

namespace Tencent.iMSDK
{
    public class IMPayInfo
    {
        public bool EnableLog;
        public string Custom;
        public string Environment;
        public string Local;
        public string OfferId;
        public string OpenId;
        public string OpenKey;
        public string Pf;
        public string PfKey;
        public string SessionId;
        public string SessionType;
    }

    public class IMPayPrepareContent
    {
        public string AppId;
        public string OpenId;
        public string OpenKey;
        public string SessionId;
        public string SessionType;
        public string SessionChannel;
        public string Pf;
        public string PfKey;
        public string ZoneId;
        public string Env;
        public string Local;
    }

    public class IMPayContent
    {
        public string AppId;
        public string OfferId;
        public string Custom;
        public int ProductType;
        public string ProductId;
        public string VarItem;
        public string PayItem;
        public int Quantity;
        public bool IsDepositGameCoin;
        public string Country;
        public string CurrencyType;
        public string ResId;
        public string Extend;
        public string OpenId;
        public string OpenKey;
        public string Pf;
        public string PfKey;
        public string SessionId;
        public string SessionType;
        public string ZoneId;
    }

    public class IMMidasPayContent
    {
        public string OfferId;
        public string UserId;
        public string OpenId;
        public string OpenKey;
        public string SessionId;
        public string SessionType;
        public string SessionChannel;
        public string ZoneId;
        public string Pf;
        public string PfKey;
        public string ProductType;
        public string ProductId;
        public string IsCanChange;
        public string ResId;
        public string Country;
        public string CurrencyType;
        public string PayChannel;
        public string AcctType;
        public string ProvideUin;
        public string ProvideType;
        public string Extend;
        public string Extras;
        public string BuyGameOrGoodsOrMonth;
        public string SaveValue;
        public string SaveAmount;
    }

    public class IMUJoyPayContent
    {
        public string Count;
        public string OutOrderId;
        public string Price;
        public string ProductId;
        public string RequestCode;
        public string RoleId;
        public string RoleLevel;
        public string RoleName;
        public string ServerId;
    }

    public class IMUJoySkuContent
    {
        public List<string> SkuList = new List<string>();
    }
}
