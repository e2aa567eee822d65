/*
 * Shows the results of a sweep. FillData turns one reply into a column of dwItemDriftSweep rows
 * under ItemParent, each ItemHeight lower than the last. A hidden finish tip goes below the
 * regular rows, and an optional extra row goes below the tip. Update then slides ItemParent upward
 * toward ItemParentTargetY, which is set through SetItemParentTargetY along with a row index. The
 * slide may stop only after the row whose index equals MaxSweepIndex has been reported and the
 * target is reached; dragging stays off until that same report. ClearSweepInst tears the rows down
 * before each refill and on close.
 */
using Protocol;
using System.Collections.Generic;
using UnityEngine;
public class dwMenuDriftSweep : MenuComponent<dwMenuDriftSweep>
{
    public dwItemDriftSweep ItemDriftSweepPerfab;
    public float ItemParentMoveSpeed = 1000;
    public Transform ItemParent;
    public float ItemHeight = 50.0f;
    public float SweepFinishTipHeight = 20.0f;
    public Transform SweepFinishTip;
    public float AnimTime = 0.5f;

    /// <summary>
    /// Puts the column back at its starting height of -32 and aims the slide there too, so Update
    /// has nothing to climb until a new target arrives.
    /// </summary>
    public override void RebuildWidget()
    {
        ItemParent.localPosition = new Vector3(0, -32, 0);
        ItemParentTargetY = -32.0f;
    }

    void ResetPanel()
    {
        if (Panel != null)
        {
            EnableDraggable(false);
        }
    }

    /// <summary>
    /// Does nothing if Panel is unset or has no UIDraggablePanel.
    /// </summary>
    void EnableDraggable(bool enabled)
    {
        if (Panel != null)
        {
            UIDraggablePanel drag = Panel.GetComponent<UIDraggablePanel>();
            if (drag != null)
            {
                drag.enabled = enabled;
            }
        }
    }

    /// <summary>
    /// Only the report for the last row (MaxSweepIndex) lets Update finish and gives dragging back,
    /// so earlier reports keep the column moving even after it catches up. Example: with 3 regular
    /// rows and no extra row, MaxSweepIndex is 3, and only a call with sweepIndex 3 ends the slide.
    /// </summary>
    public void SetItemParentTargetY(int sweepIndex, float targetY)
    {
        ItemParentTargetY = targetY;
        if (sweepIndex == MaxSweepIndex)
        {
            CanItemParentMoveStop = true;
            EnableDraggable(true);
        }
    }

    float ItemParentTargetY;
    int MaxSweepIndex;

    bool NeedItemParentMove = true;
    bool CanItemParentMoveStop = false;
    /// <summary>
    /// Moves the column only upward, at ItemParentMoveSpeed units per second (1000 by default,
    /// about 16.7 per frame at 60 fps). There is no clamp, so the last step can pass the target by
    /// up to one frame's movement. At or above the target it holds still until
    /// CanItemParentMoveStop allows the slide to end.
    /// </summary>
    void Update()
    {
        if (NeedItemParentMove && ItemParent != null)
        {
            Vector3 temp = ItemParent.localPosition;
            if (temp.y < ItemParentTargetY)
            {
                temp.y += ItemParentMoveSpeed * Time.deltaTime;
            }
            else
            {
                if (CanItemParentMoveStop)
                {
                    NeedItemParentMove = false;
                }
            }
            ItemParent.localPosition = temp;
        }

    }

