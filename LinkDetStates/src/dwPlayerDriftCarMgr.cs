/*
 * Keeps the client's copy of the player's drift cars in static state, keyed by instance ID, and
 * wraps every server exchange that changes them. Replies from the server go through
 * AddDriftCarInfo, which merges car, part and skill data into the cached objects. Query helpers
 * read that cache and the config tables to work out levels, attributes and sort orders. The
 * eligibility checks combine the cache with the exp pool, skill points, silver balance and item
 * counts into result enums that drive the menus' upgrade hints. Each request method sends a CSMsg
 * and then shows a loading screen, and its response handler removes that screen before it updates
 * currencies, items and the cache and refreshes any open menu.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using SSRes;

/// <summary>
///  漂移舰队管理
/// </summary>
public class dwPlayerDriftCarMgr
{
    /// <summary>
    /// Result of CanCarLevelUpOne and CanCarLevelUpAll. CanLevelUp has the value 0, so both checks
    /// start from CannotLevelUp and only switch to CanLevelUp once an affordable level has been
    /// found.
    /// </summary>
    public enum CarLevelUpResult   //改装商品升级结果
    {
        CanLevelUp = 0,          //可以升级
        LevelMax,                //到达最大等级
        EqualTeamLevel,          //车队等级限制
        ExpNotEnough,            //系统经验池不足(改装商品自身经验不足)
        CannotLevelUp,           //不可以升级(错误情况)
    }

    /// <summary>
    /// Result of CanPartLevelUp. SilverNotEnough is the leftover case: it is reported when no step
    /// is affordable and neither the part's max level nor the car level cap has been reached.
    /// </summary>
    public enum PartLevelUpResult    //改装件升级结果
    {
        CanLevelUp = 0,          //可以升级
        LevelMax,                //到达最大等级
        EqualCarLevel,           //车辆等级限制
        SilverNotEnough,         //星贝不足
        CannotLevelUp,           //不可以升级(错误情况)
    }

    /// <summary>
    /// Result of CanPartQualityUp. The checks run in the order max quality, silver, then materials,
    /// so a part that lacks both silver and materials reports SilverNotEnough.
    /// </summary>
    public enum PartQualityUpResult    //改装件品质提升结果
    {
        CanQualityUp = 0,       //可以升级
        QualityMax,             //到达最大品质
        MeterialNotEnough,      //替换材料不足
        SilverNotEnough,        //星贝不足
        CannotQualityUp,        //不可品质提升(错误情况)
    }

    /// <summary>
    /// Result of CanComposeMaterial. Silver is tested before the ingredients, and CannotCompose
    /// also covers a material that has no compose config at all.
    /// </summary>
    public enum ComposeMaterialResult   //替换材料合成的结果
    {
        CanCompose = 0,         //可以合成
        MetarialNotEnough,      //材料不足
        SilverNotEnough,        //星贝不足
        CannotCompose           //不可以合成(错误情况)
    }

    /// <summary>
    /// Result of CanCarQualityUp. The cases are tested in declaration order: max quality, then car
    /// level, then part quality.
    /// </summary>
    public enum CarQualityUpResult   //车辆品质提升结果
    {
        CanQualityUp = 0,          //可以提升
        QualityMax,                //到达最大品质
        CarLevelLow,            //车辆等级太低
        PartsQualityLow,        //部件品质太低
        CannotQualityUp,           //不可以提升(错误情况)
    }

    /// <summary>
    /// Result of CanSkillLevelUp. None shares the value 0 with CanLevelUp, so a comparison against
    /// None is the same test as a comparison against CanLevelUp.
    /// </summary>
    public enum CarSkillLevelUpResult   //车辆技能升级结果
    {
        CanLevelUp = 0,          //可以升级
        SkillLevelMax,           //到达最大等级
        EqualCarLevel,           //车辆等级限制
        SkillPointZero,          //技能点不足
        SilverNotEnough,         //星贝不足
        CannotLevelUp,           //不可以升级(错误情况)
        None = CanLevelUp,
    }

    /// <summary>
    /// Shared exp pool that car level-ups draw from. GetLevelUpAllCost and CanCarLevelUpOne compare
    /// costs against it. After an upgrade it is overwritten with the server's remaining value and
    /// is never reduced locally.
    /// </summary>
    public static ulong m_curCarExp = 0;
    /// <summary>
    /// Skill points, replaced wholesale by each successful skill-upgrade reply. CanSkillLevelUp
    /// requires at least 1.
    /// </summary>
    public static uint m_curCarSkillPoint = 0;
    /// <summary>
    /// Cache of owned cars keyed by ullInstanceID. Entries are updated in place, so a reference
    /// returned by QueryDriftCarInfo sees later merges. Only DeleteDriftCarInfo and
    /// ClearPlayerDriftCarData remove entries.
    /// </summary>
    public static Dictionary<ulong, DriftCarInfo> m_PlayerDriftCarInfoList = new Dictionary<ulong, DriftCarInfo>();

    /// <summary>
    /// 清除玩家改装商品相关的数据（切换账号时需要清除）
    /// </summary>
    public static void ClearPlayerDriftCarData()
    {
        m_curCarExp = 0;
        m_curCarSkillPoint = 0;

        m_PlayerDriftCarInfoList.Clear();
    }

    #region 改装商品基本数据查询

    /// <summary>
    /// 增加或更新玩家改装商品数据
    /// </summary>
    /// <param name="_driftCarInfoArray">单个或多个(List<DriftCarInfo>)改装商品数据</param>
    public static void AddDriftCarInfo(DriftCarInfoArray _driftCarInfoArray)
    {
        // A null array is ignored. The loop is bounded by the wNum count sent in the message, not
        // by the capacity of astDriftCarInfo.
        if (_driftCarInfoArray != null)
        {
            for (int i = 0; i < _driftCarInfoArray.wNum; ++i)
            {
                DriftCarInfo drifCarInfo = _driftCarInfoArray.astDriftCarInfo[i];

                // An unknown instance ID gets a fresh DriftCarInfo. A known one keeps its existing
                // object, which is filled field by field below instead of being replaced by the
                // incoming message object.
                if (!m_PlayerDriftCarInfoList.ContainsKey(drifCarInfo.ullInstanceID))
                {
                    m_PlayerDriftCarInfoList[drifCarInfo.ullInstanceID] = new DriftCarInfo();
                }

                DriftCarInfo playerdrifCarInfo = m_PlayerDriftCarInfoList[drifCarInfo.ullInstanceID];
                playerdrifCarInfo.ullInstanceID = drifCarInfo.ullInstanceID;
                playerdrifCarInfo.dwCarID = drifCarInfo.dwCarID;
                playerdrifCarInfo.bCarQuality = drifCarInfo.bCarQuality;
                playerdrifCarInfo.ullCarExp = drifCarInfo.ullCarExp;
                playerdrifCarInfo.dwCarComBat = drifCarInfo.dwCarComBat;

                // The count is written first, and only slots 0 to bNum-1 are overwritten. If a
                // reply carries fewer parts than before, the old slots beyond the new bNum stay as
                // they were, but every reader in this class stops at bNum.
                playerdrifCarInfo.stCarPartsArray.bNum = drifCarInfo.stCarPartsArray.bNum;
                for (int j = 0; j < drifCarInfo.stCarPartsArray.bNum; ++j)
                {
                    // Per part, only the level, the quality and the parts ID are copied.
                    playerdrifCarInfo.stCarPartsArray.astDriftCarPartInfo[j].wPartsLevel = drifCarInfo.stCarPartsArray.astDriftCarPartInfo[j].wPartsLevel;
                    playerdrifCarInfo.stCarPartsArray.astDriftCarPartInfo[j].bPartsQuality = drifCarInfo.stCarPartsArray.astDriftCarPartInfo[j].bPartsQuality;
                    playerdrifCarInfo.stCarPartsArray.astDriftCarPartInfo[j].dwPartsID = drifCarInfo.stCarPartsArray.astDriftCarPartInfo[j].dwPartsID;
                }

                // Skills follow the same pattern as parts: the count first, then the ID and level
                // of each slot below that count.
                playerdrifCarInfo.stCarSkillArray.bNum = drifCarInfo.stCarSkillArray.bNum;
                for (int j = 0; j < drifCarInfo.stCarSkillArray.bNum; ++j)
                {
                    playerdrifCarInfo.stCarSkillArray.astDriftCarSkillInfo[j].dwSkillID = drifCarInfo.stCarSkillArray.astDriftCarSkillInfo[j].dwSkillID;
                    playerdrifCarInfo.stCarSkillArray.astDriftCarSkillInfo[j].wSkillLevel = drifCarInfo.stCarSkillArray.astDriftCarSkillInfo[j].wSkillLevel;
                }
            }
        }
    }

    /// <summary>
    /// 删除改装商品数据
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static void DeleteDriftCarInfo(ulong _instanceID)
    {
        // An instance ID that is not cached leaves the cache unchanged.
        if (m_PlayerDriftCarInfoList.ContainsKey(_instanceID))
        {
            m_PlayerDriftCarInfoList.Remove(_instanceID);
        }
    }

    /// <summary>
    /// 根据唯一ID查询改装商品数据
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static DriftCarInfo QueryDriftCarInfo(ulong _instanceID)
    {
        // Returns the live cached object, so a caller that changes it changes the cache. Returns
        // null for an unknown ID, and every other lookup in this class relies on that null.
        if (m_PlayerDriftCarInfoList.ContainsKey(_instanceID))
        {
            return m_PlayerDriftCarInfoList[_instanceID];
        }

        return null;
    }

    /// <summary>
    /// 更新车辆经验值（升级时调用）
    /// </summary>
    public static bool UpdateDriftCarExp(UInt64 _instanceID, UInt64 ullCarExp)
    {
        // Only the exp total is stored. Because GetCarLevel derives the level from exp on every
        // call, writing exp is enough to change the reported level. Returns false when the
        // instance is not cached.
        var driftCarInfo = QueryDriftCarInfo(_instanceID);

        if (driftCarInfo != null)
        {
            driftCarInfo.ullCarExp = ullCarExp;
            return true;
        }

        return false;
    }

    #endregion

    #region 改装商品配件数据查询与操作

    /// <summary>
    /// 根据唯一ID查询改装商品配件数组
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static DriftCarPartInfoArray QueryDriftCarPartsInfo(ulong _instanceID)
    {
        // Returns the car's live parts array, or null only when the instance is unknown.
        if (m_PlayerDriftCarInfoList.ContainsKey(_instanceID))
        {
            return m_PlayerDriftCarInfoList[_instanceID].stCarPartsArray;
        }
        return null;
    }

    /// <summary>
    /// 根据唯一ID以及坑位索引查询改装商品配件具体信息
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_partIndex">配件坑位索引（0-5）</param>
    public static DriftCarPartInfo GetDriftCarPartInfo(ulong _instanceID, int _partIndex)
    {
        var driftCarPartInfos = QueryDriftCarPartsInfo(_instanceID);

        // The index is checked against the part count bNum, not against the array's capacity. A
        // negative index or one past the count returns null, just like an unknown car.
        if (driftCarPartInfos != null && _partIndex >= 0 && _partIndex < driftCarPartInfos.bNum)
        {
            return driftCarPartInfos.astDriftCarPartInfo[_partIndex];
        }
        return null;
    }

    #endregion

    #region 改装商品技能数据查询

    /// <summary>
    /// 根据唯一ID查询改装商品技能数组
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static DriftCarSkillInfoArray QueryDriftCarSkills(ulong _instanceID)
    {
        // Returns the car's live skills array, or null for an unknown instance.
        if (m_PlayerDriftCarInfoList.ContainsKey(_instanceID))
        {
            return m_PlayerDriftCarInfoList[_instanceID].stCarSkillArray;
        }
        return null;
    }

    /// <summary>
    /// 根据唯一ID及技能ID查询改装商品技能数组单个技能具体信息
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_skillID">技能ID</param>
    public static DriftCarSkillInfo QueryDriftCarSkillInfo(ulong _instanceID, uint _skillID)
    {
        if (m_PlayerDriftCarInfoList.ContainsKey(_instanceID))
        {
            DriftCarSkillInfoArray skillInfoArray = m_PlayerDriftCarInfoList[_instanceID].stCarSkillArray;
            if (skillInfoArray != null)
            {
                // Linear search by skill ID over the first bNum entries, returning the first
                // match. Returns null when the car is unknown or the skill is not among those
                // entries.
                for (int i = 0; i < skillInfoArray.bNum; ++i)
                {
                    if (skillInfoArray.astDriftCarSkillInfo[i].dwSkillID == _skillID)
                    {
                        return skillInfoArray.astDriftCarSkillInfo[i];
                    }
                }
            }
        }

        return null;
    }

    #endregion

    #region 改装商品性能查询

    /// <summary>
    /// 根据唯一ID查询单个改装车的ID
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static uint GetItemID(ulong _instanceID)
    {
        // Returns 0 for an unknown instance. The request builders below pass this value straight
        // into dwCarID.
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            return driftCarInfo.dwCarID;
        }
        return 0;
    }

    /// <summary>
    /// 根据唯一ID查询单个改装车的车辆等级
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static uint GetCarLevel(ulong _instanceID)
    {
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            // The level is never stored. It is recomputed from the accumulated exp through
            // dwDriftCarLevelCfg on every call.
            return dwDriftCarLevelCfg.GetCarLevelByExp(driftCarInfo.dwCarID, driftCarInfo.ullCarExp);
        }
        // An unknown car reports level 1, so level-based checks on a missing instance behave as
        // they would for a fresh car.
        return 1;
    }

    /// <summary>
    /// 单个改装车是否已经满级
    /// </summary>
    public static bool IsCarMaxLevel(ulong _instanceID)
    {
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        // Requires the car to be cached. An unknown car is not treated as max level even though
        // GetCarLevel would report 1 for it.
        if (driftCarInfo != null && GetCarLevel(_instanceID) >= dwDriftCarLevelCfg.GetMaxCarLevel(driftCarInfo.dwCarID))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 根据唯一ID查询单个改装车的战斗力
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    public static uint GetCarCombat(ulong _instanceID)
    {
        // Returns the combat value as last sent by the server. It is not recomputed from
        // attributes here.
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            return driftCarInfo.dwCarComBat;
        }
        return 0;
    }

    /// <summary>
    /// 比较玩家持有改装车的优先级（品质，星级等）
    /// </summary>
    public static int SortDriftCarsHave(ulong _instanceIDA, ulong _instanceIDB)
    {
        // Comparator for owned cars: a negative result puts A first. Cars are ordered by level,
        // then config star, then quality, then car ID, each descending. For example, A at level 10
        // and B at level 8 returns -1 whatever their stars are.
        DriftCarInfo driftCarInfoA = QueryDriftCarInfo(_instanceIDA);
        DriftCarInfo driftCarInfoB = QueryDriftCarInfo(_instanceIDB);
        if (driftCarInfoA != null && driftCarInfoB != null)
        {
            DriftCarBase carCfgA = dwDriftCarCfg.GetDriftCarBase(driftCarInfoA.dwCarID);
            DriftCarBase carCfgB = dwDriftCarCfg.GetDriftCarBase(driftCarInfoB.dwCarID);
            if (carCfgA != null && carCfgB != null)
            {
                // Each GetCarLevel call repeats the dictionary lookup and the exp-to-level config
                // lookup.
                if (GetCarLevel(_instanceIDA) > GetCarLevel(_instanceIDB))
                {
                    return -1;
                }
                else if (GetCarLevel(_instanceIDA) < GetCarLevel(_instanceIDB))
                {
                    return 1;
                }

                if (carCfgA.bStar > carCfgB.bStar)
                {
                    return -1;
                }
                else if (carCfgA.bStar < carCfgB.bStar)
                {
                    return 1;
                }

                if (driftCarInfoA.bCarQuality > driftCarInfoB.bCarQuality)
                {
                    return -1;
                }
                else if (driftCarInfoA.bCarQuality < driftCarInfoB.bCarQuality)
                {
                    return 1;
                }

                if (driftCarInfoA.dwCarID > driftCarInfoB.dwCarID)
                {
                    return -1;
                }
                else if (driftCarInfoA.dwCarID < driftCarInfoB.dwCarID)
                {
                    return 1;
                }

                return 0;
            }
        }

        // Returns 1 when either car is uncached or has no base config, whatever the order of the
        // arguments.
        return 1;
    }

    /// <summary>
    /// 比较漂移图鉴中商品的优先级（碎片兑换概率，星级等）
    /// </summary>
    public static int SortDriftCarsAtlas(uint _itemIDA, uint _itemIDB)
    {
        // Comparator for the atlas: the higher fragment ratio comes first, then the higher star,
        // then the larger item ID. For example, 30 of 60 fragments gives 0.5 and sorts ahead of 10
        // of 50, which gives 0.2.
        DriftCarBase carCfgA = dwDriftCarCfg.GetDriftCarBase(_itemIDA);
        DriftCarBase carCfgB = dwDriftCarCfg.GetDriftCarBase(_itemIDB);
        if (carCfgA != null && carCfgB != null)
        {
            float fractionA = GetExchangeItemRatio(_itemIDA);
            float fractionB = GetExchangeItemRatio(_itemIDB);
            if (fractionA > fractionB)
            {
                return -1;
            }
            else if (fractionA < fractionB)
            {
                return 1;
            }

            if (carCfgA.bStar > carCfgB.bStar)
            {
                return -1;
            }
            else if (carCfgA.bStar < carCfgB.bStar)
            {
                return 1;
            }

            if (_itemIDA > _itemIDB)
            {
                return -1;
            }
            else if (_itemIDA < _itemIDB)
            {
                return 1;
            }

            return 0;
        }

        // Returns 1 when either ID has no base config.
        return 1;
    }

    /// <summary>
    /// 排序道具
    /// </summary>
    public static int SortTrunkItem(uint _itemA, uint _itemB)
    {
        // Orders trunk materials by descending config quality. Equal quality returns 0, and a
        // missing config on either side returns 1.
        SSRes.DriftCarMaterialDesc itemCfgA = dwDriftCarMaterialDescCfg.GetDriftCarMaterialDesc(_itemA);
        SSRes.DriftCarMaterialDesc itemCfgB = dwDriftCarMaterialDescCfg.GetDriftCarMaterialDesc(_itemB);
        if (itemCfgA != null && itemCfgB != null)
        {
            if (itemCfgA.bQuality > itemCfgB.bQuality)
            {
                return -1;
            }
            else if (itemCfgA.bQuality < itemCfgB.bQuality)
            {
                return 1;
            }

            return 0;
        }

        return 1;
    }

    /// <summary>
    /// 获取改装商品的碎片兑换概率
    /// </summary>
    private static float GetExchangeItemRatio(uint _itemID)
    {
        // The ratio is the number of fragments held divided by the number needed to exchange, as a
        // float, so it can exceed 1: 45 held against 30 needed gives 1.5. It is 0 when the config
        // is missing, when the required number is 0 (which also prevents a division by zero), or
        // when the player holds no fragments.
        DriftCarBase carCfgA = dwDriftCarCfg.GetDriftCarBase(_itemID);
        if (carCfgA != null && carCfgA.wExchangeItemNum > 0
            && ssItemData.m_ItemList.ContainsKey(carCfgA.dwExchangeItemID))
        {
            return (float)ssItemData.m_ItemList[carCfgA.dwExchangeItemID].Count / carCfgA.wExchangeItemNum;
        }

        return 0;
    }

    /// <summary>
    /// 根据唯一ID或道具ID查询改装车的总改装性能
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_itemID">道具ID</param>
    public static DriftCarPerformAttr GetDriftCarTotalPerformAttr(ulong _instanceID, uint _itemID)
    {
        // A nonzero instance ID takes priority. If that instance is not cached, the method returns
        // null even when _itemID is also set, because the item branch is only an else-if.
        if (_instanceID > 0)
        {
            DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
            if (driftCarInfo != null)
            {
                // The total adds the level and quality rows for the car, then the level and
                // quality rows of each filled part, then the value of each skill at its current
                // level.
                DriftCarPerformAttr totalPerformAttr = new DriftCarPerformAttr();

                //Add CardLevel Attr
                DriftCarPerformAttr driftCarLevelPerformAttr = dwDriftCarLevelCfg.GetDriftCarPerformAttr(driftCarInfo.dwCarID, GetCarLevel(_instanceID));
                AddPerformAttr(ref totalPerformAttr, driftCarLevelPerformAttr);

                //Add CarQuality Attr
                DriftCarPerformAttr driftCarQualityPerformAttr = dwDriftCarQualityCfg.GetDriftCarPerformAttr(driftCarInfo.dwCarID, driftCarInfo.bCarQuality);
                AddPerformAttr(ref totalPerformAttr, driftCarQualityPerformAttr);

                //Add Parts All Attrs
                for (int i = 0; i < driftCarInfo.stCarPartsArray.bNum; ++i)
                {
                    DriftCarPartInfo driftCarPartInfo = driftCarInfo.stCarPartsArray.astDriftCarPartInfo[i];
                    // Only the first bNum part slots are summed. A null slot contributes nothing.
                    if (driftCarPartInfo != null)
                    {
                        //Add CarPartsLevel Attr
                        DriftCarPerformAttr driftCarPartLevelPerformAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(driftCarPartInfo.dwPartsID, driftCarPartInfo.wPartsLevel);
                        AddPerformAttr(ref totalPerformAttr, driftCarPartLevelPerformAttr);

                        //Add CarPartsQuality Attr
                        DriftCarPerformAttr driftCarPartQualityPerformAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(driftCarPartInfo.dwPartsID, driftCarPartInfo.bPartsQuality);
                        AddPerformAttr(ref totalPerformAttr, driftCarPartQualityPerformAttr);
                    }
                }

                //Add Skill All Performs
                for (int i = 0; i < driftCarInfo.stCarSkillArray.bNum; ++i)
                {
                    DriftCarSkillInfo driftCarSkillInfo = driftCarInfo.stCarSkillArray.astDriftCarSkillInfo[i];
                    if (driftCarSkillInfo != null)
                    {
                        // The skill's value is routed to one attribute by the second
                        // AddPerformAttr overload, which chooses the attribute from the skill ID.
                        uint performValue = dwDriftCarSkillValueCfg.GetDriftCarPerformValue(driftCarInfo.dwCarID, driftCarSkillInfo.dwSkillID, driftCarSkillInfo.wSkillLevel);
                        AddPerformAttr(ref totalPerformAttr, driftCarSkillInfo.dwSkillID, performValue);
                    }
                }

                return totalPerformAttr;
            }
        }
        else if (_itemID > 0)
        {
            // Preview for a car that is not owned: everything is taken at level 1 and quality 1,
            // with the parts and skills taken from the car's config instead of from owned data.
            DriftCarPerformAttr totalPerformAttr = new DriftCarPerformAttr();

            //Add CardLevel Attr
            DriftCarPerformAttr driftCarLevelPerformAttr = dwDriftCarLevelCfg.GetDriftCarPerformAttr(_itemID, 1);
            AddPerformAttr(ref totalPerformAttr, driftCarLevelPerformAttr);

            //Add CarQuality Attr
            DriftCarPerformAttr driftCarQualityPerformAttr = dwDriftCarQualityCfg.GetDriftCarPerformAttr(_itemID, 1);
            AddPerformAttr(ref totalPerformAttr, driftCarQualityPerformAttr);

            //Add Parts All Attrs
            DriftCarBase driftCarBase = dwDriftCarCfg.GetDriftCarBase(_itemID);
            if (driftCarBase != null)
            {
                // Reads the first six holes of the base config. A hole with a parts ID of 0 adds
                // nothing.
                for (int i = 0; i < 6; ++i)
                {
                    DriftCarHole driftCarHole = driftCarBase.astCarHoleArray[i];
                    if (driftCarHole != null && driftCarHole.dwPartsID > 0)
                    {
                        //Add CarPartsLevel Attr
                        DriftCarPerformAttr driftCarPartLevelPerformAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(driftCarHole.dwPartsID, 1);
                        AddPerformAttr(ref totalPerformAttr, driftCarPartLevelPerformAttr);

                        //Add CarPartsQuality Attr
                        DriftCarPerformAttr driftCarPartQualityPerformAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(driftCarHole.dwPartsID, 1);
                        AddPerformAttr(ref totalPerformAttr, driftCarPartQualityPerformAttr);
                    }
                }
            }

            //Add Skill All Performs
            DriftCarSkillValue driftCarSkillValue = dwDriftCarSkillValueCfg.GetCarSkillValue(_itemID);
            if (driftCarSkillValue != null)
            {
                // Reads the first four skill entries of the skill-value config. An entry with a
                // skill ID of 0 is skipped.
                for (int i = 0; i < 4; ++i)
                {
                    DriftCarSkillAttrValue attrValue = driftCarSkillValue.astSkillAttrValueArray[i];
                    if (attrValue != null && attrValue.dwSkillID > 0)
                    {
                        uint performValue = dwDriftCarSkillValueCfg.GetDriftCarPerformValue(_itemID, attrValue.dwSkillID, 1);
                        AddPerformAttr(ref totalPerformAttr, attrValue.dwSkillID, performValue);
                    }
                }
            }

            return totalPerformAttr;
        }

        return null;
    }

    /// <summary>
    /// 查询部件属性
    /// </summary>
    public static DriftCarPerformAttr GetDriftCarPartPerformAttr(ulong _instanceID, int _partIndex)
    {
        // Sums only the level and quality rows of one part slot. Returns null when the car or the
        // slot is invalid.
        var driftCarPartInfo = GetDriftCarPartInfo(_instanceID, _partIndex);
        if (driftCarPartInfo != null)
        {
            DriftCarPerformAttr totalPerformAttr = new DriftCarPerformAttr();

            //Add CarPartsLevel Attr
            DriftCarPerformAttr driftCarPartLevelPerformAttr = dwDriftCarPartsLevelCfg.GetDriftCarPerformAttr(driftCarPartInfo.dwPartsID, driftCarPartInfo.wPartsLevel);
            AddPerformAttr(ref totalPerformAttr, driftCarPartLevelPerformAttr);

            //Add CarPartsQuality Attr
            DriftCarPerformAttr driftCarPartQualityPerformAttr = dwDriftCarPartsQualityCfg.GetDriftCarPerformAttr(driftCarPartInfo.dwPartsID, driftCarPartInfo.bPartsQuality);
            AddPerformAttr(ref totalPerformAttr, driftCarPartQualityPerformAttr);

            return totalPerformAttr;
        }

        return null;
    }

    /// <summary>
    /// 累加性能属性
    /// </summary>
    private static void AddPerformAttr(ref DriftCarPerformAttr _totalPerformAttr, DriftCarPerformAttr _performAttr)
    {
        // Adds all nine displayed attributes field by field. A null total or a null row is a
        // no-op, so a missing config row simply adds nothing, and zero fields are skipped.
        if (_totalPerformAttr != null && _performAttr != null)
        {
            if (_performAttr.dwTopSpeedShow > 0)
            {
                _totalPerformAttr.dwTopSpeedShow += _performAttr.dwTopSpeedShow;
            }

            if (_performAttr.dwAccelerationShow > 0)
            {
                _totalPerformAttr.dwAccelerationShow += _performAttr.dwAccelerationShow;
            }

            if (_performAttr.dwDriftSpeedShow > 0)
            {
                _totalPerformAttr.dwDriftSpeedShow += _performAttr.dwDriftSpeedShow;
            }

            if (_performAttr.dwDriftGatherGasShow > 0)
            {
                _totalPerformAttr.dwDriftGatherGasShow += _performAttr.dwDriftGatherGasShow;
            }

            if (_performAttr.dwRecoveryShow > 0)
            {
                _totalPerformAttr.dwRecoveryShow += _performAttr.dwRecoveryShow;
            }

            if (_performAttr.dwGasConsumeShow > 0)
            {
                _totalPerformAttr.dwGasConsumeShow += _performAttr.dwGasConsumeShow;
            }

            if (_performAttr.dwGasAccelerShow > 0)
            {
                _totalPerformAttr.dwGasAccelerShow += _performAttr.dwGasAccelerShow;
            }

            if (_performAttr.dwJetAccelerationShow > 0)
            {
                _totalPerformAttr.dwJetAccelerationShow += _performAttr.dwJetAccelerationShow;
            }

            if (_performAttr.dwCollisionSlowShow > 0)
            {
                _totalPerformAttr.dwCollisionSlowShow += _performAttr.dwCollisionSlowShow;
            }
        }
    }

    /// <summary>
    /// 累加性能属性
    /// </summary>
    private static void AddPerformAttr(ref DriftCarPerformAttr _totalPerformAttr, uint _skillID, uint _performValue)
    {
        // The skill ID doubles as an attribute selector: it is cast to DRIFT_TECHLONOGY_TYPE. A
        // skill ID that matches no case is ignored, as is a zero ID or a zero value. The total is
        // not null-checked here, and the callers above always pass an object they have just
        // created.
        if (_skillID > 0 && _performValue > 0)
        {
            switch ((DRIFT_TECHLONOGY_TYPE)_skillID)
            {
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_MAX_SPEED:
                    _totalPerformAttr.dwTopSpeedShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_ACCELERATION:
                    _totalPerformAttr.dwAccelerationShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_DRIFT_AFTER_BOUNS_SPEED:
                    _totalPerformAttr.dwDriftSpeedShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_DRIFT_GAIN_GAS_SPEED:
                    _totalPerformAttr.dwDriftGatherGasShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_HIT_SPIN_RECORVERY:
                    _totalPerformAttr.dwRecoveryShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_GAS_COST:
                    _totalPerformAttr.dwGasConsumeShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_GAS_ACC:
                    _totalPerformAttr.dwGasAccelerShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_JET_ACCELERATION:
                    _totalPerformAttr.dwJetAccelerationShow += _performValue;
                    break;
                case DRIFT_TECHLONOGY_TYPE.DRIFT_TECH_BUMP_SPEED_DEDUCT:
                    _totalPerformAttr.dwCollisionSlowShow += _performValue;
                    break;
            }
        }
    }

    #endregion

    #region 改装商品消息交互（兑换，开宝箱，分解回收）

    /// <summary>
    /// 发送消息：兑换改装车
    /// </summary>
    /// <param name="_itemID">拥有的碎片ID</param>
    public static void ReqExchangeDriftCar(uint _itemID)
    {
        // Like the other requests in this class, this one is stamped with the client's BigFile
        // config version. The drift-car-info fetch has no version, and the decompose-parameter
        // request sets it only when the car is found.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_EXCHANGE_DRIFT_CAR);
        CSReqExchangeDriftCarPara PMsg = msg.stMsgPara.stCSReqExchangeDriftCarPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.dwCarID = _itemID;

        // The message is sent first and the loading screen shown afterwards. The paired response
        // handler removes that screen before anything else.
        Network.Instance.SendCSMsg(ref msg, ResExchangeDriftCar);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：兑换改装车
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResExchangeDriftCar(CSMsgResult result, CSMsg msg)
    {
        // Released before any branch, so a success, a server error and a transport failure all
        // clear the loading screen.
        MenuLoading.ReleaseObject();

        // Failures come in two levels. The transport result is checked first, then stResultInfo
        // inside the reply decides between applying the data and showing the server's tip.
        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResExchangeDriftCarPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // Item counts are set to the server's remaining values, but only for items already
                // in the local list that were actually consumed. Items missing locally are not
                // added here.
                for (int i = 0; i < csResMsg.stItemUseInfoArray.bNum; ++i)
                {
                    if (ssItemData.m_ItemList.ContainsKey(csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwItemID))
                    {
                        if (csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwUseValue > 0)
                        {
                            ssItemData.m_ItemList[csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwItemID].Count =
                                (int)csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwRemainValue;
                        }
                    }
                }

                // The new car is merged into the cache, the result menu opens for the first car in
                // the reply, and the atlas refreshes because fragment counts and ownership have
                // changed.
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);
                if (csResMsg.stDriftCarInfoArray.wNum > 0)
                {
                    dwMenuExchangeCarResult.Create(csResMsg.stDriftCarInfoArray.astDriftCarInfo[0].dwCarID, true);
                }

                if (MenuComponent<dwMenuCarAtlas>.HasInstance)
                {
                    MenuComponent<dwMenuCarAtlas>.Refresh();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(csResMsg.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwReqExchangeDriftCarTimeOut"));
        }
    }

    /// <summary>
    /// 发送消息：升级改装车
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_itemID">道具ID</param>
    /// <param name="_toLevel">升级等级</param>
    /// <param name="_NeedExp">升级需要经验</param>
    public static void ReqUpgradeDriftCar(UInt64 _instanceID, uint _itemID, UInt16 _toLevel, uint _NeedExp)
    {
        // The target level and pool exp are sent exactly as the caller passes them. Typically they
        // are the outputs of GetLevelUpAllCost, and this method does not recompute them.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_UPGRADE_DRIFT_CAR);
        CSReqUpgradeDriftCarPara PMsg = msg.stMsgPara.stCSReqUpgradeDriftCarPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.ullInstID = _instanceID;
        PMsg.dwCarID = _itemID;
        PMsg.wToLv = _toLevel;
        PMsg.dwUsePoolExp = _NeedExp;

        Network.Instance.SendCSMsg(ref msg, ResUpgradeDriftCar);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：升级改装车
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResUpgradeDriftCar(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResUpgradeDriftCarPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // The pool is updated only when the server reports exp as used, and then takes the
                // server's remaining value instead of a local subtraction.
                if (csResMsg.stPoolExpUseInfo.dwUseValue > 0)
                {
                    m_curCarExp = csResMsg.stPoolExpUseInfo.dwRemainValue;
                }

                //更新升级后的数值
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);

                // The level-up menu refreshes for the car selected in Garage, not for the instance
                // ID carried in the reply.
                if (MenuComponent<dwMenuCarLevelUp>.HasInstance)
                {
                    MenuComponent<dwMenuCarLevelUp>.Instance.RefreshCarLevelInfo(Garage.Instance.m_CurrentSelectedDriftCarID, true);
                    MenuComponent<dwMenuCarLevelUp>.Instance.PlayUpgradeAudio();
                }
            }
            else
            {
                // Unlike the exchange reply, server errors here go through ShowResultInfo, which
                // can offer a data refetch or a relogin for specific codes.
                ShowResultInfo(csResMsg.stResultInfo);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwUpgradeDriftCarTimeOut"));
        }
    }

    /// <summary>
    /// 发送消息：改装车品质提升
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_itemID">道具ID</param>
    /// <param name="_toQuality">品质提升</param>
    public static void ReqDriftCarQualityUp(UInt64 _instanceID, uint _itemID, UInt16 _toQuality)
    {
        // The target quality comes from the caller. Eligibility is expected to have been judged by
        // CanCarQualityUp, which this method does not call.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_ADVANCED_DRIFT_CAR);
        CSReqAdvancedDriftCarPara PMsg = msg.stMsgPara.stCSReqAdvancedDriftCarPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.ullInstID = _instanceID;
        PMsg.dwCarID = _itemID;
        PMsg.wToQuality = _toQuality;

        Network.Instance.SendCSMsg(ref msg, ResDriftCarQualityUp);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：改装车品质提升
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResDriftCarQualityUp(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResAdvancedDriftCarPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                //更新升级后的数值
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);

                // The quality-up result menu opens only when the reply carries exactly one car.
                if (csResMsg.stDriftCarInfoArray.wNum == 1)
                {
                    dwMenuCarQualityUp.Create(csResMsg.stDriftCarInfoArray.astDriftCarInfo[0].ullInstanceID);
                }

                if (MenuComponent<dwMenuDriftCarGarage>.HasInstance)
                {
                    MenuComponent<dwMenuDriftCarGarage>.Refresh();
                }
            }
            else
            {
                ShowResultInfo(csResMsg.stResultInfo);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwDriftCarQualityUpTimeOut"));
        }
    }

    /// <summary>
    /// 发送消息：改装车改装件升级
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_partIndex">配件坑位索引</param>
    public static void ReqUpgradeDriftCarParts(ulong _instanceID, int _partIndex)
    {
        // The car ID sent is the cached dwCarID, or 0 when the instance is unknown. The part index
        // is narrowed to a byte.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_UPGRADE_DRIFT_CAR_PARTS);
        CSReqUpgradeDriftCarPartsPara PMsg = msg.stMsgPara.stCSReqUpgradeDriftCarPartsPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.ullInstID = _instanceID;
        PMsg.dwCarID = GetItemID(_instanceID);
        PMsg.bPartIdx = (byte)_partIndex;

        uint toLevel = 0;
        uint upgradeCost = 0;
        // The target level and the silver are computed here from the current cache and silver
        // balance, so the request asks for as many levels as are affordable. When none is
        // affordable, both values stay 0 and are sent that way.
        GetDriftCarPartUpgradeCost(_instanceID, _partIndex, ref toLevel, ref upgradeCost);
        PMsg.wToLv = (UInt16)toLevel;
        PMsg.dwUseSilverCoin = upgradeCost;

        Network.Instance.SendCSMsg(ref msg, ResUpgradeDriftCarParts);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：改装车改装件升级
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResUpgradeDriftCarParts(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResUpgradeDriftCarPartsPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // The silver balance is replaced with the server's remainder, cast to int, and the
                // top bar refreshes only when silver was actually spent.
                if (csResMsg.stSliverCoinUseInfo.dwUseValue > 0)
                {
                    ssPlayerInfo.dwSilverCoin = (int)csResMsg.stSliverCoinUseInfo.dwRemainValue;

                    if (MenuComponent<dwMenuTopNav>.HasInstance)
                    {
                        MenuComponent<dwMenuTopNav>.Refresh();
                    }
                }

                //更新数值
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);

                // The effect and the level-change display use the part index and target level
                // echoed by the server, not the values that were sent.
                if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
                {
                    MenuComponent<dwMenuPartsUpgrade>.Refresh();
                    MenuComponent<dwMenuPartsUpgrade>.Instance.ShowPartUpgradeEffect(csResMsg.bPartIdx);
                    MenuComponent<dwMenuPartsUpgrade>.Instance.PlayUpgradeAudio();
                    MenuComponent<dwMenuPartsUpgrade>.Instance.ShowPartLevelAttrChanged(csResMsg.wToLv);
                }
            }
            else
            {
                ShowResultInfo(csResMsg.stResultInfo);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwUpgradeDriftCarPartsTimeOut"));
        }
    }

    /// <summary>
    /// 查询改装商品改装
    /// </summary>
    private static DriftCarPartsQuality GetDriftCarPartReformCfg(ulong _instanceID, int _partIndex)
    {
        // Looks up the config row for the part's next quality, current quality plus 1, which holds
        // the cost of reaching it. Returns null when the slot is invalid.
        var driftCarPartInfo = GetDriftCarPartInfo(_instanceID, _partIndex);
        if (driftCarPartInfo != null)
        {
            return dwDriftCarPartsQualityCfg.GetDriftCarPartsQualityCfg(driftCarPartInfo.dwPartsID, (uint)driftCarPartInfo.bPartsQuality + 1);
        }

        return null;
    }

    /// <summary>
    /// 发送消息：改装车改装件品质重铸
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_partIndex">配件坑位索引</param>
    public static void ReqReformDriftCarParts(ulong _instanceID, int _partIndex)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_ADVANCED_DRIFT_CAR_PARTS);
        CSReqAdvancedDriftCarPartsPara PMsg = msg.stMsgPara.stCSReqAdvancedDriftCarPartsPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.ullInstID = _instanceID;
        PMsg.dwCarID = GetItemID(_instanceID);
        PMsg.bPartIdx = (byte)_partIndex;

        // If no next-quality row exists, the message is sent without a target quality, cost or
        // materials being filled in.
        var partCfg = GetDriftCarPartReformCfg(_instanceID, _partIndex);
        if (partCfg != null)
        {
            PMsg.wToQuality = partCfg.bPartsQuality;
            PMsg.dwUseSilverCoin = partCfg.dwNeedSilver;
            // bNum is reset to 0 and then serves as the write cursor. For example, config slots
            // [A×3, empty, B×1, empty] pack into astItemUseInfo[0] = A,3 and [1] = B,1, with bNum
            // ending at 2.
            PMsg.stItemUseInfoArray.bNum = 0;
            for (int i = 0; i < 4; ++i)
            {
                if (partCfg.astNeedMaterialArray[i].dwMaterialID > 0 && partCfg.astNeedMaterialArray[i].dwMaterialNum > 0)
                {
                    PMsg.stItemUseInfoArray.astItemUseInfo[PMsg.stItemUseInfoArray.bNum].dwItemID = partCfg.astNeedMaterialArray[i].dwMaterialID;
                    PMsg.stItemUseInfoArray.astItemUseInfo[PMsg.stItemUseInfoArray.bNum].dwUseValue = partCfg.astNeedMaterialArray[i].dwMaterialNum;
                    PMsg.stItemUseInfoArray.bNum++;
                }
            }
        }

        Network.Instance.SendCSMsg(ref msg, ResReformDriftCarParts);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：改装车改装件品质重铸
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResReformDriftCarParts(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResAdvancedDriftCarPartsPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // Same silver update as in the part upgrade reply: the balance is only replaced
                // when silver was spent, and the top bar refreshes only in that case.
                if (csResMsg.stSliverCoinUseInfo.dwUseValue > 0)
                {
                    ssPlayerInfo.dwSilverCoin = (int)csResMsg.stSliverCoinUseInfo.dwRemainValue;

                    if (MenuComponent<dwMenuTopNav>.HasInstance)
                    {
                        MenuComponent<dwMenuTopNav>.Refresh();
                    }
                }

                // Materials consumed by the reform are set to the server's remaining counts, for
                // items already present locally.
                for (int i = 0; i < csResMsg.stItemUseInfoArray.bNum; ++i)
                {
                    if (ssItemData.m_ItemList.ContainsKey(csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwItemID))
                    {
                        if (csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwUseValue > 0)
                        {
                            ssItemData.m_ItemList[csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwItemID].Count =
                                (int)csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwRemainValue;
                        }
                    }
                }

                //更新数值
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);

                // The quality-change display uses the target quality echoed in the reply.
                if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
                {
                    MenuComponent<dwMenuPartsUpgrade>.Refresh();
                    MenuComponent<dwMenuPartsUpgrade>.Instance.ShowPartReformEffect(csResMsg.bPartIdx);
                    MenuComponent<dwMenuPartsUpgrade>.Instance.PlayReformAudio();
                    MenuComponent<dwMenuPartsUpgrade>.Instance.ShowPartQualityAttrChanged(csResMsg.wToQuality);
                }
            }
            else
            {
                ShowResultInfo(csResMsg.stResultInfo);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwReformDriftCarPartsTimeOut"));
        }
    }

    /// <summary>
    /// 发送消息：改装商品改装件品质重铸材料合成
    /// </summary>
    /// <param name="_reformMaterialItemID">重铸材料ID</param>
    public static void ReqCombineReformMaterial(uint _reformMaterialItemID)
    {
        // Describes composing one unit of the reform material. The silver and ingredients are
        // taken from that material's config row without any multiplier.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_COMBINE_REFORM_MATERIAL);
        CSReqCombineReformMaterialPara PMsg = msg.stMsgPara.stCSReqCombineReformMaterialPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.dwReformMaterialID = _reformMaterialItemID;

        var partCfg = dwDriftCarPartsQualityMaterialCfg.GetCarPartsQualityMaterialCfg(_reformMaterialItemID);
        if (partCfg != null)
        {
            PMsg.dwUseSilverCoin = partCfg.dwNeedSilver;
            PMsg.stItemUseInfoArray.bNum = 0;
            for (int i = 0; i < 4; ++i)
            {
                DriftMaterialUse driftMaterialUse = partCfg.astNeedMaterialArray[i];
                // Entries that are null, or that have a zero ID or zero amount, are skipped. The
                // remaining ones are packed into consecutive slots, as in the reform request.
                if (driftMaterialUse != null && driftMaterialUse.dwMaterialID > 0 && driftMaterialUse.dwMaterialNum > 0)
                {
                    PMsg.stItemUseInfoArray.astItemUseInfo[PMsg.stItemUseInfoArray.bNum].dwItemID = driftMaterialUse.dwMaterialID;
                    PMsg.stItemUseInfoArray.astItemUseInfo[PMsg.stItemUseInfoArray.bNum].dwUseValue = driftMaterialUse.dwMaterialNum;
                    PMsg.stItemUseInfoArray.bNum++;
                }
            }
        }

        Network.Instance.SendCSMsg(ref msg, ResCombineReformMaterial);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：改装商品改装件品质重铸材料合成
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResCombineReformMaterial(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResCombineReformMaterialPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                if (csResMsg.stSliverCoinUseInfo.dwUseValue > 0)
                {
                    ssPlayerInfo.dwSilverCoin = (int)csResMsg.stSliverCoinUseInfo.dwRemainValue;

                    if (MenuComponent<dwMenuTopNav>.HasInstance)
                    {
                        MenuComponent<dwMenuTopNav>.Refresh();
                    }
                }

                for (int i = 0; i < csResMsg.stItemUseInfoArray.bNum; ++i)
                {
                    if (ssItemData.m_ItemList.ContainsKey(csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwItemID))
                    {
                        if (csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwUseValue > 0)
                        {
                            ssItemData.m_ItemList[csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwItemID].Count =
                                (int)csResMsg.stItemUseInfoArray.astItemUseInfo[i].dwRemainValue;
                        }
                    }
                }

                // Only when bHasCombine is 1 is the produced item in stItemInfo passed to
                // ssMailData.AddAwardToMe. Silver and ingredient counts are synced either way.
                if (csResMsg.bHasCombine == 1)
                {
                    ssMailData.AddAwardToMe(csResMsg.stItemInfo);
                }

                if (MenuComponent<dwMenuPartsUpgrade>.HasInstance)
                {
                    MenuComponent<dwMenuPartsUpgrade>.Refresh();
                    MenuComponent<dwMenuPartsUpgrade>.Instance.PlayComposeAudio();
                }
            }
            else
            {
                // Server errors get a plain tip popup here. ShowResultInfo and its refetch or
                // relogin handling are not used.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(csResMsg.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwCombineReformMaterialTimeOut"));
        }
    }

    /// <summary>
    /// 发送消息：改装商品技能升级
    /// </summary>
    /// <param name="_instanceID">唯一ID</param>
    /// <param name="_skillID">技能ID</param>
    /// <param name="_toLevel">升级等级</param>
    /// <param name="_needSilver">升级需要消耗星贝</param>
    public static void ReqUpgradeDriftCarSkill(ulong _instanceID, uint _skillID, UInt16 _toLevel, uint _needSilver)
    {
        // The target level and silver are the caller's values. The car ID is read from the cache
        // and is 0 for an unknown instance.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_UPGRADE_DRIFT_CAR_SKILL);
        CSReqUpgradeDriftCarSkillPara PMsg = msg.stMsgPara.stCSReqUpgradeDriftCarSkillPara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
        PMsg.ullInstID = _instanceID;
        PMsg.dwCarID = GetItemID(_instanceID);
        PMsg.dwSkillID = _skillID;
        PMsg.wToLv = _toLevel;
        PMsg.dwUseSilverCoin = _needSilver;

        Network.Instance.SendCSMsg(ref msg, ResUpgradeDriftCarSkill);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// 接收消息：改装商品技能升级
    /// </summary>
    /// <param name="result">结果</param>
    /// <param name="msg">消息</param>
    private static void ResUpgradeDriftCarSkill(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResUpgradeDriftCarSkillPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                if (csResMsg.stSliverCoinUseInfo.dwUseValue > 0)
                {
                    ssPlayerInfo.dwSilverCoin = (int)csResMsg.stSliverCoinUseInfo.dwRemainValue;

                    if (MenuComponent<dwMenuTopNav>.HasInstance)
                    {
                        MenuComponent<dwMenuTopNav>.Refresh();
                    }
                }

                //更新数值
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);

                // Skill points are overwritten unconditionally. The refill time changes only for a
                // nonzero value, so a zero in the reply keeps the previous timer.
                m_curCarSkillPoint = csResMsg.dwCurTechPoint;

                if (csResMsg.ullNextTechPointChargeTime != 0)
                    dwSkillPointData.fNextRefillTime = (float)csResMsg.ullNextTechPointChargeTime;


                // The skills menu shows the effect and the level change for the skill ID and level
                // echoed by the server.
                if (MenuComponent<dwMenuCarSkills>.HasInstance)
                {
                    MenuComponent<dwMenuCarSkills>.Refresh();
                    MenuComponent<dwMenuCarSkills>.Instance.ShowUpgradeEffect(csResMsg.dwSkillID);
                    MenuComponent<dwMenuCarSkills>.Instance.PlayUpgradeAudio();
                    MenuComponent<dwMenuCarSkills>.Instance.ShowSkillLevelAttrChanged(csResMsg.dwSkillID, csResMsg.wToLv);
                }
            }
            else
            {
                ShowResultInfo(csResMsg.stResultInfo);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwUpgradeDriftCarSkill"));
        }
    }

    /// <summary>
    /// 请求卡车分解的参数
    /// </summary>
    public static void ReqGetDirftCarDeposePara(UInt64 m_carInstanceID)
    {
        // The instance ID is written before the null check, but the message is sent only when the
        // car is cached. Otherwise a popup appears at once and no loading screen is shown, so no
        // response arrives to release one.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_GET_DRIFT_CAR_DEPOSE_PARA);
        CSReqGetDriftCarDeposePara PMsg = msg.stMsgPara.stCSReqGetDriftCarDeposePara;
        DriftCarInfo carInfo = QueryDriftCarInfo(m_carInstanceID);
        PMsg.ullInstID = m_carInstanceID;
        if (null != carInfo)
        {
            PMsg.dwCarID = carInfo.dwCarID;
            PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);
            Network.Instance.SendCSMsg(ref msg, ResGetDirftCarDeposePara);
            MenuLoading.Create(string.Empty);
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwDecomposeErrorNoCar"));
        }
    }

    /// <summary>
    /// 请求卡车分解的协议
    /// </summary>
    public static void ResGetDirftCarDeposePara(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResGetDriftCarDeposePara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // On success the whole reply goes to the decompose menu.
                dwMenuDecompose.Creat(csResMsg);
            }
            else if (5312 == csResMsg.stResultInfo.wID)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ssPlayerInfo.Relogin), null, Localization.instance.Get("dwDecomposeErrorClientCFG"));
            }
            else if (5311 == csResMsg.stResultInfo.wID)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwDecomposeErrorNoCar"));
            }
            else if (5346 == csResMsg.stResultInfo.wID)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwDecomposeCarNumLessThanFive"));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(csResMsg.stResultInfo));
            }
        }
        else
        {
            // On transport failure the name of the result enum value is used as the localization
            // key.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// 请求卡车分解
    /// </summary>
    public static void ReqDriftConsume(uint _itemID, uint _itemNum)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_DRIFT_CONSUME);
        CSReqDriftConsumePara PMsg = msg.stMsgPara.stCSReqDriftConsumePara;
        PMsg.dwVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.BigFile);

        PMsg.dwMaterialID = _itemID;
        PMsg.dwMaterialNum = _itemNum;

        Network.Instance.SendCSMsg(ref msg, ResDriftConsume);
        MenuLoading.Create(string.Empty);
    }

    private static void ResDriftConsume(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            var csResMsg = msg.stMsgPara.stCSResDriftConsumePara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // Every award in the first bMaterialNum entries goes to ssMailData.AddAwardToMe.
                for (int i = 0; i < csResMsg.bMaterialNum; ++i)
                {
                    ssMailData.AddAwardToMe(csResMsg.astAwardInfo[i]);
                }
                // A missing entry is created first so that the count assignment below has an entry
                // to write to. The count then takes the server's remaining number.
                if (null == ssPlayerInfo.QueryItemInfo(csResMsg.dwMaterialID))
                {
                    ssItemData.m_ItemList[csResMsg.dwMaterialID] = new ssItemInfo(csResMsg.dwMaterialID);
                }
                ssItemData.m_ItemList[csResMsg.dwMaterialID].Count = (int)csResMsg.dwMaterialLeftNum;

                if (MenuComponent<dwMenuCarTrunk>.HasInstance)
                    MenuComponent<dwMenuCarTrunk>.Refresh();

                if (null != dwMenuTrunkInfo.m_Instance)
                {
                    // The trunk info panel shows a tip for the first award only.
                    dwMenuTrunkInfo.m_Instance.ShowAddTip(csResMsg.astAwardInfo[0]);
                    dwMenuTrunkInfo.m_Instance.ShowEffect();
                    dwMenuTrunkInfo.m_Instance.RefreshItemNum();
                }

                if (MenuComponent<dwMenuTopNav>.HasInstance)
                    MenuComponent<dwMenuTopNav>.Refresh();
            }
            else
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(csResMsg.stResultInfo));
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("dwReqDriftConsumeTimeOut"));
        }
    }

    /// <summary>
    /// 处理获取车辆信息
    /// </summary>
    public static void HandleNtyTriggerGetDriftCarInfo(CSMsgResult result, CSMsg msg)
    {
        CSNtyTriggerGetDriftCarInfoPara PMsg = msg.stMsgPara.stCSNtyTriggerGetDriftCarInfoPara;
        // A successful notification only triggers a full refetch. The notification's own payload
        // is not applied.
        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            ReqGetDriftCarInfo();
        }
    }

    /// <summary>
    /// 获取车辆信息
    /// </summary>
    public static void ReqGetDriftCarInfo()
    {
        // Unlike the other requests, this one carries no config version and shows no loading
        // screen. Its response shows nothing unless the server reports an error.
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_GET_DRIFT_CAR_INFO);
        CSReqGetDriftCarInfoPara PMsg = msg.stMsgPara.stCSReqGetDriftCarInfoPara;
        Network.Instance.SendCSMsg(ref msg, ResGetDriftCarInfo);
    }

    /// <summary>
    /// Toggle that alternates on each transport failure of the drift-car-info fetch, and is reset
    /// by any reply that arrives. The first failure turns it from false to true and resends; a
    /// second consecutive failure turns it back to false and stops.
    /// </summary>
    private static bool m_DriftCarInfoRetried = false;

    /// <summary>
    /// 获取车辆信息
    /// </summary>
    private static void ResGetDriftCarInfo(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.CSMSG_RESULT_SUCCED)
        {
            m_DriftCarInfoRetried = false;
            var csResMsg = msg.stMsgPara.stCSResGetDriftCarInfoPara;
            if (ssUtil.IsSuccessfulResponse(csResMsg.stResultInfo))
            {
                // This merges instead of replacing: cars absent from the reply stay cached, and
                // only the listed cars are added or updated.
                AddDriftCarInfo(csResMsg.stDriftCarInfoArray);
                if (null != Garage.Instance)
                {
                    Garage.Instance.RefreshDriftCarGarage();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(csResMsg.stResultInfo));
            }
        }
        else
        {
            // When the transport fails, the request is sent again once, straight away.
            m_DriftCarInfoRetried = !m_DriftCarInfoRetried;
            if (m_DriftCarInfoRetried)
            {
                ReqGetDriftCarInfo();
            }
        }
    }

    #endregion

    #region 改装商品升级判定

    /// <summary>
    /// 单个改装车是否可以一键升级
    /// </summary>
    public static CarLevelUpResult CanCarLevelUpAll(ulong _instanceID)
    {
        // Delegates to GetLevelUpAllCost. A toLevel of 0 means not even the next level is
        // affordable, and the reason is then chosen in order: max level, team-level cap, then lack
        // of exp.
        CarLevelUpResult levelUpRet = CarLevelUpResult.CannotLevelUp;

        uint oldCarLevel = GetCarLevel(_instanceID);
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            uint toLevel = 0;
            uint expNeed = 0;
            // toLevel and expNeed start at 0 because GetLevelUpAllCost leaves its outputs
            // untouched when no level qualifies.
            GetLevelUpAllCost(_instanceID, ref toLevel, ref expNeed);

            if (toLevel == 0)
            {
                if (oldCarLevel >= dwDriftCarLevelCfg.GetMaxCarLevel(driftCarInfo.dwCarID))
                {
                    levelUpRet = CarLevelUpResult.LevelMax;
                }
                else if (oldCarLevel >= ssPlayerInfo.dwCarTeamLv)
                {
                    levelUpRet = CarLevelUpResult.EqualTeamLevel;
                }
                else
                {
                    levelUpRet = CarLevelUpResult.ExpNotEnough;
                }
            }
            else
            {
                levelUpRet = CarLevelUpResult.CanLevelUp;
            }
        }

        return levelUpRet;
    }

    /// <summary>
    /// 单个改装车一键升级所需经验
    /// </summary>
    public static void GetLevelUpAllCost(ulong _instanceID, ref uint _toLevel, ref uint _expNeed)
    {
        // Walks the levels upward from current plus 1. The code treats dwCurExp as the total exp a
        // car must have for that level, so the cost is that threshold minus the car's exp. For
        // example, a car with 250 exp and thresholds 300, 450 and 700, with a pool of 300, gets
        // costs 50 and 200, then 450 fails, giving toLevel 5 and expNeed 200 when the current
        // level is 3.
        uint oldCarLevel = GetCarLevel(_instanceID);

        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            uint index = oldCarLevel;

            DriftCarLevel levelCfg = null;
            while ((levelCfg = dwDriftCarLevelCfg.GetCarLevelCfg(driftCarInfo.dwCarID, ++index)) != null)
            {
                // Each candidate level must be affordable from the pool and must not exceed either
                // the team level or the car's max level. The first level that fails ends the walk,
                // so _toLevel keeps the last level that passed.
                if (levelCfg.dwCurExp - (uint)driftCarInfo.ullCarExp <= m_curCarExp 
                    && index <= ssPlayerInfo.dwCarTeamLv 
                    && index <= dwDriftCarLevelCfg.GetMaxCarLevel(driftCarInfo.dwCarID))
                {
                    _toLevel = index;
                    _expNeed = levelCfg.dwCurExp - (uint)driftCarInfo.ullCarExp;
                }
                else
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 单个改装车是否可以升一级
    /// </summary>
    public static CarLevelUpResult CanCarLevelUpOne(ulong _instanceID)
    {
        // Checks the caps before any cost. Only a car below both its max level and the team level
        // is compared against the pool for exactly one level.
        CarLevelUpResult levelUpRet = CarLevelUpResult.CannotLevelUp;

        uint oldCarLevel = GetCarLevel(_instanceID);
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            if (oldCarLevel >= dwDriftCarLevelCfg.GetMaxCarLevel(driftCarInfo.dwCarID))
            {
                levelUpRet = CarLevelUpResult.LevelMax;
            }
            else if (oldCarLevel >= ssPlayerInfo.dwCarTeamLv)
            {
                levelUpRet = CarLevelUpResult.EqualTeamLevel;
            }
            else
            {
                uint expNeed = GetLevelUpOneCost(_instanceID);

                if (expNeed > m_curCarExp)
                {
                    levelUpRet = CarLevelUpResult.ExpNotEnough;
                }
                else
                {
                    levelUpRet = CarLevelUpResult.CanLevelUp;
                }
            }
        }

        return levelUpRet;
    }

    /// <summary>
    /// 单个改装车升一级所需经验
    /// </summary>
    public static uint GetLevelUpOneCost(ulong _instanceID)
    {
        // The cost of one level is the next level's exp threshold minus the car's current exp.
        // Returns 0 when the car is unknown or no next-level row exists.
        uint oldCarLevel = GetCarLevel(_instanceID);

        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            DriftCarLevel levelCfg = dwDriftCarLevelCfg.GetCarLevelCfg(driftCarInfo.dwCarID, oldCarLevel + 1);
            if (levelCfg != null)
            {
                return levelCfg.dwCurExp - (uint)driftCarInfo.ullCarExp;
            }
        }

        return 0;
    }

    /// <summary>
    /// 检测是否可以单个改装车升级（一键升级/单次升级，一个符合即可）
    /// </summary>
    public static bool CanCarLevelUp(ulong _instanceID)
    {
        // CanCarLevelUpAll is evaluated only when the single-level check fails.
        return CanCarLevelUpOne(_instanceID) == CarLevelUpResult.CanLevelUp ||
                CarLevelUpResult.CanLevelUp == CanCarLevelUpAll(_instanceID);
    }

    /// <summary>
    /// 改装车库中是否有升级
    /// </summary>
    public static bool HasCarLevelUpInGarage()
    {
        // Stops at the first cached car that can level up.
        foreach (ulong id in m_PlayerDriftCarInfoList.Keys)
        {
            if (CanCarLevelUp(id))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 单个改装车是否可以品质提升
    /// </summary>
    public static CarQualityUpResult CanCarQualityUp(ulong _instanceID)
    {
        // Returns CannotQualityUp when the car is unknown or the next-quality row is missing.
        DriftCarInfo driftCarInfo = QueryDriftCarInfo(_instanceID);
        if (driftCarInfo != null)
        {
            //品质已到达最大值，不可品质提升
            if (driftCarInfo.bCarQuality >= dwDriftCarQualityCfg.GetMaxCarQuality(driftCarInfo.dwCarID))
            {
                return CarQualityUpResult.QualityMax;
            }

            //改装商品改装提升判定
            DriftCarQuality qualityCfg = dwDriftCarQualityCfg.GetDriftCarQuality(driftCarInfo.dwCarID, (uint)driftCarInfo.bCarQuality + 1);
            if (qualityCfg != null)
            {
                //车辆等级不够
                if (GetCarLevel(_instanceID) < qualityCfg.wNeedLevel)
                {
                    return CarQualityUpResult.CarLevelLow;
                }

                //改装件的品质小于车辆的品质
                for (int i = 0; i < driftCarInfo.stCarPartsArray.bNum; ++i)
                {
                    // Every part with a nonzero quality must already be at the target quality,
                    // current plus 1; parts at quality 0 are ignored. For example, a car at
                    // quality 2 with parts [3, 0, 2] fails on the third part.
                    if (driftCarInfo.stCarPartsArray.astDriftCarPartInfo[i].bPartsQuality > 0 &&
                        driftCarInfo.stCarPartsArray.astDriftCarPartInfo[i].bPartsQuality < driftCarInfo.bCarQuality + 1)
                    {
                        return CarQualityUpResult.PartsQualityLow;
                    }
                }

                return CarQualityUpResult.CanQualityUp;
            }
        }

        return CarQualityUpResult.CannotQualityUp;
    }

    /// <summary>
    /// 改装车库改装车是否有商品可以品质提升
    /// </summary>
    public static bool HasCarQualityUpInGarage()
    {
        // Stops at the first car that can raise its quality now.
        foreach (ulong id in m_PlayerDriftCarInfoList.Keys)
        {
            if (CanCarQualityUp(id) == CarQualityUpResult.CanQualityUp)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 检测改装商品的部件是否可以升级
    /// </summary>
    public static PartLevelUpResult CanPartLevelUp(ulong _instanceID, int _partIndex)
    {
        // Mirrors CanCarLevelUpAll: the multi-level cost walk decides first, and the reason is
        // diagnosed only when it finds nothing.
        PartLevelUpResult ret = PartLevelUpResult.CannotLevelUp;

        DriftCarPartInfo driftCarPartInfo = GetDriftCarPartInfo(_instanceID, _partIndex);
        if (driftCarPartInfo != null)
        {
            uint toLevel = 0;
            uint upgradeCost = 0;
            GetDriftCarPartUpgradeCost(_instanceID, _partIndex, ref toLevel, ref upgradeCost);

            if (toLevel == 0)
            {
                if (driftCarPartInfo.wPartsLevel >= dwDriftCarPartsLevelCfg.GetMaxPartLevel(driftCarPartInfo.dwPartsID))
                {
                    ret = PartLevelUpResult.LevelMax;
                }
                else if (driftCarPartInfo.wPartsLevel >= GetCarLevel(_instanceID))
                {
                    ret = PartLevelUpResult.EqualCarLevel;
                }
                else
                {
                    ret = PartLevelUpResult.SilverNotEnough;
                }
            }
            else
            {
                ret = PartLevelUpResult.CanLevelUp;
            }
        }

        return ret;
    }

    /// <summary>
    /// 获取改装商品的部件升级花费
    /// </summary>
    public static void GetDriftCarPartUpgradeCost(ulong _instanceID, int _partIndex, ref uint _toLevel, ref uint _upgradeCost)
    {
        // dwCurSilver is treated as a cumulative total, so each step's cost is the candidate row
        // minus the current level's row. For example, with the current row at 1000, next rows at
        // 1500, 2200 and 3100, and 1300 silver, costs 500 and 1200 pass and 2100 fails, giving
        // toLevel current plus 2 and a cost of 1200.
        DriftCarPartInfo driftCarPartInfo = GetDriftCarPartInfo(_instanceID, _partIndex);
        if (driftCarPartInfo != null)
        {
            uint index = driftCarPartInfo.wPartsLevel;
            DriftCarPartsLevel driftCarPartsLevelLast = dwDriftCarPartsLevelCfg.GetDriftCarPartsLevelCfg(driftCarPartInfo.dwPartsID, index);
            // A row for the current level is needed as the base. Without it the outputs stay
            // untouched.
            if (driftCarPartsLevelLast != null)
            {
                DriftCarPartsLevel driftCarPartsLevelCur = null;
                while ((driftCarPartsLevelCur = dwDriftCarPartsLevelCfg.GetDriftCarPartsLevelCfg(driftCarPartInfo.dwPartsID, ++index)) != null)
                {
                    // A candidate must be affordable, at or below the car's level, and at or below
                    // the part's max level. The first failure ends the walk.
                    if (driftCarPartsLevelCur.dwCurSilver - driftCarPartsLevelLast.dwCurSilver <= ssPlayerInfo.dwSilverCoin
                        && index <= GetCarLevel(_instanceID)
                        && index <= dwDriftCarPartsLevelCfg.GetMaxPartLevel(driftCarPartInfo.dwPartsID))
                    {
                        _toLevel = index;
                        _upgradeCost = driftCarPartsLevelCur.dwCurSilver - driftCarPartsLevelLast.dwCurSilver;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 改装商品是否有部件可升级
    /// </summary>
    public static bool HasPartCanUpgrade(ulong _instanceID)
    {
        DriftCarPartInfoArray driftCarPartInfos = QueryDriftCarPartsInfo(_instanceID);
        if (driftCarPartInfos != null)
        {
            // Part slots are identified by index, so CanPartLevelUp re-fetches each slot by the
            // same index.
            for (int i = 0; i < driftCarPartInfos.bNum; ++i)
            {
                if (PartLevelUpResult.CanLevelUp == CanPartLevelUp(_instanceID, i))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 检测改装商品的部件是否可以品质提升
    /// </summary>
    public static PartQualityUpResult CanPartQualityUp(ulong _instanceID, int _partIndex)
    {
        //查询当前改装商品部件信息
        DriftCarPartInfo driftCarPartInfo = GetDriftCarPartInfo(_instanceID, _partIndex);
        if (driftCarPartInfo != null)
        {
            //品质已到达最大值，不可品质提升
            if (driftCarPartInfo.bPartsQuality >= dwDriftCarPartsQualityCfg.GetMaxPartQuality(driftCarPartInfo.dwPartsID))
            {
                return PartQualityUpResult.QualityMax;
            }

            //查询改装件品质提升配置
            DriftCarPartsQuality driftCarPartsQuality = dwDriftCarPartsQualityCfg.GetDriftCarPartsQualityCfg(driftCarPartInfo.dwPartsID, (uint)driftCarPartInfo.bPartsQuality + 1);
            if (driftCarPartsQuality != null)
            {
                //星贝不足
                if (driftCarPartsQuality.dwNeedSilver > ssPlayerInfo.dwSilverCoin)
                {
                    return PartQualityUpResult.SilverNotEnough;
                }

                //替换材料不足
                for (int i = 0; i < 4; ++i)
                {
                    DriftMaterialUse needMaterial = driftCarPartsQuality.astNeedMaterialArray[i];
                    if (needMaterial != null && needMaterial.dwMaterialID > 0)
                    {
                        // A required material passes only if it is in the item list with at least
                        // the needed count. Entries that are null or have ID 0 are skipped.
                        if (!ssItemData.m_ItemList.ContainsKey(needMaterial.dwMaterialID) ||
                            needMaterial.dwMaterialNum > ssItemData.m_ItemList[needMaterial.dwMaterialID].Count)
                        {
                            return PartQualityUpResult.MeterialNotEnough;
                        }
                    }
                }
                return PartQualityUpResult.CanQualityUp;
            }
        }

        return PartQualityUpResult.CannotQualityUp;
    }

    /// <summary>
    /// 刷新改装件提示信息
    /// </summary>
    /// <param name="_arrayUpgradeTip">升级提示红箭头</param>
    /// <param name="_arrayReformTip">重铸提示红箭头</param>
    public static void RefreshPartUpgradeTip(ulong _instanceID, GameObject[] _arrayUpgradeTip, GameObject[] _arrayReformTip)
    {
        // All arrows are hidden first, so arrows for slots that no longer qualify disappear. Both
        // arrays are indexed by part slot and need at least bNum elements.
        for (int i = 0; i < _arrayUpgradeTip.Length; ++i)
        {
            _arrayUpgradeTip[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < _arrayReformTip.Length; ++i)
        {
            _arrayReformTip[i].SetActiveRecursively(false);
        }

        DriftCarPartInfoArray driftCarPartInfos = QueryDriftCarPartsInfo(_instanceID);
        if (driftCarPartInfos != null)
        {
            for (int i = 0; i < driftCarPartInfos.bNum; ++i)
            {
                if (PartLevelUpResult.CanLevelUp == CanPartLevelUp(_instanceID, i))
                {
                    _arrayUpgradeTip[i].SetActiveRecursively(true);
                }

                PartQualityUpResult qualityUpRet = CanPartQualityUp(_instanceID, i);
                // The reform arrow also shows when only materials are short and every short
                // material can be composed from the current stock.
                if (qualityUpRet == PartQualityUpResult.CanQualityUp ||
                    (qualityUpRet == PartQualityUpResult.MeterialNotEnough && CanComposeAllReformMaterail(_instanceID, i)))
                {
                    _arrayReformTip[i].SetActiveRecursively(true);
                }
            }
        }
    }

    /// <summary>
    /// 检测改装商品是否有部件可重铸品质
    /// </summary>
    public static bool HasPartCanReform(ulong _instanceID)
    {
        DriftCarPartInfoArray driftCarPartInfos = QueryDriftCarPartsInfo(_instanceID);
        if (driftCarPartInfos != null)
        {
            for (int i = 0; i < driftCarPartInfos.bNum; ++i)
            {
                // Only parts that can reform right now count here. Composable shortfalls, which
                // light the arrow in RefreshPartUpgradeTip, do not.
                if (PartQualityUpResult.CanQualityUp == CanPartQualityUp(_instanceID, i))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 改装商品是否有部件可升级或可重铸品质
    /// </summary>
    public static bool HasPartCanUpgradeOrReform(ulong _instanceID)
    {
        // HasPartCanReform runs only when no part can level up.
        return HasPartCanUpgrade(_instanceID) || HasPartCanReform(_instanceID);
    }

    /// <summary>
    /// 改装车库是否有部件可改装
    /// </summary>
    public static bool HasPartCanUpgradeOrReformInGarage()
    {
        // Stops at the first car with any part that can level up or reform now.
        foreach (ulong id in m_PlayerDriftCarInfoList.Keys)
        {
            if (HasPartCanUpgradeOrReform(id))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 是否可以自动合成全部重铸所需要的材料
    /// </summary>
    public static bool CanComposeAllReformMaterail(ulong _instanceID, int _partIndex)
    {
        // Returns true only when the shortage is materials alone. A part short on silver, at max
        // quality or invalid returns false.
        PartQualityUpResult qualityUpRet = CanPartQualityUp(_instanceID, _partIndex);
        if (qualityUpRet == PartQualityUpResult.MeterialNotEnough)
        {
            DriftCarPartInfo driftCarPartInfo = GetDriftCarPartInfo(_instanceID, _partIndex);
            if (driftCarPartInfo != null)
            {
                DriftCarPartsQuality driftCarPartsQuality = dwDriftCarPartsQualityCfg.GetDriftCarPartsQualityCfg(
                    driftCarPartInfo.dwPartsID, (uint)driftCarPartInfo.bPartsQuality + 1);
                if (driftCarPartsQuality != null)
                {
                    for (int i = 0; i < 4; ++i)
                    {
                        DriftMaterialUse useMaterial = driftCarPartsQuality.astNeedMaterialArray[i];
                        if (useMaterial != null && useMaterial.dwMaterialID > 0)
                        {
                            if (!ssItemData.m_ItemList.ContainsKey(useMaterial.dwMaterialID) ||
                                useMaterial.dwMaterialNum > ssItemData.m_ItemList[useMaterial.dwMaterialID].Count)
                            {
                                // The shortfall is the needed amount minus the amount held:
                                // needing 5 with 2 held composes 3. Each short material is checked
                                // on its own against the current silver and stock.
                                uint composeCount = useMaterial.dwMaterialNum;
                                if (ssItemData.m_ItemList.ContainsKey(useMaterial.dwMaterialID))
                                {
                                    composeCount -= (uint)ssItemData.m_ItemList[useMaterial.dwMaterialID].Count;
                                }

                                if (CanComposeMaterial(useMaterial.dwMaterialID, composeCount) != ComposeMaterialResult.CanCompose)
                                {
                                    return false;
                                }
                            }
                        }
                    }

                    // Reached only when every short material passes, including the case where no
                    // entry turns out to be short.
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 检测部件重铸材料是否可以合成
    /// </summary>
    /// <param name="_reformMaterialID">重铸材料ID</param>
    /// <param name="_reformMaterialNum">重铸材料合成的个数</param>
    public static ComposeMaterialResult CanComposeMaterial(uint _reformMaterialID, uint _reformMaterialNum = 1)
    {
        //查询部件重铸材料的信息
        DriftCarPartsQualityMaterial driftCarPartsQualityMaterial = dwDriftCarPartsQualityMaterialCfg.GetCarPartsQualityMaterialCfg(_reformMaterialID);
        // Silver and every ingredient are multiplied by the number of units, 1 by default. For
        // example, 3 units at 200 silver each need 600 silver. A material with no compose config
        // reports CannotCompose.
        if (driftCarPartsQualityMaterial != null)
        {
            //星贝不足
            if (driftCarPartsQualityMaterial.dwNeedSilver * _reformMaterialNum > ssPlayerInfo.dwSilverCoin)
            {
                return ComposeMaterialResult.SilverNotEnough;
            }

            //合成材料材料不足
            for (int i = 0; i < 4; ++i)
            {
                DriftMaterialUse needMaterial = driftCarPartsQualityMaterial.astNeedMaterialArray[i];
                if (needMaterial != null && needMaterial.dwMaterialID > 0)
                {
                    // Each ingredient must be in the item list with at least its per-unit amount
                    // times the unit count.
                    if (!ssItemData.m_ItemList.ContainsKey(needMaterial.dwMaterialID) ||
                        needMaterial.dwMaterialNum * _reformMaterialNum > ssItemData.m_ItemList[needMaterial.dwMaterialID].Count)
                    {
                        return ComposeMaterialResult.MetarialNotEnough;
                    }
                }
            }

            return ComposeMaterialResult.CanCompose;
        }

        return ComposeMaterialResult.CannotCompose;
    }

    /// <summary>
    /// 获取材料合成不足的材料ID
    /// </summary>
    public static uint GetComposeMaterailIDNotEnough(uint _reformMaterialID)
    {
        //查询部件重铸材料的信息
        DriftCarPartsQualityMaterial driftCarPartsQualityMaterial = dwDriftCarPartsQualityMaterialCfg.GetCarPartsQualityMaterialCfg(_reformMaterialID);
        // Returns the first ingredient that is short for composing one unit. Returns 0 when
        // nothing is short or the material has no compose config.
        if (driftCarPartsQualityMaterial != null)
        {
            for (int i = 0; i < 4; ++i)
            {
                DriftMaterialUse needMaterial = driftCarPartsQualityMaterial.astNeedMaterialArray[i];
                if (needMaterial != null && needMaterial.dwMaterialID > 0)
                {
                    if (!ssItemData.m_ItemList.ContainsKey(needMaterial.dwMaterialID) ||
                        needMaterial.dwMaterialNum > ssItemData.m_ItemList[needMaterial.dwMaterialID].Count)
                    {
                        return needMaterial.dwMaterialID;
                    }
                }
            }
        }

        return 0;
    }

    /// <summary>
    /// 检测改装商品技能是否可以升级
    /// </summary>
    public static CarSkillLevelUpResult CanSkillLevelUp(ulong _instanceID, uint _skillID)
    {
        // The config item ID is resolved once, 0 for an unknown car, and used for every skill
        // config lookup below.
        uint itemID = GetItemID(_instanceID);
        CarSkillLevelUpResult upgradeRet = CarSkillLevelUpResult.CannotLevelUp;

        //查询单个技能具体信息
        DriftCarSkillInfo driftCarSkillInfo = QueryDriftCarSkillInfo(_instanceID, _skillID);
        if (driftCarSkillInfo != null)
        {
            // The checks run in order: skill max level, the car-level cap, at least one skill
            // point, then the silver for the next level.
            if (driftCarSkillInfo.wSkillLevel >= dwDriftCarSkillValueCfg.GetMaxSkillLevel(itemID, _skillID))
            {
                upgradeRet = CarSkillLevelUpResult.SkillLevelMax;
            }
            else if (driftCarSkillInfo.wSkillLevel >= GetCarLevel(_instanceID))
            {
                upgradeRet = CarSkillLevelUpResult.EqualCarLevel;
            }
            else if (m_curCarSkillPoint < 1)
            {
                upgradeRet = CarSkillLevelUpResult.SkillPointZero;
            }
            else
            {
                var nextLevelAttr = dwDriftCarSkillValueCfg.GetDriftCarSkillAttr(itemID, _skillID, (ushort)(driftCarSkillInfo.wSkillLevel + 1));

                // If the next level has no attribute row, the result stays CannotLevelUp.
                if (nextLevelAttr != null)
                {
                    //星贝不足
                    if (nextLevelAttr.dwNeedSilver > ssPlayerInfo.dwSilverCoin)
                    {
                        upgradeRet = CarSkillLevelUpResult.SilverNotEnough;
                    }
                    else
                    {
                        upgradeRet = CarSkillLevelUpResult.CanLevelUp;
                    }
                }
            }
        }

        return upgradeRet;
    }

    /// <summary>
    /// 改装商品是否还有技能可以升级
    /// </summary>
    public static bool HasSkillsLevelUp(ulong _instanceID)
    {
        DriftCarSkillInfoArray driftCarSkillInfoArray = QueryDriftCarSkills(_instanceID);
        if (driftCarSkillInfoArray != null)
        {
            for (int i = 0; i < driftCarSkillInfoArray.bNum; ++i)
            {
                // Every skill among the first bNum entries is re-checked by ID through
                // CanSkillLevelUp.
                if (CarSkillLevelUpResult.CanLevelUp == CanSkillLevelUp(_instanceID, driftCarSkillInfoArray.astDriftCarSkillInfo[i].dwSkillID))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 改装车库是否有改装车技能可以升级
    /// </summary>
    public static bool HasSkillsLevelUpInGarage()
    {
        // Stops at the first car with any skill that can level up.
        foreach (ulong id in m_PlayerDriftCarInfoList.Keys)
        {
            if (HasSkillsLevelUp(id))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 改装商品技能功能是否开启
    /// </summary>
    public static bool hasSkillOpen()
    {
        // Reads only the player's option flag. No car data is involved.
        return ssPlayerInfo.Instance.GetOptionFlag(ssPlayerInfo.OptionFlagType.DriftWorldCarEvolutionGuide);
    }

    /// <summary>
    /// 车辆是否可以兑换
    /// </summary>
    public static bool HasCarCanExchange()
    {
        // Scans every configured car, owned or not. A car qualifies when its exchange fragment is
        // present in the item list with at least the required count.
        foreach(uint _id in dwDriftCarCfg.m_DriftCarList.Keys)
        {
            DriftCarBase carBase = dwDriftCarCfg.GetDriftCarBase(_id);
            if(null != carBase)
            {
                if(ssItemData.m_ItemList.ContainsKey(carBase.dwExchangeItemID) &&
                    ssItemData.m_ItemList[carBase.dwExchangeItemID].Count >= carBase.wExchangeItemNum)
                {
                    return true;
                }
            }
        }
        return false;
    }

    #endregion

    /// <summary>
    /// 弹出提示信息
    /// </summary>
    private static void ShowResultInfo(PromptInfo _info)
    {
        // A null info shows nothing. For codes 5311 and 5313 the OK callback refetches all car
        // info, and for 5312 it calls ssPlayerInfo.Relogin.
        if (_info != null)
        {
            //卡车信息不存在或者不是最新的
            if (_info.wID == 5311
             || _info.wID == 5313)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ReqGetDriftCarInfo), null, Localization.instance.Get("dwDriftCarInfoNeedUpdate"));
            }

            //卡车的策划配置文件版本不一致
            else if (_info.wID == 5312)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, new MenuPopUp.DelegateOKCancelCallBack(ssPlayerInfo.Relogin), null, Localization.instance.Get("dwDriftCarCfgNeedUpdate"));
            }

            else
            {
                // Any other code shows the server's generic tip text.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(_info));
            }
        }
    }

    /// <summary>
    /// 判定玩家是否拥有该车辆
    /// </summary>
    /// <param name="_itemID">道具ID</param>
    public static bool IsCarInBag(uint _itemID)
    {
        // Matches on the config car ID, not the instance ID, so any one of several instances of
        // the same car is enough.
        foreach (var v in m_PlayerDriftCarInfoList.Values)
        {
            if (v.dwCarID == _itemID)
            {
                return true;
            }
        }
        return false;
    }
}
