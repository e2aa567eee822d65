/*
 * Shows a single popup for one item-race result of the local player. Create closes any popup
 * already open, builds the prefab under the UI camera, and stores the result and the done
 * callback. Start then composes the rank and score-change text, or closes the popup without
 * running the callback if the result belongs to someone else. Only one popup is tracked at a time
 * through currentPopup.
 */
using UnityEngine;
using Protocol;
using ProtoBuf;

public class MenuIRMatchResultPopUp : MonoBehaviour
{
    #region delegate
    [HideInInspector]
    private static MenuIRMatchResultPopUp currentPopup = null;

    public static bool IsShow
    {
        get
        {
            return currentPopup != null;
        }
    }

    public delegate void DelegateDoneCallBack();
    [HideInInspector]
    public MulMathResult MatchResult = null;
    [HideInInspector]
    public DelegateDoneCallBack DoneMethod = null;
    #endregion

    public UIStretch m_Mask;
    public UILabel m_MsgLabel;

    //创建弹出
    public static MenuIRMatchResultPopUp Create(DelegateDoneCallBack done, MulMathResult stMatchResult)
    {
        // The old popup is released before the camera check, so it closes even when no new popup
        // can be built.
        if (stMatchResult == null) return null;
        ReleaseObject();

        Camera camera = ssGame.UICamera;
        if (camera == null) return null;

        GameObject parentObj = camera.gameObject;
        GameObject newMenu = null;
        if (parentObj != null)
        {
            newMenu = Instantiate(Resources.Load("UI/ItemRace/MenuIRMatchResultPopUp")) as GameObject;
            newMenu.transform.parent = parentObj.transform;
            newMenu.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
            newMenu.transform.localRotation = Quaternion.identity;
            newMenu.transform.localScale = Vector3.one;
            newMenu.GetComponent<UIAnchor>().uiCamera = parentObj.camera;
            newMenu.GetComponent<MenuIRMatchResultPopUp>().m_Mask.uiCamera = parentObj.camera;
        }
        MenuIRMatchResultPopUp pop = newMenu.GetComponent<MenuIRMatchResultPopUp>();

        //设置用于显示的信
        pop.MatchResult = stMatchResult;
        pop.DoneMethod = done;
        currentPopup = pop;
        return pop;
    }
    public static void ReleaseObject()
    {
        if (currentPopup != null)
        {
            Destroy(currentPopup.gameObject);
            currentPopup = null;
        }
    }

    /// <summary>
    /// The callback may open the next popup, and Create then destroys this one and replaces
    /// currentPopup. The identity check stops that new popup from being released here.
    /// </summary>
    private void OnDoneClick()
    {
        if (DoneMethod != null)
        {
            DoneMethod();
        }
        if (this == currentPopup)
        {
            ReleaseObject();
        }
    }

    // Use this for initialization
    void Start()
    {
        if (MatchResult != null && MatchResult.dwUID == ssPlayerInfo.ID)
        {
            string msgString = string.Empty;
            // A positive rank is a finishing place, zero means the race was not finished, and a
            // negative rank means the player was offline.
            if (MatchResult.iRank > 0)
            {
                msgString = string.Format(Localization.instance.Get("IR_Result_Rank_Tips"), MatchResult.iRank);
            }
            else if (MatchResult.iRank == 0)
            {
                msgString = Localization.instance.Get("IR_Result_Unfinish_Tips");
            }
            else
            {
                msgString = Localization.instance.Get("IR_Result_Offline_Tips");
            }
            
            if (MatchResult.iIntervalChange == 0)
            {
                msgString += Localization.instance.Get("IR_Result_Score_NotChange");
            }
            else
            {
                // Builds the signed change text, for example -15 becomes "-15" and 20 becomes
                // "+20".
                string changeStr = (MatchResult.iIntervalChange >= 0 ? "+" : "-");
                changeStr += Mathf.Abs(MatchResult.iIntervalChange).ToString();
                msgString += string.Format(Localization.instance.Get("IR_Result_Score_Change"), changeStr);
            }

            SetMsg(msgString);
        }
        else if (this == currentPopup)
        {
            ReleaseObject();
        }
    }

    /// <summary>
    /// An empty message hides the label instead of showing blank text.
    /// </summary>
    void SetMsg(string msg)
    {
        if (!string.IsNullOrEmpty(msg))
        {
            m_MsgLabel.enabled = true;
            m_MsgLabel.text = msg;
        }
        else
        {
            m_MsgLabel.enabled = false;
        }
    }
}
