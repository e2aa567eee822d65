/*
 * Drives one city marker on the anniversary map. Init must run first: it records the 1-based city
 * index, saves the sprites' original colours and fills the localized name and distance labels. The
 * Enable and Current setters then restyle the marker for the locked, unlocked and chosen states.
 * OnGift opens the award menu for the matching checkpoint in ssAnniversaryData.
 */
using UnityEngine;

public class ItemAnniversaryCity : MonoBehaviour
{
    public UISlicedSprite LightSprite;
    private Color LightSprite_OldColor;

    public UISprite CitySprite;
    private Color CitySprite_OldColor;

    public UISlicedSprite LockSprite;

    public GameObject CityNameEnable;
    public GameObject CityNameDisable;

    public UIButton GiftButton;

    public Transform ShowAtChosenTrans;

    public Color DisableCorlor;

    [HideInInspector]
    public int CityIndex;

    public UILabel CityDisLabel;

    public UISprite LandMark;

    public float CitySizeCurrent = 1.5f;

    // 解锁标志
    private BoolCrypto _Enable = new BoolCrypto(false);
    /// <summary>
    /// Setting this recolours the sprites (saved colour when unlocked, DisableCorlor when locked),
    /// swaps the name objects and lock icon, and picks the landmark sprite; the colours it restores
    /// are the ones Init saved.
    /// </summary>
    public bool Enable
    {
        get { return _Enable.Value; }
        set 
        {
            _Enable.Value = value;
            if (LightSprite)
            {
                LightSprite.color = value ? LightSprite_OldColor : DisableCorlor;
            }

            if (CitySprite) 
            {
                CitySprite.color = value ? CitySprite_OldColor : DisableCorlor;
            }

            if (CityNameEnable)
            {
                CityNameEnable.SetActiveRecursively(value);
            }

            if (CityNameDisable)
            {
                CityNameDisable.SetActiveRecursively(!value);
            }

            if (LockSprite)
            {
                LockSprite.gameObject.SetActiveRecursively(!value);
            }

            if (GiftButton)
            {
                // 领奖需要根据 服务器的领奖标志来指定是否显示
                bool bShow = false;
                // CityIndex is 1-based, so city 1 reads checkpoint 0; the button shows only when
                // that checkpoint exists and its bAwardStatus is 1, whether or not the city is
                // unlocked.
                if (ssAnniversaryData.gameInfoPara != null && 0 <= CityIndex -1 &&
                    CityIndex - 1 < ssAnniversaryData.gameInfoPara.dwCheckPointNum)
                {
                    bShow = (ssAnniversaryData.gameInfoPara.astCheckPointInfo[CityIndex - 1].bAwardStatus == 1);
                }
                GiftButton.gameObject.SetActiveRecursively(bShow);
            }

            if (LandMark)
            {
                LandMark.spriteName = value ? "ID_LandmarkOn" : "ID_LandmarkOff";
            }
        }
    }

    // 当前
    private BoolCrypto _Current = new BoolCrypto(false);
    /// <summary>
    /// MakePixelPerfect resets the sprite to its native size before the enlargement, so setting
    /// true twice still gives 1.5× native with the default CitySizeCurrent, not 2.25×.
    /// </summary>
    public bool Current
    {
        get { return _Current.Value; }
        set 
        {
            _Current.Value = value;
            if (ShowAtChosenTrans)
            {
                ShowAtChosenTrans.gameObject.SetActiveRecursively(value);
            }

            if (CitySprite)
            {
                CitySprite.MakePixelPerfect();
                if (value)
                {
                    CitySprite.transform.localScale = CitySprite.transform.localScale * CitySizeCurrent;
                }
            }
        }
    }

    public void OnGift()
    {
        if (ssAnniversaryData.gameInfoPara != null)
        {
            MenuAnniversaryAward.Create();
            // Fills the menu with checkpoint CityIndex − 1's award count and award list; if
            // gameInfoPara is null the menu is not created at all.
            if (MenuAnniversaryAward.m_Instance && 0 <= CityIndex - 1 && CityIndex - 1 <=
                ssAnniversaryData.gameInfoPara.dwCheckPointNum)
            {
                uint dwAwardNum = ssAnniversaryData.gameInfoPara.astCheckPointInfo[CityIndex - 1].dwAwardNum;
                Protocol.AwardInfo[] Award = ssAnniversaryData.gameInfoPara.astCheckPointInfo[CityIndex - 1].astAwardInfo;
                MenuAnniversaryAward.m_Instance.RebuildWidget(CityIndex, dwAwardNum, Award);
            }
        }
    }

    public void Init(int index)
    {
        CityIndex = index;

        if (LightSprite)
        {
            // Captured here so the Enable setter can restore it later; until Init runs, the saved
            // colour is the default Color value.
            LightSprite_OldColor = LightSprite.color;
        }

        if (CitySprite)
        {
            CitySprite_OldColor = CitySprite.color;
        }

        // Both name labels share the text under the key "AnniversaryCity" + index, e.g.
        // "AnniversaryCity4".
        string str = Localization.instance.Get("AnniversaryCity" + index);

        if (CityNameEnable)
        {
            UILabel Label = CityNameEnable.GetComponentInChildren<UILabel>();
            if (Label)
            {
                Label.text = str;
            }
        }

        if (CityNameDisable)
        {
            UILabel Label = CityNameDisable.GetComponentInChildren<UILabel>();
            if (Label)
            {
                Label.text = str;
            }
        }

        if (CityDisLabel)
        {
            CityDisLabel.text = string.Format(Localization.instance.Get("AnniversaryCityDis"), ssAnniversaryData.GetCityDistance(index));
        }

        if (CitySprite)
        {
            // The sprite name pads the index to two digits: index 3 gives "ID_City03".
            CitySprite.spriteName = string.Format("ID_City{0:D2}", CityIndex);
            CitySprite.MakePixelPerfect();
        }
    }

    public void Start()
    {
    }
}
