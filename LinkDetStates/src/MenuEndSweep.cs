/*
 * Shows the rewards of a sweep run as one or two rows of award slots named Award1 to Award12 under
 * m_Award. Create keeps a single static instance: it destroys any previous one, instantiates the
 * prefab under the UI camera, stores the rate config and sweep result, then calls ShowAward. Slots
 * are filled in a fixed order: first the clear awards from the config, then jewel-stone box
 * awards, then sweep-ticket box awards. ShowAward positions the slots, then a coroutine reveals
 * them one at a time and finally shows the next button. ReleaseObject, also reached from the close
 * button, destroys the instance.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Protocol;
using SSRes;

public class MenuEndSweep : MonoBehaviour
{
    /// <summary>
    /// Hidden while awards are revealed and shown only after the last slot appears.
    /// </summary>
    public GameObject m_ButtonNext = null;
    #region 外部调用静态成员
    /// <summary>
    /// The one live screen; Create replaces it and ReleaseObject clears it.
    /// </summary>
    private static MenuEndSweep m_instance;

    /// <summary>
    /// Plain item icons and non-item awards use m_AtlasThing; pieces, accessories and stones use
    /// m_AtlasGemItem.
    /// </summary>
    public UIAtlas m_AtlasThing;
    public UIAtlas m_AtlasGemItem;
    public GameObject m_Award;
    #endregion

    #region 创建静态界面
    /// <summary>
    /// RateCfg and GameResult are assigned before ShowAward because every refresh and layout step
    /// reads them. The prefab sits at z -80 under the UI camera, with identity rotation and unit
    /// scale.
    /// </summary>
    public static void Create( SingleRateCfg rateCfg,  CSResSweepStationPara para, string layer = "UI1")
    {
        ReleaseObject();
        GameObject newObject = UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/MenuEndSweep(bak)")) as GameObject;
        GameObject uiRoot = ssGame.UICamera.gameObject;
        if (uiRoot != null)
        {
            newObject.transform.parent = uiRoot.transform;
            newObject.transform.localPosition = new Vector3(0.0f, 0.0f, -80.0f);
            newObject.transform.localRotation = Quaternion.identity;
            newObject.transform.localScale = Vector3.one;
        }
        // Data is assigned and shown only when the prefab carries this component.
        MenuEndSweep newScript = newObject.GetComponent<MenuEndSweep>();
        m_instance = newScript;
        if (null != m_instance)
        {
            m_instance.GameResult=para;
            m_instance.RateCfg = rateCfg;
            m_instance.ShowAward();
        }

    }

    private SingleRateCfg RateCfg;
    private CSResSweepStationPara GameResult;

    void ShowAward()
    {
        m_ButtonNext.SetActiveRecursively(false);
        // Slot order follows this sum. For example, 2 clear awards, 3 jewel awards and 1 ticket
        // award occupy slots 1-2, 3-5 and 6.
        awardNum = RateCfg.stClearAwards.bAwardNum + GameResult.bJewelStoneBoxNum + GameResult.bSweepTicketBoxNum;
        m_Award.SetActiveRecursively(false);
        RefreshClearLevelAward(0, RateCfg.stClearAwards.bAwardNum, m_Award.transform, RateCfg);
        RefreshJewelLevelAward(RateCfg.stClearAwards.bAwardNum, awardNum, m_Award.transform, GameResult);
        // Slots are 160 apart and each row is centred on x -20. With 4 awards in a single row,
        // slot i sits at -580 + 160i + 160, giving -260, -100, 60 and 220.
        if(awardNum<=SingleMaxNum)
        {
            for(int i = 1; i <= awardNum; i++)
            {
                string name ="Award"+i;
                Transform trans = m_Award.transform.Find(name);
                trans.localPosition=new Vector3(f_OriginalX+i*2*f_LeftDistance+f_LeftDistance*(SingleMaxNum-awardNum),0,0); 
            }
        }
        else
        {
            // With more than six awards, the first ceil(n/2) slots form the row at y 30 and the
            // rest form the row at y -65; subtracting 160 times down renumbers the second row from
            // one. For 9 awards, slots 1-5 sit at -340 to 300 and slots 6-9 at -260 to 220.
            int up = awardNum/2;
            int down = awardNum-up;
            for(int i = 1; i <= down; i++)
            {
                string name ="Award"+i;
                Transform trans = m_Award.transform.Find(name);
                trans.localPosition = new Vector3(f_OriginalX+i*2*f_LeftDistance+f_LeftDistance*(SingleMaxNum-down),f_UpDistance,0);
            }
            for(int i = down+1; i <= awardNum; i++)
            {
                string name ="Award"+i;
                Transform trans = m_Award.transform.Find(name);
                trans.localPosition = new Vector3(f_OriginalX+i*2*f_LeftDistance+f_LeftDistance*(SingleMaxNum-up)-(2*f_LeftDistance)*down,-f_DownDistance,0);
            }
        }
        // The finish effect is optional and is turned on only when the prefab contains it.
        if(m_instance.transform.Find("TaskFinish(FX)")!=null)
                m_instance.transform.Find("TaskFinish(FX)").gameObject.SetActiveRecursively(true);
        StartCoroutine(ShowAwardOneByOne(awardNum, 0.3f));
    }

    /// <summary>
    /// WaitForSeconds(0) defers the reveal to a later frame. ShowAward switched m_Award off
    /// recursively, so setting active on m_Award alone keeps every slot hidden until its own turn.
    /// The code expects the prefab to hold Award1 to Award12 and awardNum to be at most 12.
    /// </summary>
    IEnumerator ShowAwardOneByOne(int awardNum, float waitTime = 1.0f)
    {
        yield return new WaitForSeconds(0.0f);
        m_Award.active=true;
        for(int i = awardNum+1; i <= 12; ++i)
        {
            string name = "Award" + i;
            Transform trans = m_Award.transform.Find(name);
            trans.gameObject.SetActiveRecursively(false);
        }

        // SetActiveRecursively(true) re-enables every child of the slot, including the id label
        // and whatever ButtonAward state the refresh chose, so those children are set again below.
        for (int i = 1; i <= awardNum; ++i)
        {
            string name = "Award" + i;
            Transform trans = m_Award.transform.Find(name);

            trans.gameObject.SetActiveRecursively(true);
            trans.Find("id").gameObject.SetActiveRecursively(false);
            trans.Find("ScaleAni").gameObject.SetActiveRecursively(true);

            // Clear awards get no detail button. Jewel awards get one only for item content whose
            // thing type is not plain THINGTYPE_ITEM. Sweep-ticket awards always get one.
            if (i <= RateCfg.stClearAwards.bAwardNum) // 首次过关奖品
            {
                trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);
            }
            else if (RateCfg.stClearAwards.bAwardNum < i
                       && i <= RateCfg.stClearAwards.bAwardNum + GameResult.bJewelStoneBoxNum)
            {
                // Slot i maps to jewel entry i minus the clear count minus one; with 2 clear
                // awards, slot 3 reads jewel entry 0.
                AwardInfo awardInfo = GameResult.astJewelStoneBoxAward[i - RateCfg.stClearAwards.bAwardNum - 1];
                int count = 0;
                ENMAWARDCONTENTTYPE type = ENMAWARDCONTENTTYPE.AWARD_CONTENT_ITEM;
                THINGTYPE itemType = THINGTYPE.THINGTYPE_UNKNOWN;
                string szItemIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out count, out type, out itemType);
                if (type == ENMAWARDCONTENTTYPE.AWARD_CONTENT_ITEM && itemType != THINGTYPE.THINGTYPE_ITEM)
                {
                    trans.Find("ButtonAward").gameObject.SetActiveRecursively(true);
                }
            }
            else if (RateCfg.stClearAwards.bAwardNum + GameResult.bJewelStoneBoxNum < i
                && i <= RateCfg.stClearAwards.bAwardNum + GameResult.bJewelStoneBoxNum + GameResult.bSweepTicketBoxNum)
            {
                Transform tButtonAward = trans.Find("ButtonAward");
                tButtonAward.gameObject.SetActiveRecursively(true);
                // Every UIButtonMessage under the button is redirected so clicks call OnSweepTips.
                UIButtonMessage[] buts = tButtonAward.gameObject.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage b in buts)
                {
                    b.functionName = "OnSweepTips";
                }

            }

            // The wait follows each slot, including the last, before the next button appears.
            yield return new WaitForSeconds(waitTime);
        }

        m_ButtonNext.SetActiveRecursively(true);
    }

    #region 遍历设置子结点layer到指定层
    
    /// <summary>
    /// Sets the layer of every descendant of _trans, depth first, but not _trans itself; a null
    /// transform does nothing.
    /// </summary>
    static void SetChildToLayer(Transform _trans, int _layer)
    {
        if (_trans)
        {
            for (int childIndex = 0, childCount = _trans.GetChildCount(); childIndex != childCount; ++childIndex)
            {
                Transform childTrans = _trans.GetChild(childIndex);
                if (childTrans)
                {
                    childTrans.gameObject.layer = _layer;
                    SetChildToLayer(childTrans, _layer);
                }
            }
        }
    }
    #endregion

    void OnGemtips(GameObject obj)
    {
        // The slot index comes from the parent's name: "Award7" gives Substring(5) "7" and index
        // 6.
        int index = int.Parse(obj.transform.parent.name.Substring(5)) - 1;
        string name = obj.transform.parent.Find("id").GetComponent<UILabel>().text;
        uint id;
        // If parsing fails, TryParse leaves id at 0, and a zero id opens no tip. Only jewel slots
        // holding non-plain items carry a real item ID.
        if (uint.TryParse(name, out id))
        {
            id = uint.Parse(name);
        }
        if (id != 0)
        {
            GemsTips.Create(id, GemsTips.eMateriaType.AccessoryAward, index, "UI1");
        }
    }

    /// <summary>
    /// Target of the redirected buttons on sweep-ticket slots.
    /// </summary>
    void OnSweepTips()
    {
        MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("MenuSweepKey_tip"), new object[] { });
    }

    void OnClose()
    {
        ReleaseObject();
    }
    #endregion

    #region 刷钥匙翻牌

    /// <summary>
    /// Six slots fit one row; slot spacing is twice f_LeftDistance, 160 units.
    /// </summary>
    const int SingleMaxNum = 6;
    private float f_UpDistance = 30.0f;
    private float f_DownDistance = 65.0f;
    private float f_LeftDistance = 80.0f;
    private float f_OriginalX = -580.0f;

    int awardNum;

    /// <summary>
    /// Fills slots startIndex+1 onward with clear awards and stops at endIndex or after bAwardNum
    /// entries, whichever comes first.
    /// </summary>
    void RefreshClearLevelAward(int startIndex, int endIndex, Transform transAward, SingleRateCfg rateCfg)
    {
        for (int index = startIndex, count = 0; index < endIndex && count < rateCfg.stClearAwards.bAwardNum; ++index, ++count)
        {
            string name = "Award" + (index + 1);
            Transform trans = transAward.transform.Find(name);

            AwardInfo awardInfo = rateCfg.stClearAwards.astAwards[count];
            RefreshAwardItem(awardInfo, trans);
        }
    }

    /// <summary>
    /// Jewel awards go to the slots after startIndex. Sweep-ticket awards continue right after the
    /// last jewel slot. Both loops are bounded by endIndex, which ShowAward passes as awardNum.
    /// </summary>
    void RefreshJewelLevelAward(int startIndex, int endIndex, Transform transAward, CSResSweepStationPara gameResult)
    {
        for (int index = startIndex, count = 0; index < endIndex && count < gameResult.bJewelStoneBoxNum; ++index, ++count)
        {
            string name = "Award" + (index + 1);
            Transform trans = transAward.transform.Find(name);

            AwardInfo awardInfo = gameResult.astJewelStoneBoxAward[count];
            RefreshAwardItem(awardInfo, trans);

            // RefreshAwardItem has just reset the id label to 0, so a qualifying jewel award
            // writes its item ID afterwards for OnGemtips to read. The button state set here is
            // decided again by the reveal coroutine.
            trans.Find("ButtonAward").gameObject.SetActiveRecursively(false);

            int itemCount = 0;
            THINGTYPE itemType = THINGTYPE.THINGTYPE_UNKNOWN;
            ENMAWARDCONTENTTYPE okType = ENMAWARDCONTENTTYPE.AWARD_CONTENT_ITEM;
            string szItemIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out itemCount, out okType, out itemType);
            if (okType == ENMAWARDCONTENTTYPE.AWARD_CONTENT_ITEM && itemType != THINGTYPE.THINGTYPE_ITEM)
            {
                trans.Find("ButtonAward").gameObject.SetActiveRecursively(true);
                trans.Find("id").gameObject.GetComponent<UILabel>().text = awardInfo.stContent.stItemValue.dwItemID.ToString();
            }

        }

        for (int index = (startIndex + gameResult.bJewelStoneBoxNum), count = 0; index < endIndex && count < gameResult.bSweepTicketBoxNum; ++index, ++count)
        {
            string name = "Award" + (index + 1);
            Transform trans = transAward.transform.Find(name);

            AwardInfo awardInfo = gameResult.astSweepTicketBoxAward[count];
            RefreshAwardItem(awardInfo, trans);

        }
    }

    /// <summary>
    /// Gets the icon name, count, content type and thing type from ssUtil.GetAwardTypeAndCount,
    /// then picks atlas and sprite. Every branch forces a 60x60 scale after MakePixelPerfect.
    /// </summary>
    void RefreshAwardItem(AwardInfo awardInfo, Transform trans)
    {
        int itemCount = 0;
        THINGTYPE itemType = THINGTYPE.THINGTYPE_UNKNOWN;
        ENMAWARDCONTENTTYPE okType = ENMAWARDCONTENTTYPE.AWARD_CONTENT_ITEM;
        string szItemIcon = ssUtil.GetAwardTypeAndCount(awardInfo, out itemCount, out okType, out itemType);
        UISprite spriteAward = trans.Find("ScaleAni").Find("AwardBG").GetComponent<UISprite>();

        // A null icon leaves the sprite untouched, but the count and id labels are still written.
        if (szItemIcon != null)
        {
            #region 添加物品图标
            switch (okType)
            {
                case ENMAWARDCONTENTTYPE.AWARD_CONTENT_ITEM: 
                    {
                        // Item types not listed here leave the sprite as it was.
                        switch (itemType)
                        {
                            case THINGTYPE.THINGTYPE_ITEM:
                                {
                                    spriteAward.atlas = m_AtlasThing;
                                    spriteAward.spriteName = szItemIcon;
                                    spriteAward.MakePixelPerfect();
                                    spriteAward.transform.localScale = new Vector3(60, 60, 1);
                                    break;
                                }

                            case THINGTYPE.THINGTYPE_PIECE:
                                {
                                    spriteAward.atlas = m_AtlasGemItem;
                                    spriteAward.spriteName = szItemIcon;
                                    spriteAward.MakePixelPerfect();
                                    spriteAward.transform.localScale = new Vector3(60, 60, 1);
                                    break;
                                }

                            case THINGTYPE.THINGTYPE_ACC:
                            case THINGTYPE.THINGTYPE_STONE:
                                {

                                    spriteAward.atlas = m_AtlasGemItem;
                                    // The icon for accessories and stones comes from the drop
                                    // material's szIcon; a missing entry keeps the previous sprite
                                    // name.
                                    SSRes.DropMaterial gemData = GemsDataManager.Instance.GetResourceDropParam(awardInfo.stContent.stItemValue.dwItemID);
                                    if (gemData != null)
                                    {
                                        spriteAward.spriteName = StringUtility.UTF8BytesToString(ref gemData.szIcon);
                                    }
                                    spriteAward.MakePixelPerfect();
                                    spriteAward.transform.localScale = new Vector3(60, 60, 1);
                                    break;
                                }

                        }
                        break;
                    }

                // Every non-item content type uses the thing atlas; cash also calls
                // ssPlayerInfo.RequestGetTrophy(false).
                default:
                    {
                        spriteAward.atlas = m_AtlasThing;
                        spriteAward.spriteName = szItemIcon;
                        spriteAward.MakePixelPerfect();
                        spriteAward.transform.localScale = new Vector3(60, 60, 1);

                        if (okType == ENMAWARDCONTENTTYPE.AWARD_CONTENT_CASH)
                        {
                            ssPlayerInfo.RequestGetTrophy(false);
                        }

                        break;
                    }

            }
            #endregion
        }

        trans.Find("Label_Value").GetComponent<UILabel>().text = itemCount.ToString();
        // The id label is reset to 0 for every slot.
        trans.Find("id").GetComponent<UILabel>().text = string.Format("{0}", 0);
    }
    
    /// <summary>
    /// Does nothing when no instance exists.
    /// </summary>
    public static void ReleaseObject()
    {
        //释放对象
        if (m_instance != null)
        {
            UnityEngine.Object.Destroy(m_instance.gameObject);
            m_instance = null;
        }
    }
    #endregion
}
