/*
 * Shows a single upgrade prompt popup, tracked in the static currentPopup. Create destroys any
 * earlier popup, instantiates the prefab under the UI camera, and stores the done callback and
 * message text. Start lays out the buttons according to IsYYBInstalled, fills their labels and
 * hides the download progress. The static progress and size setters act only on the current popup
 * while IsShow is true. Every close path runs DoneMethod before the popup is destroyed.
 */
using UnityEngine;

public class MenuUpgrade : MonoBehaviour
{
    [HideInInspector]
    private static MenuUpgrade currentPopup;

    public delegate void DelegateDoneCallBack();
    [HideInInspector]
    public DelegateDoneCallBack DoneMethod;


    public UIStretch m_Mask;
    public UILabel TextLabel;
    public GameObject SaveUpgradeBtn;
    public GameObject NormalUpgradeBtn;
    public GameObject CancelUpgradeBtn;

    public GameObject YYBDownLoadRoot;
    public UISlider YYBDownLoadProgressBar;
    public UILabel ProgressLabel;

    public UILabel SaveUpgradeBtnLabel;
    public UILabel NormalUpgradeBtnLabel;
    public UILabel YYBUpgradeLabel;

    static public bool IsShow
    {
        get
        {
            return null != currentPopup;
        }
    }

    /// <summary>
    /// Returns null without creating anything when no UI camera exists. Any earlier popup is
    /// released first.
    /// </summary>
    static public MenuUpgrade Create(DelegateDoneCallBack done, string strText)
    {
        ReleaseObject();

        Camera cmCamera = ssGame.UICamera;
        if (null == cmCamera)
        {
            return null;
        }
        
        GameObject goUICamera = cmCamera.gameObject;


        GameObject goMenuUpgrade = null;
        if (null != goUICamera)
        {
            goMenuUpgrade = Instantiate(Resources . Load("UI/Normal/MenuUpgrade")) as GameObject;
            goMenuUpgrade . transform . parent = goUICamera . transform;
            goMenuUpgrade . transform . localPosition = new Vector3(0, 0, -20);
            goMenuUpgrade . transform . localRotation = Quaternion.identity;
			goMenuUpgrade . transform . localScale = Vector3.one;
            goMenuUpgrade . GetComponent<UIAnchor>().uiCamera = goUICamera.camera;
            goMenuUpgrade.GetComponent<MenuUpgrade>().m_Mask.uiCamera = goUICamera.camera;
        }

        MenuUpgrade component = goMenuUpgrade.GetComponent<MenuUpgrade>();

        component.DoneMethod = done;
        component.TextLabel.text = strText;

        // Registering here lets the static setters reach this popup, including SetUpgradeSize when
        // Start runs later.
        currentPopup = component;

        return component;
    }


    static public void ReleaseObject()
    {
        if (null != currentPopup)
        {
            Destroy(currentPopup . gameObject);
            currentPopup = null;
        }
    }

    /// <summary>
    /// The callback runs before destruction, so it can still read this popup's state.
    /// </summary>
    private void OnCloseMenu()
    {
        if (DoneMethod != null)
        {
            DoneMethod();
        }

        // The identity check keeps a stale popup that is closing from destroying a newer popup
        // that replaced it.
        if (this == currentPopup)
        {
            ReleaseObject();
        }
    }

    void Start()
    {
        CheckNeedUpdate();
        if (IsYYBInstalled)
        {
            YYBUpgradeLabel.gameObject.SetActive(false);
            Vector3 v = SaveUpgradeBtnLabel.transform.localPosition;
            v.y = 0f;
            SaveUpgradeBtnLabel.transform.localPosition = v;
        }
        else
        {
            Vector3 v = SaveUpgradeBtnLabel.transform.localPosition;
            v.y = 12f;
            SaveUpgradeBtnLabel.transform.localPosition = v;
            YYBUpgradeLabel.gameObject.SetActive(true);
            YYBUpgradeLabel.text = Localization.instance.Get("YYBUpgradeLabel");
        }

        // Zero sizes give plain button labels with no size suffix appended.
        SetUpgradeSize(0, 0);


        YYBDownLoadRoot.SetActive(false);
    }