    public void OnClose()
    {
        ClearSweepInst();
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_DETAIL);
    }

    List<dwItemDriftSweep> ItemDriftSweeInstList = new List<dwItemDriftSweep>();

    /// <summary>
    /// CancelInvoke stops any calls each row still has pending. The row is unparented before
    /// Destroy because Destroy only takes effect at the end of the frame. Entries that test as
    /// null, such as rows already destroyed, are skipped.
    /// </summary>
    void ClearSweepInst()
    {
        for (int i = 0; i < ItemDriftSweeInstList.Count; i++)
        {
            dwItemDriftSweep tempSweepInst = ItemDriftSweeInstList[i];
            if (tempSweepInst != null)
            {
                tempSweepInst.CancelInvoke();
                tempSweepInst.transform.parent = null;
                Destroy(tempSweepInst.gameObject);
            }
        }
        ItemDriftSweeInstList.Clear();
    }

    /// <summary>
    /// Expects astSweepAwards to hold at least bSweepCount entries. Rows that fail to create leave
    /// no gap, because availableY only moves down for rows that exist.
    /// </summary>
    public void FillData(CSResDriftSweep para)
    {
        ClearSweepInst();
        if (para != null && ItemParent != null)
        {
            // 轻扫
            if (ssAudioManager.Instance != null)
            {
                ssAudioManager.Instance.playEffect(SoundEffectType.MopUp, ssUtil.ZeroVect, false);
            }
            // Example with bSweepCount 3, ItemHeight 50 and SweepFinishTipHeight 20: rows sit at
            // 0, -50 and -100, the tip at -150, and an extra row at -170.
            float availableY = 0.0f;
            for (int i = 0; i < para.bSweepCount; i++)
            {
                dwItemDriftSweep item = CreateItemDriftSweep(this, AnimTime,
                    false, i + 1, (int)para.astSweepAwards[i].bAwardNum, para.astSweepAwards[i].astAwards, para.dwDriftExpPerRound, para.dwSilverPerRound);
                if (item != null)
                {
                    ssUtil.Attach2Parent(item.transform, ItemParent);
                    item.transform.localPosition = new Vector3(0, availableY, 0);
                    availableY -= ItemHeight;
                    ItemDriftSweeInstList.Add(item);
                }
            }
            //轻扫结束标记
            if (SweepFinishTip != null)
            {
                ssUtil.SetObjActive(SweepFinishTip, false);
                SweepFinishTip.transform.localPosition = new Vector3(0, availableY, 0);
                availableY -= SweepFinishTipHeight;
                // The tip appears after one AnimTime per regular row plus one more: 0.5 × (3 + 1)
                // = 2 s for three rows.
                Invoke("ShowFinishTip", AnimTime * (para.bSweepCount + 1f));
            }


            if (para.bExtraNum > 0)
            {
                dwItemDriftSweep extraItem = CreateItemDriftSweep(this, AnimTime, true, para.bSweepCount + 1, (int)para.bExtraNum, para.astExtraAwards, para.dwDriftExpPerRound, para.dwSilverPerRound);
                if (extraItem != null)
                {
                    ssUtil.Attach2Parent(extraItem.transform, ItemParent);
                    extraItem.transform.localPosition = new Vector3(0, availableY, 0);
                    availableY -= ItemHeight;
                    ItemDriftSweeInstList.Add(extraItem);
                }
                // The extra row's index is one past the regular rows, so it becomes the row that
                // ends the slide; this is set even if the extra row fails to create.
                MaxSweepIndex = para.bSweepCount + 1;
            }
            else
            {
                MaxSweepIndex = para.bSweepCount;
            }
            // Rearms the slide from a fresh target of -32 and switches dragging off until the last
            // row reports.
            CanItemParentMoveStop = false;
            NeedItemParentMove = true;
            ItemParentTargetY = -32.0f;
            ResetPanel();
        }
    }

    /// <summary>
    /// Gives each row this menu, its index and its award data, then removes any UIPanel on the copy
    /// so the row has none of its own. Returns null if the prefab is unset or the copy is not a
    /// dwItemDriftSweep.
    /// </summary>
    dwItemDriftSweep CreateItemDriftSweep(dwMenuDriftSweep menuSweep, float AnimTime, bool bExtra, int sweepIndex, int awardNum, AwardInfo[] AwardInfos, uint dwDriftExpPerRound, uint dwSilverPerRound)
    {
        if (ItemDriftSweepPerfab != null)
        {
            dwItemDriftSweep inst = Instantiate(ItemDriftSweepPerfab) as dwItemDriftSweep;
            if (inst != null)
            {
                inst.FillData(menuSweep, AnimTime, bExtra, sweepIndex, awardNum, AwardInfos, dwDriftExpPerRound, dwSilverPerRound);
                //destory the panel components
                UIPanel panel = inst.gameObject.GetComponent<UIPanel>();
                if (panel != null)
                {
                    Destroy(panel);
                }
                return inst;
            }
        }
        return null;
    }

    public UIPanel Panel;

    dwCarTips itemTips = null;
    /// <summary>
    /// On first use, creates the shared dwCarTips popup from Resources and parents it to FG/Center;
    /// later clicks reuse it. Each click re-inits it with the clicked dwItem's id and type. If the
    /// popup cannot be built, the error is logged and the click is dropped. A sender without a
    /// dwItem leaves the popup unchanged.
    /// </summary>
    void OnClickItem(GameObject _sender)
    {
        if (_sender)
        {
            if (!itemTips)
            {
                GameObject _tipsObj = Resources.Load("UI/DriftWorld/dwCarTips") as GameObject;
                GameObject _tipsInst = Instantiate(_tipsObj) as GameObject;
                if (_tipsInst)
                    itemTips = _tipsInst.GetComponent<dwCarTips>();
                if (!itemTips)
                {
                    ssLogger.LogError("can not find dwCarTips");
                    return;
                }
                Transform itemTipsTrans = itemTips.transform;
                ssUtil.Attach2Parent(itemTipsTrans, transform.Find("FG/Center"));
            }
            dwItem temp = _sender.GetComponent<dwItem>();
            if (temp)
                itemTips.Init(temp.itemProperty.itemID, temp.itemProperty.itemType, 0, 0);
        }
    }

    /// <summary>
    /// Invoked by FillData once the rows' animation time has passed.
    /// </summary>
    void ShowFinishTip()
    {
        if (SweepFinishTip != null)
        {
            ssUtil.SetObjActive(SweepFinishTip, true);
        }
    }
}
