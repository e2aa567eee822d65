/*
 * Shows one stranger message in a list and handles deleting it. InitNeighbourMsg fills the
 * portrait, name, time, gender icon and text, and stores the mail version, type, source uid, grid
 * and index. OnDelMsg sends a delete request; OnResDelMsg handles the reply. On success it removes
 * the mail from the cached list and slides the row off screen. After the slide, DelayRemoveItem
 * notifies the friend menu, destroys the row and re-lays out the grid.
 */
using UnityEngine;
using Protocol;


public class ItemNearMsg : MonoBehaviour
{
    public UITexture portrait;
    public UILabel nameLabel;
    public UISprite sex;
    public UILabel msg;
    private ENMMAILTYPE msgType;
    private DataVersion msgVersion;
    /// <summary>
    /// The grid and index are kept from InitNeighbourMsg so the delayed removal can notify the menu
    /// and reposition the list.
    /// </summary>
    private UIGrid m_Grid;
    private uint index;
    private uint m_dwSrcUID;

    public void InitNeighbourMsg(MailInfo mail, UIGrid grid, uint _index)
    {
        m_Grid = grid;
        index = _index;
        int secondsBefore = 0;
        string timeStr = ssUtil.GetTimeDesc(mail.stHead.stVersion.dwMajor, out secondsBefore);

        // Zero-padding to 10 digits makes string order match numeric order. For example, 75
        // becomes "0000000075", which sorts before "0000000100".
        gameObject.name = secondsBefore.ToString("D10");

        PlayerVisibleBaseInfoForLbsList content = mail.stContent.stData.stSTStrangerMsgInfo.stPlayerVisibleBaseInfoForLbsList;
        string urlStr = StringUtility.UTF8BytesToString(ref content.szPlayerPotraitURL);
        ssNetTextureMgr.Instance.GetPortraitByUrl(urlStr, content.dwUID, ref portrait, false);
        // The sender name is shortened by ssUtil.ShortName, with 6 as the limit, and followed by
        // the relative time and the localized "said" text.
        nameLabel.text = ssUtil.ShortName(StringUtility.UTF8BytesToString(ref content.szName), 6)
                        + " "
                        + timeStr + Localization.instance.Get("Said") + ":";


        if (content.bGender == 1)
        {
            sex.spriteName = "IconMale";
        }
        else if (content.bGender == 2)
        {
            sex.spriteName = "IconFemale";
        }
        else
        {
            sex.spriteName = "IconUnknown";
        }


        msg.text = StringUtility.UTF8BytesToString(ref mail.stContent.stData.stSTStrangerMsgInfo.szContent);

        msgVersion = mail.stHead.stVersion;
        msgType = (ENMMAILTYPE)mail.stContent.bType;
        m_dwSrcUID = mail.stHead.dwSrcUID;
    }

    private void OnViewPlayer()
    {
        MenuComponent<MenuPlayerInfo>.Instance.Open(m_dwSrcUID, ViewGarage.m_CurrentUIState, 1, true);
    }

    private void OnDelMsg()
    {
        
        // The mail is identified by its major and minor version stamps plus its type, all saved in
        // InitNeighbourMsg.
        ssMailData.RequestDelMail(msgVersion.dwMajor, msgVersion.dwMinor,
                                  msgType, OnResDelMsg);
    }

    private void OnResDelMsg(CSMsgResult result, CSMsg msg)
    {
        // The loading indicator is released before any branch, so success, server refusal and
        // network errors all clear it.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            CSResDeleteMailPara pPara = msg.stMsgPara.stResDeleteMailPara;
            if (ssUtil.IsSuccessfulResponse(pPara.stResultInfo))
            {
                // The cached mail list is keyed by "major,minor", for example "1700,3", built from
                // the version echoed in the response.
                ssMailData.m_MailList.Remove(
                    pPara.stMailVersion.dwMajor.ToString()
                    + "," + pPara.stMailVersion.dwMinor.ToString());


        		// Dragging is disabled on the parent panel while the row animates out;
        		// DelayRemoveItem restores it.
        		m_Grid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().scale = Vector3.zero;

                TweenPosition.Begin(gameObject, 0.2f,
                                    new Vector3(-600f,
                                                transform.localPosition.y,
                                                0f));

                // The 0.2 second delay matches the tween duration, so the row is destroyed only
                // after it has slid 600 units to the left.
                Invoke("DelayRemoveItem", 0.2f);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null,
                                string.Empty,
                                string.Empty,
                                ssUtil.GetTipsString(pPara.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    /// <summary>
    /// The steps run in this order: notify the menu of the removed index, destroy the row,
    /// reposition the grid to close the gap, then re-enable dragging on the vertical axis only.
    /// </summary>
    private void DelayRemoveItem()
    {
        MenuComponent<MenuFriend>.Instance.NotifyDelItem(index);
        NGUITools.Destroy(gameObject);
        m_Grid.Reposition();
        m_Grid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().scale = new Vector3(0f, 1f, 0f);
    }

}
