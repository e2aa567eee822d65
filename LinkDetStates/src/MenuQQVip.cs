/*
 * Shows whether the player can open or renew the normal and super membership, based on the level
 * from ssUtil.GetQQVipLevelByUID. Each button passes its own service code to OpenQQVipOnAndroid
 * and records the requested level in iPayQQVipLevel. A later callback of "true" stores that level
 * in ssPlayerInfo and refreshes the menu. A callback without a preceding button press stores 0,
 * the initial value.
 */
using UnityEngine;
using SSRes;
using Protocol;

public class MenuQQVip : MenuComponent<MenuQQVip>
{
    public UILabel LabelNormalQQVip;
    public UILabel LabelSuperQQVip;

    IntCrypto iPayQQVipLevel = new IntCrypto(0);

    void Awake()
    {

    }

    // 重建
    public override void RebuildWidget()
    {
        // Both labels must be assigned; any level other than 0, 1 or 2 leaves the texts unchanged.
        if (LabelNormalQQVip && LabelSuperQQVip)
        {
            int iTmp = ssUtil.GetQQVipLevelByUID(ssPlayerInfo.ID);

            switch (iTmp)
            {
                case 0:
                    LabelNormalQQVip.text = Localization.instance.Get("OpenNormalQQVip");
                    LabelSuperQQVip.text = Localization.instance.Get("OpenSuperQQVip");
                    break;
                case 1:
                    LabelNormalQQVip.text = Localization.instance.Get("RenewNormalQQVip");
                    LabelSuperQQVip.text = Localization.instance.Get("OpenSuperQQVip");
                    break;
                case 2:
                    LabelNormalQQVip.text = Localization.instance.Get("RenewNormalQQVip");
                    LabelSuperQQVip.text = Localization.instance.Get("RenewSuperQQVip");
                    break;
                default:
                    break;
            }
        }
    }

    public void OnPressQQVipBtn()
    {
        OpenQQVipOnAndroid("LTMCLUB");// 普通QQ会员服务代码

        // OnPayQQVipCallBack later copies this requested level into the profile.
        iPayQQVipLevel.Value = 1;
    }

    public void OnPressSuperQQVipBtn()
    {
        OpenQQVipOnAndroid("CJCLUBT");// 超级QQ会员服务代码

        iPayQQVipLevel.Value = 2;
    }

    public void OpenQQVipOnAndroid(string ServiceCode)
    {
    }

    // 回调
    public void OnPayQQVipCallBack(string strResult)
    {
        ssLogger.Log("OnPayQQVipCallBack -> " + strResult);
        // Only the exact string "true" applies the level; any other result leaves the player's
        // level unchanged.
        if (strResult == "true")
        {
            ssPlayerInfo.QQVipLevel = iPayQQVipLevel.Value;

            MenuQQVip.Refresh();
        }
    }
}
