/*
 * Runs the garage car viewer: it shows the current car's description and logo, and for
 * transformable cars it handles touches on the 3D model, the transform and capture buttons and a
 * timed speech bubble. The current car is read from Garage's total car list at its current index.
 * Update raycasts the first touch from the garage camera each frame and turns hits on named model
 * parts into animations on the car's Transform_Garage component. It then reapplies button
 * visibility in UpdateCapture. RebuildWidget resets the buttons and fills the text on each
 * rebuild, and SetBackTarget chooses where OnBackHome goes once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SSRes;

public class MenuViewCar : MenuComponent<MenuViewCar>
{
    /// <summary>
    /// Camera used for touch raycasts; it stays null when no Garage exists at Awake, which turns
    /// off all touch handling.
    /// </summary>
    private Camera TransformCamera;
    private RaycastHit info;
    /// <summary>
    /// Number of begun taps on the model that triggers the multi-touch animation.
    /// </summary>
    public int m_TouchNumBase = 5;
    private int touchNum;
    /// <summary>
    /// Time of the last speech bubble; a new one may appear once more than 8 seconds have passed
    /// since it.
    /// </summary>
    public float lastTime = 0;
    /// <summary>
    /// Seconds a speech bubble stays up before HideTalk runs.
    /// </summary>
    public float TackCDTime = 1.5f;

    // manor
    public bool isInShareTCar = false;
    /// <summary>
    /// One-shot return state for OnBackHome; STATE_NULL means go back to the garage.
    /// </summary>
    private ViewGarage.UIState backUIState = ViewGarage.UIState.STATE_NULL;
    public GameObject m_ButtonRight = null;
    public GameObject m_Top = null;
    public GameObject m_TopRight = null;
    public GameObject m_CarDesc = null;
    public UILabel m_labDesc = null;
    public UISprite m_Logo = null;
    private bool bOpenShare = false;
    public GameObject m_objShareStr;
    public GameObject m_objSharedStr;
    public GameObject m_objShareBtn;
    public GameObject m_objTransformBtn;
    public GameObject m_objCapTcarBtn;
    public GameObject m_objTalk;
    public UILabel m_UITalk;
    public UISprite m_PlatIcon;

    /// <summary>
    /// 1 shows the "share" string, and any other value shows the "shared" string.
    /// </summary>
    private int m_iShowBtnState = 1;
    // end of manor

    // VehiclePanel
    private void Awake()
    {
        touchNum = 0;
        if (Garage.Instance)
        {
            TransformCamera = Garage.m_CameraPos1.GetComponent<Camera>();
        }
    }

    void Update()
    {
        bool bActive = false;
        if (TransformCamera != null)
        {
            int fingerNum = Input.touchCount;
            if (fingerNum > 0)
            {
                // Only the first touch is raycast; the hit is stored in info for the part checks
                // below.
                bActive = Physics.Raycast(TransformCamera.ScreenPointToRay(Input.touches[0].position), out info);
            }
        }

        if (bActive && CanTcarTransform())
        {
            // Counts separate taps on the model: only the frame a touch begins is counted.
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                ++touchNum;
            }
            // Hits on the head and on the listed limb, spine and tail parts play their animations
            // on every frame the touch hits, not only when it begins.
            string objName = info.transform.name;
            if ("Head" == objName)
            {
                OnPlayAnimation(GarageTcarTransType.TR_HEAD);
            }
            else if ("LegDown_L" == objName || "LegDown_R" == objName || 
                "ArmDown_L" == objName || "ArmDown_01" == objName ||
                "LeftCalf" == objName || "RightCalf" == objName ||
                "LeftHand" == objName || "RightHand" == objName ||
                "LeftFoot" == objName || "RightFoot" == objName ||
                "LeftElbow" == objName || "RightElbow" == objName ||
                "Spine01" == objName || "Tail01" == objName || "Tail02" == objName || "TailWeapon" == objName)
            {
                OnPlayAnimation(GarageTcarTransType.TR_BODY_RIGHT_HAND);
            }
        }

        // E.g. with the default base of 5, the fifth begun tap plays the multi-touch animation and
        // the count starts over.
        if (touchNum >= m_TouchNumBase)
        {
            OnPlayAnimation(GarageTcarTransType.TR_MULTI_TOUCH);
            touchNum = 0;
        }

        // Button visibility is reapplied every frame, overriding what RebuildWidget set for the
        // capture and transform buttons.
        UpdateCapture();

        // For transformable cars a new bubble is tried once 8 seconds have passed since lastTime.
        if (ssUtil.IsTCar(GetCurCarID()) && Time.time > lastTime + 8)
        {
            UpdateTalk();
        }
    }

    void UpdateTalk()
    {
        if (Garage.Instance && !isInShareTCar)
        {
            Transform_Garage trCar = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
            if (trCar != null && trCar.robotActive && m_objTalk)
            {
                // lastTime only advances when a bubble is actually shown, so while the robot is
                // inactive the check repeats each frame.
                lastTime = Time.time;
                m_objTalk.SetActiveRecursively(true);
                // The integer range excludes its upper bound, so the key ends in 1, 2 or 3.
                int index = UnityEngine.Random.Range(1, 4);
                string key = "ShareTCar_Talk" + index;
                if (m_UITalk)
                {
                    m_UITalk.text = Localization.instance.Get(key);
                }
                Invoke("HideTalk", TackCDTime);
            }
        }
    }

    void HideTalk()
    {
        if (m_objTalk)
        {
            m_objTalk.SetActiveRecursively(false);
        }
    }

    void UpdateCapture()
    {
        uint carid = GetCurCarID();
        bool isTCar = false;

        isTCar = ssUtil.IsTCar(carid);

        // The capture button needs a transformable car the player owns, sharing open, a model able
        // to capture and no share in progress; the transform button drops the ownership and
        // sharing checks.
        if (isTCar && HasThisCar(carid) && bOpenShare && CanCapTcar() && !isInShareTCar)
        {
            m_objCapTcarBtn.SetActiveRecursively(true);
        }
        else
        {
            m_objCapTcarBtn.SetActiveRecursively(false);
        }

        if (isTCar && CanCapTcar() && !isInShareTCar)
        {
            m_objTransformBtn.SetActiveRecursively(true);
        }
        else
        {
            m_objTransformBtn.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Like CanCapTcar, it answers false when there is no garage or the current car has no
    /// Transform_Garage component.
    /// </summary>
    bool CanTcarTransform()
    {
        if (Garage.Instance) 
        {
            Transform_Garage trCar = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
            if (trCar != null)
            {
                return trCar.CanTcarTransform();
            }
            return false;
        }

        return false;
    }

    bool CanCapTcar()
    {
        if (Garage.Instance)
        {
            Transform_Garage trCar = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
            if (trCar != null)
            {
                return trCar.CanCapTcar();
            }
            return false;
        }

        return false;
    }

    /// <summary>
    /// An owned car hides the screen's buttons and opens the share menu to take a photo; otherwise
    /// the ShareCar_NoCarTip popup is shown.
    /// </summary>
    void OnCapture()
    {
        uint carid = GetCurCarID();

        if (HasThisCar(carid))
        {
            HideAllButton(true);
            MenuShareTCar menu = MenuShareTCar.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Normal/MenuShareTcar", true);
            if (menu != null)
            {
                menu.PhotoTcar();
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty,
                   Localization.instance.Get("ShareCar_NoCarTip"));
        }
    }

    /// <summary>
    /// The three panels follow isHide, but the talk, capture, share and transform buttons are
    /// switched off in both cases and must be turned on again by the caller.
    /// </summary>
    void HideAllButton(bool isHide)
    {
        m_ButtonRight.SetActiveRecursively(!isHide);
        m_Top.SetActiveRecursively(!isHide);
        m_TopRight.SetActiveRecursively(!isHide);
        m_objTalk.SetActiveRecursively(false);
        m_objCapTcarBtn.SetActiveRecursively(false);
        m_objShareBtn.SetActiveRecursively(false);
        m_objTransformBtn.SetActiveRecursively(false);
    }

    /// <summary>
    /// Toggles the car between robot and car form and moves the camera to match.
    /// </summary>
    void OnTransform()
    {
        if (Garage.Instance)
        {
            Transform_Garage trCar = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
            if (trCar != null)
            {
                if (trCar.robotActive)
                {
                    trCar.Transform2Car();
                    Garage.Instance.MoveCamera2Car();
                }
                else
                {
                    trCar.Transform2Robot();
                    Garage.Instance.MoveCamera2Robot();
                }
            }
        }

    }
    void OnPlayAnimation(GarageTcarTransType animType)
    {
        if (Garage.Instance)
        {
            Transform_Garage trCar = Garage.Instance.m_CurrentCar.GetComponent<Transform_Garage>();
            if (trCar != null)
            {
                trCar.SetTransformState(animType, true);
            }
        }
    }

    /// <summary>
    /// Ownership here means the id is a key of ssVehicleData.m_VehicleList.
    /// </summary>
    public bool HasThisCar(uint thisCarID)
    {
        if (!ssVehicleData.m_VehicleList.ContainsKey(thisCarID))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Requires Garage.Instance and a current index inside the total car list.
    /// </summary>
    uint GetCurCarID()
    {
        List<uint> totalCars = Garage.Instance.m_TotalCarsList;
        uint carid = totalCars[Garage.Instance.m_CurrentIndex];
        return carid;
    }

    // IMenu
    public override void RebuildWidget()
    {
        // 0.  一律设掉，要显示在设
        HideAllButton(false);

        // 1.  设置按钮状态
        bOpenShare = false;

        uint carid = GetCurCarID();

        bool isTCar = false;

        isTCar = ssUtil.IsTCar(carid);

        if (bOpenShare)
        {
            m_objShareBtn.SetActiveRecursively(true);
            m_iShowBtnState = 1;
            _SetShowBtnState();
            SetButtonState(isTCar);
        }
        else
        {
            m_objShareBtn.SetActiveRecursively(false);
            m_objCapTcarBtn.SetActiveRecursively(false);
            m_objTransformBtn.SetActiveRecursively(isTCar);
        }

        // 2.  desc + logo
        List<uint> totalCars = Garage.Instance.m_TotalCarsList;
        uint uKey = totalCars[Garage.Instance.m_CurrentIndex];
        // The vehicle is read from the profile by indexer, so the current id must be present
        // there; a zero first byte of szLogo below means there is no logo.
        VehicleParam vehicle = ssPlayerProfile.Instance.m_VehicleData[uKey];
        string strDesc = StringUtility.UTF8BytesToString(ref vehicle.szDesc);
        if (String.IsNullOrEmpty(strDesc))
        {
            m_CarDesc.SetActiveRecursively(false);
        }
        else
        {
            m_CarDesc.SetActiveRecursively(true);
            m_labDesc.text = strDesc;
        }
        // 3.  logo
        if (vehicle.szLogo[0] != 0)
        {
            m_Logo.enabled = true;
            m_Logo.spriteName = StringUtility.UTF8BytesToString(ref vehicle.szLogo);
            m_Logo.MakeSizePerfect();
        }
        else
        {
            m_Logo.enabled = false;
        }
    }

    /// <summary>
    /// The gold icon shows when a share award is left and the last chosen platform is Facebook;
    /// both icons are found by name anywhere in the scene.
    /// </summary>
    void SetButtonState(bool isTcar)
    {
        if (m_objShareBtn)
        {
            GameObject goldIcon = GameObject.Find("AwardGold").gameObject;
            GameObject noGoldIcon = GameObject.Find("NoGold").gameObject;
            if (WGPlatform.queryShareAwardNum() > 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                goldIcon.SetActive(true);
                noGoldIcon.SetActive(false);
            }
            else
            {
                goldIcon.SetActive(false);
                noGoldIcon.SetActive(true);
            }
        }
    }

    void _SetShowBtnState()
    {
        if (m_iShowBtnState == 1)
        {
            m_objShareStr.SetActiveRecursively(true);
            m_objSharedStr.SetActiveRecursively(false);
        }
        else
        {
            m_objShareStr.SetActiveRecursively(false);
            m_objSharedStr.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// A back target set by SetBackTarget is used once and then cleared, so the next back goes to
    /// the garage.
    /// </summary>
    public void OnBackHome()
    {
        if (backUIState != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.Instance.SetUIState(backUIState);
            backUIState = ViewGarage.UIState.STATE_NULL;
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        }
    }

    /// <summary>
    /// Opens the share screen only for an owned car; otherwise the ShareCar_NoCarTip popup is
    /// shown.
    /// </summary>
    public void OnShareCar()
    {
        uint carid = GetCurCarID();

        if (HasThisCar(carid))
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHARE_CAR);
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty,
                   Localization.instance.Get("ShareCar_NoCarTip"));
        }
    }

    /// <summary>
    /// Chooses the state the next OnBackHome returns to.
    /// </summary>
    public void SetBackTarget(ViewGarage.UIState state)
    {
        backUIState = state;
    }
}
