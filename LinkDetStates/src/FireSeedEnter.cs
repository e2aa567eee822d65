using UnityEngine;

/// <summary>
/// Entry button of the fire seed system on the garage menu: shows whether the system is locked
/// and whether a fire seed can be upgraded, and sends its clicks to the garage menu
/// (MenuGarage.OnFireSeedEnter), which opens it or asks this entry for the matching tip.
/// </summary>
public class FireSeedEnter : MonoBehaviour
{
    public Transform LockRoot;
    public Transform UnlockRoot;
    /// <summary>
    /// Shown when some fire seed has enough fragments to be upgraded.
    /// </summary>
    public Transform CanUpdateTip;
    public UILabel OwnNumLabel;
    public string ClickFunctionName = "OnFireSeedEnter";

    /// <summary>
    /// Refreshes the entry and makes its buttons report to the garage menu object.
    /// </summary>
    public void RefreshFireSeed(GameObject messageTarget)
    {
        UIButtonMessage[] msgList = GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage msg in msgList)
        {
            msg.target = messageTarget;
            msg.functionName = ClickFunctionName;
        }

        bool locked = ssFireSeedData.ShouldFireSeedEntryLock();
        ssUtil.SetObjActive(LockRoot, locked);
        ssUtil.SetObjActive(UnlockRoot, !locked);
        ssUtil.SetObjActive(CanUpdateTip, !locked && ssFireSeedData.CanAnyFireSeedUpdate());
        if (OwnNumLabel != null)
        {
            OwnNumLabel.text = ssFireSeedData.GetOwnFireSeedNum() + "/" + ssFireSeedData.MAX_FIRE_SEED_NUM;
        }
    }

    /// <summary>
    /// The system is on but not yet open to the player: tells the transforming car level needed.
    /// </summary>
    public void ShowEnterRuleTip()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty,
            string.Format(Localization.instance.Get("FireSeedEnterRule"), ssFireSeedData.GetFireSeedEntryUnLockLevel()));
    }

    /// <summary>
    /// The system is switched off.
    /// </summary>
    public void ShowDisableTip()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty,
            Localization.instance.Get("FireSeedSystemDisable"));
    }
}
