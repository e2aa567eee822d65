/*
 * Stores one owned item: its ID, count and consumed count, each kept in an IntCrypto, plus its
 * obtain time and an auto-use flag.
 */
using UnityEngine;
using Protocol;
using SSRes;

/// <summary>
/// 存储玩家拥有的道具信息
/// </summary>
public class ssItemInfo
{
	public uint m_ObtainTime;

	public bool bAutoUse;

	IntCrypto _ID = new IntCrypto();
	IntCrypto _Count = new IntCrypto();
	IntCrypto _ConsumeCount = new IntCrypto();

	public ssItemInfo(uint inID)
	{
		_ID.Value = (int)inID;

		SSRes.ItemParam param = ssPlayerProfile.Instance.GetItemParam(inID);
		// Auto-use holds only when the item's params exist and mark its consume type as passive.
		bAutoUse = (param != null) && (param.iConsumeType == (int)ENMITEMCONSUMETYPE.ENMITEMCONSUMETYPE_PASSIVE);
	}

	public uint ID
	{
		get { return (uint)_ID.Value; }
	}

	public int Count
	{
		get { return _Count.Value; }
		set { _Count.Value = value; }
	}

	public int ConsumeCount
	{
		get { return _ConsumeCount.Value; }
		set { _ConsumeCount.Value = value; }
	}
}
