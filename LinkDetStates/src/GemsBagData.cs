using System;
using System.Collections.Generic;
using UnityEngine;
public class GemInfo
{
    public Protocol.JewelInfo gemServerInfo;
    public byte level;//从gemServerInfo.bGrade中提取计算而得
    public static GemInfo Create(Protocol.JewelInfo serverInfo, byte level)
    {
        GemInfo gemInfo = new GemInfo();
        gemInfo.gemServerInfo = serverInfo;
        gemInfo.level = level;
        return gemInfo;
    }
}
public class BagSelectList
{
    public class ItemPageInfo
    {
        public uint page;
        public uint index;
        public ItemPageInfo(uint p, uint i)
        {
            page = p;
            index = i;
        }
    }

    public List<ulong> m_gemsList = new List<ulong>();
    public Dictionary<uint, Protocol.ItemValue> m_resourceList = new Dictionary<uint, Protocol.ItemValue>();

    public List<ItemPageInfo> m_resourcePageIndexList = new List<ItemPageInfo>();
    public void Clear()
    {
        m_gemsList.Clear();
        m_resourceList.Clear();
        m_resourcePageIndexList.Clear();
        
    }
    /// <summary>
    /// Counts every unit of every selected material plus one per selected gem, so three of one
    /// material and two gems give 5.
    /// </summary>
    public int Count()
    {
        int num = 0;
        foreach (Protocol.ItemValue iv in m_resourceList.Values)
        {
            num += iv.iItemValue;
        }
        return (num + m_gemsList.Count);
    }
    public void AddGem(ulong id)
    {
        m_gemsList.Add(id);
    }
    public void RemoveGem(ulong id)
    {
        m_gemsList.Remove(id);
    }
    /// <summary>
    /// A new material starts at a count of 1, and each repeat adds one to the same entry.
    /// </summary>
    public void AddResource(uint id)
    {
        if (m_resourceList.ContainsKey(id))
        {
            m_resourceList[id].iItemValue++;
        }
        else
        {
            m_resourceList[id] = new Protocol.ItemValue();
            m_resourceList[id].dwItemID = id;
            m_resourceList[id].iItemValue = 1;
        }
    }
    public void AddResource(uint id,ItemPageInfo pageInfo)
    {
        AddResource(id);
        m_resourcePageIndexList.Add(pageInfo);
    }
    /// <summary>
    /// Drops one unit and only the first page slot that matches both page and index; a slot that is
    /// not found leaves the list as it was.
    /// </summary>
    public void RemoveResource(uint id,ItemPageInfo pageInfo)
    {
        RemoveResource(id);
        for (int i = 0; i < m_resourcePageIndexList.Count; ++i)
        {
            if (m_resourcePageIndexList[i].page == pageInfo.page && m_resourcePageIndexList[i].index == pageInfo.index)
            {
                m_resourcePageIndexList.RemoveAt(i);
                break;
            }
        }
    }
    /// <summary>
    /// An id that was never added is ignored; the entry goes away once its count reaches zero.
    /// </summary>
    public void RemoveResource(uint id)
    {
        if (m_resourceList.ContainsKey(id))
        {
            Protocol.ItemValue iv = m_resourceList[id];
            --iv.iItemValue;
            if (iv.iItemValue <= 0)
            {
                m_resourceList.Remove(id);
            }
        }
    }
}
public class GemsBagInfoPara
{
    #region member
    public uint dwMaxSize = 50;
    public uint dwCurVersion;
    public uint dwCurSize;
    public int dwExtendIndex = -1;
    public Protocol.STWareHouseOneLvlCfg[] astSTWareHouseOneLvlCfg = null;
    public Protocol.STPunchHoleCfgCfg[] astPunchHoleCfg = null;
    public ushort wJewelExpRatioAsExpMaterial = 1;
    #endregion
};

