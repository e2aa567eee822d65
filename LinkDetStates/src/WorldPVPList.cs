/*
 * Lists the player's world-PVP match results from ssWorldPVPData.m_WorldPVPResultCache as history
 * rows. RebuildWidget destroys the previous rows, then creates one row per cached mail whose match
 * mail type is PVPMatchMailType_Enlareresult. Each row shows the rival's portrait, name, car and
 * class icon, the score change and two awards. Mails of other types are skipped. The tip object is
 * hidden once at least one row exists.
 */
using System.Collections.Generic;
using Protocol;
using UnityEngine;

public class WorldPVPList : MenuComponent<WorldPVPList>
{
    public UIGrid m_Grid;

    public UIPanel m_Panel;

    public GameObject m_Tips;

    List<GameObject> m_ItemList = new List<GameObject>();

    public override void RebuildWidget()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            // Detached before Destroy, which takes effect later, so Reposition below no longer
            // counts these rows.
            m_ItemList[i].transform.parent = null;
            GameObject.Destroy(m_ItemList[i]);
        }
        m_ItemList.Clear();

        foreach (var kvp in ssWorldPVPData.m_WorldPVPResultCache)
        {
            MailInfo mail = kvp.Value;
            if (mail.stContent.stData.stPVPMatchMailInfo.bType == (byte)PVPMatchMailType.PVPMatchMailType_Enlareresult)
            {
                PVPMatchMailMyResultInfo myResult = mail.stContent.stData.stPVPMatchMailInfo.stInfo.stMyResultInfo;
                // The mail version's major and minor parts are packed into one 64-bit value for
                // the row name, e.g. major 2 and minor 5 give 2×2^32+5 = 8589934597.
                ulong id = (ulong)mail.stHead.stVersion.dwMajor << 32 | mail.stHead.stVersion.dwMinor;
                GameObject go = null;
                go = Instantiate(Resources.Load("UI/PVP/ItemWorldPVPHis")) as GameObject;
                go.name = id.ToString();
                go.transform.parent = m_Grid.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
                UIButtonMessage[] uibs = go.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage u in uibs)
                {
                    // Row buttons send their messages to this component.
                    u.target = gameObject;
                }
                m_ItemList.Add(go);

                UILabel playerName = go.transform.Find("Name").GetComponent<UILabel>();
                UILabel scoreChange = go.transform.Find("Score").GetComponent<UILabel>();
                UILabel gold = go.transform.Find("Award").GetComponent<UILabel>();
                UILabel diamond = go.transform.Find("Award2").GetComponent<UILabel>();
                UISprite sprite = go.transform.Find("CarIcon").GetComponent<UISprite>();
                UISprite icon = go.transform.Find("Class").GetComponent<UISprite>();
                GameObject goGold = go.transform.Find("Gold").gameObject;
                GameObject goDiamond = go.transform.Find("Diamond").gameObject;
                UITexture portrait = go.transform.Find("Portrait").GetComponent<UITexture>();

                // Loads the rival's portrait into the row's texture by UID.
                ssNetTextureMgr.Instance.GetPortraitByID(myResult.stRivalInfo.dwUID, ref portrait, true);
                playerName.text = StringUtility.UTF8BytesToString(ref myResult.stRivalInfo.szName);
                scoreChange.text = myResult.ullEnlareScore.ToString();
                AwardInfo first = myResult.astWinAward[0];
                int count = 0;
                // Only the count of the first award is shown; the returned name is not used.
                string name = ssUtil.GetAwardNameAndCount(first, out count);
                gold.text = count.ToString();
                // The second award's item value fills the second award label.
                diamond.text = myResult.astWinAward[1].stContent.stItemValue.iItemValue.ToString();
                // The first award counts as gold when it has any gold, so the diamond icon is
                // hidden; otherwise the gold icon is hidden.
                if(first.stContent.dwGoldNum > 0)
                {
                    goDiamond.active = false;
                }
                else
                {
                    goGold.active = false;
                }
                sprite.spriteName = myResult.stRivalInfo.dwCarID.ToString();
                sprite.MakePixelPerfect();
                // Vehicle data is looked up by the rival's car ID to pick the class icon.
                sbyte vehicleRate = ssGame.Instance.m_PlayerProfile.m_VehicleData[myResult.stRivalInfo.dwCarID].chRate;
                VEHICLE_TYPE type = (VEHICLE_TYPE)ssGame.Instance.m_PlayerProfile.m_VehicleData[myResult.stRivalInfo.dwCarID].bVehicleType;
                // The sprite name is a prefix for the vehicle type plus the rate, e.g. rate 3
                // gives FriendClassR3 for a racer, FriendClassT3 for a truck and FriendClass3 for
                // any other type.
                string sF = "FriendClass" + vehicleRate;
                if (type == VEHICLE_TYPE.VT_RACER)
                {
                    sF = "FriendClassR" + vehicleRate;
                }
                else if (type == VEHICLE_TYPE.VT_TRUCK)
                {
                    sF = "FriendClassT" + vehicleRate;
                }
                icon.spriteName = sF;
            }
        }
        m_Grid.Reposition();
        m_Panel.GetComponent<UIDraggablePanel>().ResetPosition();
        // The tip is only ever hidden here; with no rows it keeps whatever state it already had.
        if (m_ItemList.Count > 0)
        {
            m_Tips.SetActiveRecursively(false);
        }
    }
}
