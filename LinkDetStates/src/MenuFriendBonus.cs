/*
 * Fills m_Grid with one ItemFriendBonus row per friend-invitation award stored in ssPlayerInfo.
 * The list is rebuilt each time the menu is shown through Visable, and closing returns the garage
 * to its home state.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
public class MenuFriendBonus : MonoBehaviour
{
	public UIPanel m_Panel;
	public UIGrid  m_Grid;
	
	private List<GameObject> mBounses = new List<GameObject>();
	
	public void RebuildWidget()
	{
		CSResFriendGetInvitationInfoPara rankPara= ssPlayerInfo.Instance.m_stFriendInvitationInfo;
		
		// Rows from the previous build are destroyed first, so repeated rebuilds never stack. With
		// no invitation info the grid ends up empty but is still repositioned.
		for (int i = 0, imax = mBounses.Count; i < imax; i++)
			NGUITools.Destroy(mBounses[i]);
		mBounses.Clear();
		
		if (rankPara != null)
		{
			for (int i = 0 ; i < rankPara.bInfoNum; i++)
			{
				GameObject item = Instantiate(Resources.Load("UI/Normal/ItemFriendBonus")) as GameObject;
				item.GetComponent<ItemFriendBonus>().Init(rankPara.astFriendInvitationAwardInfo[i]);
				item.transform.parent        = m_Grid.transform;
				item.transform.localPosition = ssUtil.ZeroVect;
				item.transform.localScale    = Vector3.one;
				mBounses.Add(item);
			}
		}
		m_Grid.Reposition();
		m_Panel.Reposition();
	}
	
	public void Visable(bool enable)
	{
		gameObject.SetActiveRecursively(enable);
		enabled = enable;
		if (enable)
		{
			RebuildWidget();
		}
	}
	
	void OnClose()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
	}
}