public class GemAndResourcePriceCfg
{
    public uint dwJewelBasePrice;
    public ushort wJewelLevelRatio;
    public Dictionary<uint, uint> resourcePriceList = new Dictionary<uint, uint>();
    public uint dwCfgVersion = 0;
};

public class GemExtraAttributeCfg
{
    public uint dwCurVersion = 0;
    public Protocol.STJewelAttriPriceCfg extraAttriPriceCfg = null;
    public Dictionary<byte, Protocol.STJewelLvlWithAttriNumCfg> extraAttriLevelCfg = new Dictionary<byte, Protocol.STJewelLvlWithAttriNumCfg>();
}
//宝石列表，搜索宝石处理类
public class GemsDataList
{
    public uint m_curPage = 1;
    public uint m_numPrePage = 6;
    public uint m_totalPage = 0;

    private Dictionary<ulong, GemInfo> _data = new Dictionary<ulong, GemInfo>();
    private List<ulong> _list = new List<ulong>();
    public Dictionary<ulong, GemInfo> m_data { get { return _data; } }
    public int Count
    {
        get
        {
            return _data.Count;
        }
    }

    public List<ulong> sortedList
    {
        get
        {
            return _list;
        }
    }

    public Dictionary<ulong, GemInfo>.ValueCollection Values
    {
        get
        {
            return _data.Values;
        }
    }
    public GemInfo this[ulong id]
    {
        get
        {
            return _data[id];
        }
        set
        {

            if (!_data.ContainsKey(id))
            {
                _list.Add(id);
                // Pages are rounded up, so 7 gems at 6 per page give 2 pages; replacing a known id
                // leaves the list and page count unchanged.
                m_totalPage = (uint)Mathf.Ceil(_list.Count / (float)m_numPrePage);
            }
            _data[id] = value;
        }
    }

