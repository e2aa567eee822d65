/*
 * Builds the end-of-round result dialog for a drift race from a CSResDriftEndRound message.
 * FillData must run first: it keeps the message in m_para, sets the stars and the level,
 * experience and coin labels, and creates one car row per car in the result. DownAnimationPlay,
 * called later, reads m_para to place award items into named slots and starts a coroutine that
 * plays one sound per award. Each award item's button message is pointed at this dialog, and
 * OnClickItem opens a single tips panel for a clicked item. OnClose destroys the dialog and
 * returns to the drift world.
 */
using System.Collections;
using UnityEngine;
using System;
using Protocol;
using SSRes;

public class dwDialogDriftEndRoundScucess : MenuComponent<dwDialogDriftEndRoundScucess>
{
    /// <summary>
    /// Star objects in display order; SetStar shows the first num of them and hides the rest.
    /// </summary>
    public Transform[]      StarTrans       = new Transform[0];
    public Animation        StarAnim        = null;

    public UILabel          LevelLabel      = null;
    public UILabel          TeamExpLabel    = null;
    public UILabel          CoinLabel       = null;

    public UIGrid           TeamGrid        = null;
    public UIGrid           AwardGrid       = null;

    public dwItemEndRoundCar ItemCarPerfab  = null;
    public dwItem           ItemAwardPerfab = null;

    /// <summary>
    /// Tips panel created on the first item click; while it exists, further clicks open nothing.
    /// </summary>
    dwCarTips               itemTips        = null;

    /// <summary>
    /// Result stored by FillData and read later by DownAnimationPlay and PlayTenItemSfx, so both
    /// need FillData to have run first.
    /// </summary>
    CSResDriftEndRound      m_para          = null;

    public override void RebuildWidget()
    {
    }

    void OnClose()
    {
        // Unity's Destroy takes effect at the end of the frame, so the tutorial flag and the world
        // switch below still run.
        Destroy(gameObject);
        
        MenuLvSelect.TriggerEndGameTutorial = true;
        dwNetWorkManager.Return2DriftWorld(dwStationCfg.GetNextUIStateOnEndGame());
    }

    public void FillData(CSResDriftEndRound para)
    {
        m_para = para;

        // The new-record flag is set only when the star count is strictly higher than the stored
        // record: 3 against a record of 2 sets it, but 2 against 2 does not.
        SetStar(para.bResult, para.bResult > dwStationCfg.GetRateRecord());

        if (null != LevelLabel)
        {
            // The level is looked up from the experience after this round, which is the player's
            // current experience plus this round's gain. For example, 1200 held plus 300 earned
            // looks up the level for 1500.
            int lv                      = dwCarTeamGradeData.GetCarTeamLvByExp(para.dwDriftExpPerRound + (UInt64)ssPlayerInfo.dwExp);
            LevelLabel.text             = string.Format(Localization.instance.Get("dwEndRoundScucess_Level"), lv);
        }

        if (null != TeamExpLabel)
        {
            TeamExpLabel.text           = string.Format(Localization.instance.Get("dwEndRoundScucess_Exp"), para.dwDriftExpPerRound);
        }

        if (null != CoinLabel)
        {
            CoinLabel.text              = string.Format(Localization.instance.Get("dwEndRoundScucess_Coin"), para.dwSilverPerRound);
        }

        if (null != ItemCarPerfab && null != TeamGrid)
        {
            // astMyDriftGameResult, BeforeCarExp and AfterCarExp are read at the same index, so
            // each must hold at least bMyCarNum entries.
            for (int i = 0; i < para.bMyCarNum; i++ )
            {
                dwItemEndRoundCar item      = Instantiate(ItemCarPerfab) as dwItemEndRoundCar;

                if (null != item)
                {
                    ssUtil.Attach2Parent(item.transform, TeamGrid.transform);

                    item.FillData(this, para.astMyDriftGameResult[i].dwDriftCarID, para.BeforeCarExp[i], para.AfterCarExp[i]);
                }
            }

            // Lays out the rows that were just attached to the grid.
            TeamGrid.Reposition();
        }
    }

