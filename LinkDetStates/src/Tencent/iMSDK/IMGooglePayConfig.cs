namespace Tencent.iMSDK
{
/// <summary>
/// Fixed order settings of the Google-channel payments (Boku carrier billing and LanMeza cards):
/// the product type sent with each order, the country whose currency is charged, and that the
/// purchase deposits game coins.
/// </summary>
public static class IMGooglePayConfig
{
    /// <summary>Product type of a Boku carrier-billing order.</summary>
    public const int PRODUCT_TYPE_BOKU = 0;
    /// <summary>Product type of a LanMeza card order.</summary>
    public const int PRODUCT_TYPE_LANMEZA = 1;
    /// <summary>Both channels charge in the currency of Vietnam.</summary>
    public const int COUNTRY_LANMEZA = (int)Protocol.ENMCOUNTRY.ENM_VN_VIETNAM;
    /// <summary>The purchases are game-coin deposits.</summary>
    public const bool IS_DEPOSIT_GAMECOIN = true;
}
}