    //比较函数，a和b是宝石的id
    private static int Compare(ulong a, ulong b, GemsBag.ApplyCondition curApplyCondition)
    {
        GemInfo gemA = GemsDataManager.Instance.OwnGemsData[a];
        GemInfo gemB = GemsDataManager.Instance.OwnGemsData[b];
        SSRes.JewelList jewelListA = GemsDataManager.Instance.GetGemDesc(a);
        SSRes.JewelList jewelListB = GemsDataManager.Instance.GetGemDesc(b);
        if (gemA != null && gemB != null && jewelListA != null && jewelListB != null)
        {
            if (curApplyCondition == GemsBag.ApplyCondition.None)
            {
                //装备状态越前
                //等级越大越前
                //形状越大越前
                long valA = (gemA.gemServerInfo.dwCurVehicleID > 0 ? 1 : 0) * 300000 + gemA.gemServerInfo.bStoneQuality * 20000 + gemA.level * 100 + (5 - jewelListA.bJewelType) * 10 + jewelListA.dwJewelID % 10;
                long valB = (gemB.gemServerInfo.dwCurVehicleID > 0 ? 1 : 0) * 300000 + gemB.gemServerInfo.bStoneQuality * 20000 + gemB.level * 100 + (5 - jewelListB.bJewelType) * 10 + jewelListB.dwJewelID % 10;
                // A higher key gives -1, so the largest key comes first.
                if (valA > valB)
                {
                    return -1;
                }
                else if (valA < valB)
                {
                    return 1;
                }
                return 0;
            }
            else if (curApplyCondition == GemsBag.ApplyCondition.GemMount)
            {
                //等级越大越前
                //形状越大越前
                long valA = (gemA.gemServerInfo.dwCurVehicleID > 0 ? 0 : 1) * 300000 + gemA.gemServerInfo.bStoneQuality * 20000 + gemA.level * 100 + (5 - jewelListA.bJewelType) * 10 + jewelListA.dwJewelID % 10;
                long valB = (gemB.gemServerInfo.dwCurVehicleID > 0 ? 0 : 1) * 300000 + gemB.gemServerInfo.bStoneQuality * 20000 + gemB.level * 100 + (5 - jewelListB.bJewelType) * 10 + jewelListB.dwJewelID % 10;
                if (valA > valB)
                {
                    return -1;
                }
                else if (valA < valB)
                {
                    return 1;
                }
                return 0;
            }
            else if (curApplyCondition == GemsBag.ApplyCondition.GemAdvance)
            {
                // Ascending by level, so the lowest level materials come first.
                if (gemA.level > gemB.level)
                {
                    return 1;
                }
                else if (gemA.level < gemB.level)
                {
                    return -1;
                }
                return 0;
            }
            else if (curApplyCondition == GemsBag.ApplyCondition.GemUpgrade)
            {
                if (gemA.gemServerInfo.ullExp > gemB.gemServerInfo.ullExp)
                {
                    return -1;
                }
                else if (gemA.gemServerInfo.ullExp < gemB.gemServerInfo.ullExp)
                {
                    return 1;
                }
                return 0;
            }
            else if (curApplyCondition == GemsBag.ApplyCondition.GemExtraAttributeReset)
            {
                long valA = (gemA.gemServerInfo.dwCurVehicleID > 0 ? 1 : 0) * 300000 + gemA.gemServerInfo.bStoneQuality * 20000 + gemA.level * 100 + (5 - jewelListA.bJewelType) * 10 + jewelListA.dwJewelID % 10;
                long valB = (gemB.gemServerInfo.dwCurVehicleID > 0 ? 1 : 0) * 300000 + gemB.gemServerInfo.bStoneQuality * 20000 + gemB.level * 100 + (5 - jewelListB.bJewelType) * 10 + jewelListB.dwJewelID % 10;
                // Same key as the default order but ascending, so unmounted, low value gems come
                // first as reset material.
                if (valA > valB)
                {
                    return 1;
                }
                else if (valA < valB)
                {
                    return -1;
                }
                return 0;
            }
        }
        // When a gem or its description is missing, or the condition has no order, the pair is
        // treated as equal.
        return 0;
    }
    public bool ContainsKey(ulong id)
    {
        return _data.ContainsKey(id);
    }
    public void Remove(ulong id)
    {
        _data.Remove(id);
        _list.Remove(id);
        // With no gems left the page count and the current page both become 0, and a later Filter
        // raises the page back to 1.
        m_totalPage = (uint)Mathf.Ceil(_data.Count / (float)m_numPrePage);
        if (m_curPage > m_totalPage)
        {
            m_curPage = m_totalPage;
        }
    }
    public void Clear()
    {
        _data.Clear();
        _list.Clear();
        m_curPage = 1;
        m_totalPage = 0;
    }
    public void GotoPage(ulong id)
    {
        int index = _list.FindIndex(param => param == id);
        if (index >= 0)
        {
            // The page is counted from 1, so with 6 per page index 0 gives page 1 and index 6
            // gives page 2.
            m_curPage = (uint)((index + m_numPrePage) / m_numPrePage);
            ssLogger.Log(string.Format("index = {0} , GotoPage = {1}", index, m_curPage));
        }
    }
    /// <summary>
    /// Paging wraps around, moving from the last page back to the first; with one page or none it
    /// does nothing and returns false.
    /// </summary>
    public bool NextPage()
    {
        if (m_totalPage <= 1)
        {
            return false;
        }
        m_curPage += 1;
        if (m_curPage > m_totalPage)
        {
            m_curPage = 1;
        }
        return true;
    }
    public bool PrevPage()
    {
        if (m_totalPage <= 1)
        {
            return false;
        }
        m_curPage -= 1;
        if (m_curPage < 1)
        {
            m_curPage = m_totalPage;
        }
        return true;
    }
    //获取当前页列表
    public List<ulong> GetPageList()
    {
        // Returns null instead of an empty list when nothing is present, so callers must check for
        // it.
        if (_list.Count == 0)
            return null;
        
        List<ulong> curPageList = new List<ulong>();
        int end = (int)(m_curPage * m_numPrePage);
        if (end > _list.Count)//最后一页
            end = _list.Count;
        for (int i = ((int)m_curPage - 1) * (int)m_numPrePage; i < end; i++)
        {
            curPageList.Add(_list[i]);
        }
        return curPageList;
    }
    /// <summary>
    /// Rebuilds the visible list from every owned gem and keeps the current page inside 1 to the
    /// total page count.
    /// </summary>
    public void Filter(GemsBag.ApplyCondition curApplyCondition)
    {
        _list.Clear();
        foreach (GemInfo info in m_data.Values)
        {
            if (!GemsListFilter(info, curApplyCondition))
            {
                _list.Add(info.gemServerInfo.ullInstanceID);
            }
        }
        _list.Sort((a, b) =>
            {
                return Compare(a, b, curApplyCondition);
            }
        );
        m_totalPage = (uint)Mathf.Ceil(_list.Count / (float)m_numPrePage);
        if (m_curPage > m_totalPage)
        {
            m_curPage = m_totalPage;
        }
        // An empty result gives 0 pages, and this moves the current page back up to 1.
        if (m_curPage <= 0)
        {
            m_curPage = 1;
        }
    }
    /// <summary>
    /// Returns true when the gem has to be hidden under the given condition.
    /// </summary>
    private bool GemsListFilter(GemInfo gemInfo, GemsBag.ApplyCondition curApplyCondition)
    {
        
        if (curApplyCondition == GemsBag.ApplyCondition.GemChange || curApplyCondition == GemsBag.ApplyCondition.GemMount)
        {
            SSRes.JewelList gemMountInfo = GemsDataManager.Instance.GetGemDesc(gemInfo.gemServerInfo.ullInstanceID);
            GemInfo gemCurSelInfo = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
            if (gemMountInfo != null)
            {
                // The notch type is 0 based while the jewel type is 1 based, so they differ by
                // one.
                if (gemMountInfo.bJewelType != GemsDataManager.Instance.m_curSelNotchType + 1)
                {//凹槽类型不同
                    return true;
                }
            }
            else
            {
                return true;
            }

            // When a gem is being swapped, mounted gems stay listed only when they sit on the same
            // vehicle as the selected one.
            if (gemCurSelInfo != null)//需要回退
            {
                if (GemsDataManager.Instance.IsGemMounted(gemInfo.gemServerInfo.ullInstanceID)
                    && gemCurSelInfo.gemServerInfo.dwCurVehicleID != gemInfo.gemServerInfo.dwCurVehicleID)
                {
                    return true;
                }
            }
            else//直接镶嵌
            {
                if (GemsDataManager.Instance.IsGemMounted(gemInfo.gemServerInfo.ullInstanceID))
                {
                    return true;
                }
            }
            
        }
        else if (curApplyCondition == GemsBag.ApplyCondition.GemUpgrade)//升级，打晶石
        {
            GemInfo gemCurSelInfo = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
            if (GemsDataManager.Instance.m_curSelGemInstanceID == gemInfo.gemServerInfo.ullInstanceID)
            {
                return true;
            }
            if (GemsDataManager.Instance.IsGemMounted(gemInfo.gemServerInfo.ullInstanceID))//已镶嵌的不允许作为材料
            {
                return true;
            }

        }
        else if (curApplyCondition == GemsBag.ApplyCondition.GemAdvance)//升级，进阶
        {
            GemInfo gemCurSelInfo = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
            // Needs a selected gem, because its quality sets the range of qualities accepted as
            // material.
            SSRes.JewelParam jewelParam = GemsDataManager.Instance.GetGemParam(gemCurSelInfo.gemServerInfo.bStoneQuality);
            if (GemsDataManager.Instance.m_curSelGemInstanceID == gemInfo.gemServerInfo.ullInstanceID)
            {
                return true;
            }
            if (GemsDataManager.Instance.IsGemMounted(gemInfo.gemServerInfo.ullInstanceID))//已镶嵌的不允许作为材料
            {
                return true;
            }
            if (gemCurSelInfo.gemServerInfo.dwJEWELID != gemInfo.gemServerInfo.dwJEWELID)//不同类型不能进阶
            {
                return true;
            }
            if (jewelParam.bJewelLowQuality > gemInfo.gemServerInfo.bStoneQuality || jewelParam.bJewelHighQuality < gemInfo.gemServerInfo.bStoneQuality)//进阶的材料必须在指定范围内
            {
                return true;
            }
        }
        else if (curApplyCondition == GemsBag.ApplyCondition.GemExtraAttributeReset)
        {
            if (GemsDataManager.Instance.IsGemMounted(gemInfo.gemServerInfo.ullInstanceID))//已镶嵌的不允许作为材料
            {
                return true;
            }
            if (GemsDataManager.Instance.m_curSelGemInstanceID == gemInfo.gemServerInfo.ullInstanceID)
            {
                return true;
            }
        }
        return false;
    }
}

