/*
 * Garage arrow menu. On rebuild it may start a three-step garage tutorial once, recording it as
 * done locally and on the server before showing the first tip. It also changes the selected car
 * through arrow buttons or horizontal swipes, and switches to car view on a tap.
 */
using UnityEngine;

public class MenuArrow : MenuComponent<MenuArrow>
{
    public UISprite m_Class;
    public UILabel m_CarName;
    public GameObject m_ClassTitle;

    public AudioClip audioClip;

    Vector3 m_StartPos = Vector3.zero;

    public override void RebuildWidget()
    {
        int flag = ssUtil.GetUITutorFlag(UserTutorialView.UITutor.GARAGE);
        // Starts only if no tutorial is running, the tutorial flag is non-zero and the garage
        // entry has not been set yet.
        if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.NONE && ssPlayerInfo.UITutorialFlag != 0 && flag == 0)
        {
            UserTutorialView view = UserTutorialView.initUITutorial("ViewGarage",
                "MenuGarage(Clone)/TabContent/NormalProperties",
                UserTutorialView.TutoType.TIPS, null, null,
                GarageTips2);
            if (view != null)
            {
                UserTutorialView.currentUITutor = UserTutorialView.UITutor.GARAGE;
                // The flag is stored before the tips are shown, so a later rebuild does not start
                // the tutorial again.
                ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.currentUITutor);

                PlayerPrefs.SetInt("UITutorial" + LoginInfo.Instance.GetAuthRet().imsdk_open_id, (int)ssPlayerInfo.UITutorialFlag);

                var msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSGID_REPORT_GUIDE_STATUS_OF_UI_REQ);
                msg.stMsgPara.stCSReqReportGuideStatusOfUIPara.ullGuideStatusOfUI = ssPlayerInfo.UITutorialFlag;
                // The reply only logs the result code.
                Network.Instance.SendCSMsg(ref msg, UpdateServRes, null);

                view.setBlackCurtain(null, 0.7f);
                view.setTipFrame(139f, -252f, Localization.instance.Get("UITutorial_GarageTips1"), 1, -65f);
                
            }
        }
    }

    private void UpdateServRes(CSMsgResult result, Protocol.CSMsg msg)
    {
        ssLogger.Log((int)result);
    }

    /// <summary>
    /// Second step; each step passes the next step's method to initUITutorial, forming the chain
    /// GarageTips2, GarageTips3, then null.
    /// </summary>
    private void GarageTips2()
    {
        UserTutorialView view = UserTutorialView.initUITutorial("ViewGarage",
            "MenuGarage(Clone)/TabContent/NormalProperties",
            UserTutorialView.TutoType.TIPS, null, null,
            GarageTips3);

        view.setBlackCurtain(null, 0.7f);
        view.setTipFrame(139f, -252f, Localization.instance.Get("UITutorial_GarageTips2"), 1, -65f);
        // Clears the running tutorial so other UI tutorials can start.
        UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
    }

    /// <summary>
    /// Last step; it points at the PVP tab and passes no next step.
    /// </summary>
    private void GarageTips3()
    {
        UserTutorialView view = UserTutorialView.initUITutorial("ViewGarage",
            "MenuGarage(Clone)/PropertyTypeTab/PVP",
            UserTutorialView.TutoType.TIPS, null, null,
            null);

        view.setBlackCurtain(null, 0.7f);
        view.setTipFrame(139f, -252f, Localization.instance.Get("UITutorial_GarageTips3"), 1, -65f);
        UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
    }

    public void OnSelectCar(uint ID)
    {
        NGUITools.PlaySound(audioClip);
        Garage.Instance.SelectCar(ID);
        MenuComponent<MenuTopNav>.Instance.PlayEffect();
    }

    void OnLeft()
    {
        NGUITools.PlaySound(audioClip);
        Garage.Instance.NextCar(-1);
        MenuComponent<MenuTopNav>.Instance.PlayEffect();

        // Stepping left or right clears the top navigation state after the effect plays.
        MenuTopNav.ClearStateFrom();
    }

    void OnRight()
    {
        NGUITools.PlaySound(audioClip);
        Garage.Instance.NextCar(1);
        MenuComponent<MenuTopNav>.Instance.PlayEffect();

        MenuTopNav.ClearStateFrom();
    }

    //进入展示
    void OnViewCar()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.CAR_VIEW);
    }

    void OnStart()
    {
        // Start point that OnEnd compares against.
        m_StartPos = Input.mousePosition;
    }

    void OnEnd()
    {
        Vector3 endPos = Input.mousePosition;
        float deltaX = Mathf.Abs(endPos.x - m_StartPos.x);
        float deltaY = Mathf.Abs(endPos.y - m_StartPos.y);
        // Movement under 10 pixels on both axes counts as a tap.
        if (deltaX < 10 && deltaY < 10)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.CAR_VIEW);
        }
        else if (deltaX > deltaY && deltaX > 20)
        {
            if (endPos.x > m_StartPos.x)
            {
                OnRight();
            }
            else
            {
                OnLeft();
            }
        }
    }
}
