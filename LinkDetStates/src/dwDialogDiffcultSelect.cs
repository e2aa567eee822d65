/*
 * Difficulty dialog for a copy. The static m_copyType and m_copyCfg must be set before a refresh,
 * because RebuildWidget passes them to FillData. FillData destroys the previous entries and
 * creates one dwItemDiffcultSelect per level config, counting the unlocked ones. It then shifts
 * the grid so the open levels fill the view, and sets the title, fuel and challenge labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Protocol;

public class dwDialogDiffcultSelect : MenuComponent<dwDialogDiffcultSelect>
{
    public static ENMDRIFTCOPYTYPE m_copyType; //副本类型
    public static DCopyCfg m_copyCfg; //部分数据信息

    public UILabel TitleLabel;   //副本名字
    public UILabel FuelLabel;
    public UILabel ChallengeLabel;
    public UILabel FuelNumLabel;
    public UILabel ChallengeNumLabel;
    public UIGrid GridParent;    //grid父体
    public UIPanel Panel;        //panel
    public dwItemDiffcultSelect ItemDiffcultSelectPerfab;
    /// <summary>
    /// Holds the entries created by the last FillData so the next call can destroy them.
    /// </summary>
    private List<dwItemDiffcultSelect> ItemDiffcultSelectList = new List<dwItemDiffcultSelect>(); //当前界面所有的关卡选择对象

    void ClearDiffcultSelectInst()
    {
        for (int k = 0; k < ItemDiffcultSelectList.Count; ++k)
        {
            dwItemDiffcultSelect inst = ItemDiffcultSelectList[k];
            if (inst != null)
            {
                // Detaching first takes the entry out of the grid right away, since Destroy is
                // deferred; otherwise Reposition below would still count it.
                inst.transform.parent = null;
                UnityEngine.Object.Destroy(inst.gameObject);
            }
        }
        ItemDiffcultSelectList.Clear();
    }

    public override void RebuildWidget()
    {
        FillData(m_copyType, m_copyCfg);
    }

    void FillData(ENMDRIFTCOPYTYPE copyType, DCopyCfg cfg)
    {
        ClearDiffcultSelectInst();
        if (cfg != null && GridParent != null)
        {
            // The type is stored before any entry is created, because CreateItemDiffcultSelect
            // reads m_copyType.
            m_copyType = copyType; //加载前タ先存储类型
            int LevelOpenNum = 0;
            //初始化每个关卡
            for (int i = 0; i < cfg.wLevelNum; ++i)
            {
                CopyLevelCfg levelCfg = cfg.astCopyLevelCfgs[i];
                if (levelCfg != null)
                {
                    dwItemDiffcultSelect obj = CreateItemDiffcultSelect(i, levelCfg);
                    if (obj != null)
                    {
                        obj.transform.Attach2Parent(GridParent.transform);
                        ItemDiffcultSelectList.Add(obj);

                        //统计已开启的关卡数量
                        if (obj.m_bLocked == false)
                        {
                            LevelOpenNum += 1;
                        }
                    }
                }
            }

            //重点：Grade自动定位到一个合适的位置，保证当前已开启的关卡数量尽量填充满界面
            GridParent.Reposition();
            Vector3 v = GridParent.transform.localPosition;
            // The grid shifts left by one cell less than the open count, kept between 1 and two
            // less than the child count (at least 1). With 5 open of 8 levels: Clamp(4, 1, 6) = 4,
            // so x = -4 * cellWidth. With 1 open the shift is still 1 cell.
            int ValidNum = Mathf.Clamp(LevelOpenNum - 1, 1, Mathf.Max(GridParent.transform.childCount - 2, 1)); //1<= ValideNum <= num_child - 2
            v.x = - GridParent.cellWidth * ValidNum;
            GridParent.transform.localPosition = v;
            Panel.Reposition();
            Vector3 v1 = Panel.transform.localPosition;
            // After repositioning, the panel's y is fixed at -54.
            v1.y = -54.0f;
            Panel.transform.localPosition = v1;
        }

        //部分东西只会被初始化一次，并且位置不会变化，所以放在最外层做判断处理
        if (TitleLabel != null && cfg != null)
        {
            // Like the grid block, this is skipped when cfg is null.
            TitleLabel.text = StringUtility.UTF8BytesToString(ref cfg.szTitle);
        }

        if (FuelLabel != null)
        {
            // string.Format with no arguments returns the localized text unchanged.
            FuelLabel.text = string.Format(Localization.instance.Get("dwDiffcultFuel"));
        }
        if (ChallengeLabel != null)
        {
            ChallengeLabel.text = string.Format(Localization.instance.Get("dwDiffcultChallenge"));
        }
        if (FuelNumLabel != null && cfg != null)
        {
            FuelNumLabel.text = cfg.wNeedFuel.ToString();
        }
        if (ChallengeNumLabel != null)
        {
            // The challenge counts come from dwStationCfg, not from the copy config passed in.
            ChallengeNumLabel.text = dwStationCfg.GetInfoChallNum().ToString() + "/" + dwStationCfg.GetCfgChallNum().ToString();
        }
    }

    private dwItemDiffcultSelect CreateItemDiffcultSelect(int LevelIdx, CopyLevelCfg cfg)
    {
        if (ItemDiffcultSelectPerfab != null)
        {
            dwItemDiffcultSelect obj = UnityEngine.Object.Instantiate(ItemDiffcultSelectPerfab) as dwItemDiffcultSelect;
            if (obj != null)
            {
                // Each entry gets its level index, this dialog's object as its message target, the
                // copy type and its level config.
                obj.FillData(LevelIdx, this.gameObject, m_copyType, cfg);

                return obj;
            }
        }
        return null;
    }
    
    public void OnClose()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY);
    }

}
