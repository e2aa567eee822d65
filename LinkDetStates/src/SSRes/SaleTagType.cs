namespace SSRes
{
    /// <summary>
    /// Bit index into Commodity.dwSaleTag (ssUtil.CompareSaileTag tests 1 << value), so every value
    /// lies in 0..31. Names that mean the same tag (the not-on-sale tag, the VIP discount, the
    /// VIP-only purchase, the time limit, the normal discount, the vehicle fragment purchase) share
    /// a bit; names tested together on one commodity keep bits of their own.
    /// </summary>
    public enum SaleTagType
    {
        OFFLINE = 0,
        SALE_TAG_TYPE_CLOSE = OFFLINE,
        SaleTag_Vip = 1,
        THING_ALLINONE = SaleTag_Vip,
        VIP_DISCOUNT = SaleTag_Vip,
        ST_DISCOUNT_VIP = SaleTag_Vip,
        SALETAGTYPE_VIP_PROBLEM = SaleTag_Vip,
        SALE_TAG_TYPE_VIP = 2,
        ST_BUY_QUALIFICATION_LIMIT = SALE_TAG_TYPE_VIP,
        SALE_TAG_CLOSE_SHINING = 3,
        SALE_TAG_LIMITED = 4,
        SALE_TAG_LIMITED_TIME = 5,
        ST_TIME_LIMITED = SALE_TAG_LIMITED_TIME,
        SALE_TAG_TYPE_BUY = 6,
        SALE_TAG_TYPE_DOUSHEN = 7,
        SALE_TAG_TYPE_GIFT = 8,
        SALE_TAG_TYPE_WEI = 9,
        ST_ACTIVITY = 10,
        ST_BUY_ACTIVE_VEHICLE = 11,
        ST_BUY_COUNTDOWN = 12,
        ST_BUY_GIFT_SHOP = 13,
        ST_BUY_LOOK_WIN = 14,
        ST_BUY_MONEY_BACK = 15,
        ST_BUY_NORMAL_DISCOUNT = 16,
        ST_DISCOUNT_NORMAL = ST_BUY_NORMAL_DISCOUNT,
        ST_BUY_PVP_SHOP = 17,
        ST_BUY_VEHICLE_FRAGMENT = 18,
        ST_VEHICLE_FRAG_EXCHANGE_ACTIVITY = ST_BUY_VEHICLE_FRAGMENT,
        ST_COMMODITY_PACK = 19,
        ST_EXCLUSIVE_ACTIVITY_CAR = 20,
        ST_EXCLUSIVE_CAR = 21,
        ST_LUCKY_DRAW_ONLY = 22,
        SaleTag_NoLimit = 23,
        THING_CUSTOMERTHANKS50 = 24,
        THING_CUSTOMERTHANKS60 = 25,
        THING_CUSTOMERTHANKS70 = 26,
        THING_CUSTOMERTHANKS80 = 27,
        THING_CUSTOMERTHANKS85 = 28,
        THING_FORBIDDENFORGUEST = 29,
        THING_FORBIDDENFORREALACCOUNT = 30,
        THING_SINGLECOMMODITY = 31,
    }
}
