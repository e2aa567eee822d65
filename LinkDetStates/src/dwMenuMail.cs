/*
 * Mail list menu that shows only ENMMAIL9 mails and lets the player claim them one at a time or
 * all at once. RebuildWidget discards the old rows and builds one dwItemMail row per matching mail
 * in ssMailData.m_MailList, routing row button messages to this menu. Both claim paths first check
 * the first attachment against bag capacity and offer a jump to the trunk or car atlas when full.
 * A single claim goes through ssMailData.RequestDelMail. A batch claim sends a delete-batch
 * request whose response adds the awards, removes the claimed mails from m_MailList by their
 * "major,minor" key and refreshes this menu and the top nav.
 */
using UnityEngine;
using System.Collections.Generic;

public class dwMenuMail : MenuComponent<dwMenuMail>
{
    public UIPanel m_Panel;
    public UIGrid m_Grid;
    public GameObject mailTip;
    public UILabel m_MailTipsText;
    public GameObject m_ButtonGetAll;
    public AudioClip m_Swop;

    /// <summary>
    /// The row prefab, loaded once in Awake and cloned for every mail row.
    /// </summary>
    private GameObject itemTemp;
    /// <summary>
    /// Reset position used by ResetPanelStartPos. The panel moves to (-x, -y) while the clip centre
    /// moves to (x, y). With the defaults, the panel lands at y = -8 and the clip centre at y = 8,
    /// so the visible area starts at the top of the list.
    /// </summary>
    private float startPanelY = 8f;
    private float startPanelX;
    /// <summary>
    /// Set by OnSelect and destroyed later by DelayRemoveItem.
    /// </summary>
    private GameObject removeItem;

    private List<GameObject> m_ItemList = new List<GameObject>();

    void Awake()
    {
        if (itemTemp == null)
        {
            itemTemp = Resources.Load("UI/DriftWorld/" + "dwItemMail") as GameObject;
        }
    }

    public override void RebuildWidget()
    {
        foreach (GameObject go in m_ItemList)
        {
            if (go)
            {
                // Rows are detached before Destroy because Destroy only takes effect at the end of
                // the frame. Without detaching, the Reposition below would still lay out the old
                // rows.
                go.transform.parent = null;
            }
            Destroy(go);
        }
        m_ItemList.Clear();
        m_Grid.Reposition();

        GameObject gift = null;

        foreach (Protocol.MailInfo mail in ssMailData.m_MailList.Values)
        {
            gift = null;
            // Only ENMMAIL9 mails get a row; other mail types in m_MailList are skipped.
            if (mail.stContent.bType == (byte)Protocol.MAIL_TYPE.ENMMAIL9)
            {
                gift = Instantiate(itemTemp) as GameObject;
                if (gift)
                {
                    gift.transform.parent = m_Grid.transform;
                    gift.transform.localPosition = Vector3.zero;
                    gift.transform.localScale = Vector3.one;
                    //下面是为了实现gift能接收OnClick等消息 所以将消息委托给了一个 函数 
                    gift.GetComponent<dwItemMail>().Init(mail);
                    UIButtonMessage[] uibuttonMessages = gift.GetComponentsInChildren<UIButtonMessage>();
                    foreach (UIButtonMessage uibuttonMessage in uibuttonMessages)
                    {
                        uibuttonMessage.target = gameObject;
                    }
                    m_ItemList.Add(gift);
                }
            }
        }

        // With no mail, the tip is shown and Get All is hidden. Get All is shown again here
        // when mail is present.
        if (m_ItemList.Count <= 0)
        {
            if (mailTip)
            {
                mailTip.SetActiveRecursively(true);
            }
            m_MailTipsText.text = Localization.instance.Get("NonDriftWorldMail");
            m_ButtonGetAll.SetActiveRecursively(false);
        }
        else
        {
            if (mailTip)
            {
                mailTip.SetActiveRecursively(false);
            }
            m_ButtonGetAll.SetActiveRecursively(true);
        }
        // The grid is repositioned and the panel reset 0.01 s later through Invoke by method name,
        // so renaming RepositionGrid would break this without a compile error.
        Invoke("RepositionGrid", 0.01f);
        // When the menu itself is inactive, the grid is hidden as well.
        if (!gameObject.active)
        {
            m_Grid.gameObject.SetActiveRecursively(false);
        }
        // Closes any loading indicator, including the one OnGetAll opens before the refresh that
        // follows a batch claim.
        MenuLoading.ReleaseObject();
    }