    public void DownAnimationPlay()
    {
        // The grid's parent holds both the award animation and the Item1, Item2 and further slots
        // used below.
        AwardGrid.transform.parent.GetComponent<Animation>().Play();

        if (null != ItemAwardPerfab)
        {
            for (int i=0; i<m_para.stAwards.bAwardNum; i++)
            {
                dwItem item         = Instantiate(ItemAwardPerfab) as dwItem;

                if (null != item)
                {
                    item.transform.localPosition = new Vector3(0, 0, 20);
                    item.InitItem(m_para.stAwards.astAwards[i]);
                    // Award i is attached to the child named "Item" + (i + 1), so the first award
                    // goes into Item1.
                    ssUtil.Attach2Parent(item.transform, AwardGrid.transform.parent.Find("Item" + (i + 1).ToString()));

                    UIButtonMessage button      = item.GetComponent<UIButtonMessage>();
                    // The item's button message is sent to this dialog instead of to the item
                    // itself.
                    button.target               = gameObject;
                }
            }
        }

        if (null != ssAudioManager.Instance)
        {
            ssAudioManager.Instance.playEffect(SoundEffectType.EffectPlay, Vector3.zero);
        }

        StartCoroutine(PlayTenItemSfx());
    }

    IEnumerator PlayTenItemSfx()
    {
        // The first sound plays after 0.7 s, and later sounds follow 0.132 s apart. Five awards
        // finish at about 0.7 + 5 × 0.132 ≈ 1.36 s.
        yield return new WaitForSeconds(0.7f);

        for (int i = 0; i < m_para.stAwards.bAwardNum; ++i)
        {
            if (null != ssAudioManager.Instance)
            {
                ssAudioManager.Instance.playEffect(SoundEffectType.PropsDisplay, Vector3.zero);
            }

            yield return new WaitForSeconds(0.132f);
        }
    }
    
    void OnClickItem(GameObject _sender)
    {
        // Only one panel at a time: while itemTips refers to a live object, clicks do nothing. A
        // destroyed panel compares as null in Unity, so a new one can then open.
        if (_sender && !itemTips)
        {
            GameObject prefabObj = Resources.Load("UI/DriftWorld/dwCarTips") as GameObject;
            GameObject clone     = Instantiate(prefabObj) as GameObject;
            if (clone)
            {
                itemTips = clone.GetComponent<dwCarTips>();
            }
            if (!itemTips)
            {
                ssLogger.LogError("can not find dwCarTips");
                return;
            }
            Transform trans      = itemTips.transform;
            // The panel is attached under this dialog's Center/FG child.
            ssUtil.Attach2Parent(trans, transform.Find("Center/FG"));
            dwItem itemScript    = _sender.GetComponent<dwItem>();
            if (itemScript)
            {
                // The tips use the ID and type that dwItem.InitItem stored in the clicked item's
                // ItemProperty.
                itemTips.Init(itemScript.itemProperty.itemID, itemScript.itemProperty.itemType, 0, 0);
            }
        }
    }

    void SetStar(int num, bool gainAnim)
    {
        // The star count is stored on dwStarGainAnimEvent's static MaxStarNum before the animation
        // starts.
        dwStarGainAnimEvent.MaxStarNum  = num;

        if (null != StarTrans)
        {
            for (int i=0; i<StarTrans.Length; i++)
            {
                // Star i shows when i + 1 <= num, so num 2 with three stars shows the first two
                // and hides the third.
                ssUtil.SetObjActive(StarTrans[i], i + 1 <= num);
            }
        }

        // The clip plays only if the Animation has a clip named dwStarGainAnim3.
        if (null != StarAnim && null != StarAnim["dwStarGainAnim3"])
        {
            StarAnim.Play("dwStarGainAnim3");
        }
    }
}
