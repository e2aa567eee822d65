using Protocol;
using UnityEngine;

/// <summary>
/// Label of one search place on the fragment map: its name, whether it is unlocked (its unlock
/// fire seed is owned) and whether the robot is there. A click previews what the place yields.
/// </summary>
public class ItemFireSeedDebris : MonoBehaviour
{
    public UILabel PlaceNameLabel;
    public Transform LockRoot;
    public Transform CurrentRoot;

    private uint m_PlaceID;

    public uint PlaceID
    {
        get { return m_PlaceID; }
    }

    public bool Unlocked
    {
        get
        {
            SSRes.FireSeedPlace placeCfg = ssPlayerProfile.Instance.GetFireSeedPlace(m_PlaceID);
            if (placeCfg == null || placeCfg.dwUnLockFireSeedID == 0)
            {
                return true;
            }
            FireInfo fire = ssFireSeedData.GetFireSeedInfo(placeCfg.dwUnLockFireSeedID);
            return fire != null && fire.wFireLevel > 0;
        }
    }

    public void Init(uint placeID, FireComInfo comInfo)
    {
        m_PlaceID = placeID;
        if (PlaceNameLabel != null)
        {
            PlaceNameLabel.text = Localization.instance.Get("FireSeedDebrisPlace" + placeID);
        }
        ssUtil.SetObjActive(LockRoot, !Unlocked);
        ssUtil.SetObjActive(CurrentRoot, comInfo != null && comInfo.bCurPlaceID == placeID);
    }

    void OnClick()
    {
        if (MenuComponent<MenuFireSeedObtain>.Instance)
        {
            MenuComponent<MenuFireSeedObtain>.Instance.OnPredictPlace((byte)m_PlaceID);
        }
    }
}