    private void RepositionGrid()
    {
        m_Grid.Reposition();
        ResetPanelStartPos();
    }

    public void ResetPanelStartPos()
    {
        m_Panel.GetComponent<UIDraggablePanel>().DisableSpring();
        m_Panel.transform.localPosition = new Vector3(-startPanelX, -startPanelY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(startPanelX, startPanelY, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    void OnGetAll()
    {
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ENMSUBMSGID_REQ_DELETE_MAIL_BATCH);
        Protocol.CSReqDeleteMailBatchPara para = msg.stMsgPara.stReqDeleteMailBatchPara;
        para.bType=(byte)Protocol.MAIL_TYPE.ENMMAIL9;
        List<Protocol.DataVersion> verList = new List<Protocol.DataVersion>();
        // This pre-check covers every row and only the first attachment of each. A null item value
        // on any row ends the whole batch silently, and a full bag ends it with a popup that
        // offers a jump.
        foreach (GameObject go in m_ItemList)
        {
            dwItemMail mail = go.GetComponent<dwItemMail>();
	        
            if(mail.m_MailInfo.stContent.astAttachAward[0].stContent.stItemValue == null )
                return ;
            if(ssBagCapacityMgr.IsDriftWorldItem(mail.m_MailInfo.stContent.astAttachAward[0].stContent.stItemValue.dwItemID) && ssBagCapacityMgr.IsDriftWorldItemBagFull())
            {
		        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,OnJumpTrunk,null,Localization.instance.Get("dwMailDriftWorldItemBagFull"));
		        return ;
            }
	        else if(ssBagCapacityMgr.IsDriftWorldCar(mail.m_MailInfo.stContent.astAttachAward[0].stContent.stItemValue.dwItemID) && ssBagCapacityMgr.IsDriftCarBagFull())
            {
		        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,OnJumpGarage,null,Localization.instance.Get("dwMailDriftCarBagFull"));
		        return ;
            }
        }
        foreach (GameObject go in m_ItemList)
        {
            dwItemMail mail = go.GetComponent<dwItemMail>();
            // Only rows of the requested type without a version error are sent. For example, three
            // rows with one flagged gives wNum = 2.
            if ((byte)mail.mailType == para.bType)
            {
                if (!mail.m_GiftVersionError)
                    verList.Add(mail.mailVersion);
            }
        }
        para.wNum = (ushort)verList.Count;
        // With nothing to send, no request is made and no loading indicator appears.
        if (para.wNum > 0)
        {
            for (int i = 0; i < para.wNum; i++)
            {
                para.astMailVersion[i] = verList[i];
            }
            MenuLoading.Create(Localization.instance.Get("GetPresent"));
            Network.Instance.SendCSMsg(ref msg, ResponseDelMailBatch);//选择性删除
        }
    }