    private void CancelUpgrade()
    {
        OnCloseMenu();

        // Closes the popup first, then lets the splash view continue into the next scene without
        // upgrading.
        if (ViewSplash.Instance)
        {
            ViewSplash.Instance.EnterNewScene();
        }
    }

    private void NormalUpgrade()
    {
        // Nothing happens, and the popup stays open, when no splash view exists.
        if (ViewSplash.Instance)
        {
            ViewSplash.Instance.UpdateGameVersion();
            OnCloseMenu();
        }
    }

    //ui button action
    void OnSaveUpgrade()
    {
        // With the store installed, the popup closes and the game returns to the main menu.
        // Otherwise both upgrade buttons are hidden.
        if (IsYYBInstalled)
        {
            CloseAndResetToMainMenu();
            return;
        }
        if (null != NormalUpgradeBtn)
        {
            NormalUpgradeBtn.SetActive(false);
        }

        if (null != SaveUpgradeBtn)
        {
            SaveUpgradeBtn.SetActive(false);
        }
    }

    private void CloseAndResetToMainMenu()
    {
        OnCloseMenu();

        if (ssGame.Instance)
        {
            ssGame.Instance.ResetToMainMenu();
        }
    }

    static public void OnYYBDownLoadProgressChange(int iPercent)
    {
        if (IsShow)
        {
            if (!currentPopup.YYBDownLoadRoot.activeSelf)
            {
                currentPopup.YYBDownLoadRoot.SetActive(true);
            }

            // Out-of-range reports are clamped, so 150 shows as 100 and a full slider of 1.0, and
            // -5 shows as 0.
            iPercent = Mathf.Clamp(iPercent, 0, 100);
            currentPopup.YYBDownLoadProgressBar.sliderValue = iPercent / 100f;

            currentPopup.ProgressLabel.text = iPercent + Localization.instance.Get("LevelGoal_Rate");

            if (iPercent >= 100)
            {
                // Cancelling first means repeated 100% reports keep only one pending close, 0.5
                // seconds after the latest report.
                currentPopup.CancelInvoke("CloseAndResetToMainMenu");
                currentPopup.Invoke("CloseAndResetToMainMenu", 0.5f); 
            }

        }
    }

    static public void SetUpgradeSize(int NormalSize,int SaveSize)
    {
        if (IsShow)
        {
            // A size is appended through the localized template only when it is positive; 0 leaves
            // just the base label.
            currentPopup.SaveUpgradeBtnLabel.text = Localization.instance.Get("SaveUpgradeBtnLabel") + (SaveSize > 0 ? string.Format(Localization.instance.Get("UpgradeSizeLabel"),SaveSize) : string.Empty);
            currentPopup.NormalUpgradeBtnLabel.text = Localization.instance.Get("NormalUpgradeBtnLabel") + (NormalSize > 0 ? string.Format(Localization.instance.Get("UpgradeSizeLabel"), NormalSize) : string.Empty);
        }
    }



    bool _IsYYBInstalled = false;
    bool _bCheckYYBInstalled = false;
    /// <summary>
    /// Returns the stored _IsYYBInstalled field; the first read only marks _bCheckYYBInstalled.
    /// </summary>
    private bool IsYYBInstalled
    {
        get
        {
            if (!_bCheckYYBInstalled)
            {
                _bCheckYYBInstalled = true;
            }

            return _IsYYBInstalled;
        }
    }
    
    void CheckNeedUpdate()
    {
        
    }

    /// <summary>
    /// True only when the phone-GUID bit of the login flags is not set.
    /// </summary>
    static public bool IsCanShowYYBUpgradeMenu(uint LoginFlag)
    {
        bool bCanShow = false;
        if (!ssUtil.GetLoginFlagState(LoginFlag, Protocol.ENMLoginFlagIdx.ENM_LOGINFLAG_PHONE_GUID))
        {           
            bCanShow = true;
        }
        return bCanShow;
    }
}