//资源列表，搜索临时背包、搜索小面板中的物品，排序等
public class ResourceList
{
    public uint m_curPage = 1;
    public uint m_numPrePage = 6;
    public uint m_totalPage = 0;
    private List<uint> _data= new List<uint>();
    public int Count
    {
        get
        {
            return _data.Count;
        }
    }

    public uint this[int index]
    {
        get
        {
            return _data[index];
        }
    }

    //比较函数，a和b是物品的资源表ID
    private static int Compare(uint a, uint b)
    {
        ulong valA = GemsDataManager.Instance.GetResourceDropExp(a);
        ulong valB = GemsDataManager.Instance.GetResourceDropExp(b);
        if (valA > valB)
        {
            return 1;
        }
        else if (valA < valB)
        {
            return -1;
        }
        return 0;
    }
    public void Add(uint id)
    {
        _data.Add(id);
        m_totalPage = (uint)Mathf.Ceil(_data.Count / (float)m_numPrePage);
    }
    /// <summary>
    /// Removes only the first copy of the id, since the same id can appear more than once.
    /// </summary>
    public void Remove(uint id)
    {
        _data.Remove(id);
        m_totalPage = (uint)Mathf.Ceil(_data.Count / (float)m_numPrePage);
        if (m_curPage > m_totalPage)
        {
            m_curPage = m_totalPage;
        }
        if (m_curPage < 1)
        {
            m_curPage = 1;
        }
    }
    //按升序排序
    public void SortByAscending()
    {
        _data.Sort((a, b) =>
            {
                return Compare(a, b);
            }
        );
    }
    //按降序排序
    public void SortByDescending()
    {
        // The parameters are swapped, which reverses Compare and gives a descending order by drop
        // experience.
        _data.Sort((b, a) =>
            {
                return Compare(a, b);
            }
        );
    }
    public void Clear()
    {
        _data.Clear();
        m_curPage = 1;
        m_totalPage = 0;
    }
    public bool NextPage()
    {
        if (m_totalPage <= 1)
        {
            return false;
        }
        m_curPage += 1;
        if (m_curPage > m_totalPage)
        {
            m_curPage = 1;
        }
        return true;
    }
    public bool PrevPage()
    {
        if (m_totalPage <= 1)
        {
            return false;
        }
        m_curPage -= 1;
        if (m_curPage < 1)
        {
            m_curPage = m_totalPage;
        }
        return true;
    }
    //获取当前页列表
    public List<uint> GetPageList()
    {
        if (_data.Count == 0)
            return null;
        List<uint> curPageList = new List<uint>();
        int end = (int)(m_curPage * m_numPrePage);
        if (end > _data.Count)//最后一页
            end = _data.Count;
        for (int i = ((int)m_curPage - 1) * (int)m_numPrePage; i < end; i++)
        {
            curPageList.Add(_data[i]);
        }
        return curPageList;
    }
}