    private void OnJumpTrunk()
    {
        dwMenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CAR_TRUNK);
    }
    private void OnJumpGarage()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_CARATLAS);
    }

    private void ResponseDelMailBatch(CSMsgResult result, Protocol.CSMsg msg)
    {
        // The loading indicator is closed on every path, success or failure.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Succeed)
        {
            Protocol.CSResDeleteMailBatchPara para = msg.stMsgPara.stResDeleteMailBatchPara;
            
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Each returned award is credited through ssMailData.AddAwardToMe before the mail
                // list is changed.
                for (int i = 0; i < para.bAttachAwardNum; i++)
                {
                    Protocol.AwardInfo attachAward = para.astAttachAward[i];
                    ssMailData.AddAwardToMe(attachAward);

                    if (attachAward.bContentType == (byte)Protocol.AWARD_REWARD_TYPE.ENMAWARD_REWARD_TYPE_THING)
                    {
                        SSRes.Thing thing = null;
                        ssPlayerProfile.Instance.m_ThingData.TryGetValue(attachAward.stContent.stItemValue.dwItemID, out thing);
                    }
                }

                List<string> verList = new List<string>();

                // The keys come from every current row of the returned type, not only the ones
                // that were sent. As a result, rows with m_GiftVersionError are removed from
                // m_MailList as well.
                if (para.bType == (byte)Protocol.MAIL_TYPE.ENMMAIL9)
                {
                    foreach (GameObject go in m_ItemList)
                    {
                        dwItemMail mail = go.GetComponent<dwItemMail>();

                        if ((int)mail.mailType == para.bType)
                        {
                            // The key format matches m_MailList's keys; for example, major 12 and
                            // minor 3 gives "12,3".
                            verList.Add(string.Format("{0},{1}", mail.mailVersion.dwMajor, mail.mailVersion.dwMinor));
                        }
                    }
                }
                foreach (string ver in verList)
                {
                    ssMailData.m_MailList.Remove(ver);
                }

                MenuComponent<dwMenuMail>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else
            {
                // A server-side failure keeps the mail list unchanged and shows the server's tip
                // text.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            // Transport failures go to the shared network error handler.
            Network.Instance.DefaultErrorHandler();
        }
    }

    private void OnSelect(GameObject sender)
    {
        // Stored so that Sure and DelayRemoveItem can later destroy this row.
        removeItem = sender.transform.gameObject;
        dwItemMail mail = removeItem.GetComponent<dwItemMail>();

        // A null item value skips the capacity check, and the claim then proceeds. OnGetAll
        // handles the same case by ending the batch.
        if(mail.m_MailInfo.stContent.astAttachAward[0].stContent.stItemValue != null )
        {
            if(ssBagCapacityMgr.IsDriftWorldItem(mail.m_MailInfo.stContent.astAttachAward[0].stContent.stItemValue.dwItemID) && ssBagCapacityMgr.IsDriftWorldItemBagFull())
            {
		        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,OnJumpTrunk,null,Localization.instance.Get("dwMailDriftWorldItemBagFull"));
		        return ;
            }
	        else if(ssBagCapacityMgr.IsDriftWorldCar(mail.m_MailInfo.stContent.astAttachAward[0].stContent.stItemValue.dwItemID) && ssBagCapacityMgr.IsDriftCarBagFull())
            {
		        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,OnJumpGarage,null,Localization.instance.Get("dwMailDriftCarBagFull"));
		        return ;
            }
        }

        // A mail with a version error cannot be claimed. Instead, the player is asked to update,
        // and a Yes answer sends "UpdateGameVersion" to ssGame with the latest version shown.
        if (!mail.m_GiftVersionError)
            ssMailData.RequestDelMail(mail.mailVersion.dwMajor, mail.mailVersion.dwMinor, mail.mailType);
        else
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ssGame.Instance.gameObject, "UpdateGameVersion",
                null, string.Format(Localization.instance.Get("UpdateGameClient"), LoginInfo.Instance.m_LatestVer));
    }

    private void Sure()
    {
        // Zeroing the draggable panel's scale first, then after 0.2 s destroying removeItem,
        // repositioning and setting the scale to (0, 1, 0).
        m_Grid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().scale = Vector3.zero;
        Invoke("DelayRemoveItem", 0.2f);
    }

    private void DelayRemoveItem()
    {
        NGUITools.Destroy(removeItem);
        m_Grid.Reposition();
        m_Grid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().scale = new Vector3(0,1,0);
    }
}
