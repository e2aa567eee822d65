/*
 * Shows the continued-login award strip. OnShowLoginAward pauses the lobby play-button effects,
 * stores the server parameters and has SetAward fill each day slot with an icon, a count or
 * duration label, and a today marker. RebuildWidget first moves the garage from the player-info
 * view to the home view and closes its sketch camera. OnReceiveAward requests the award from the
 * server, finishes the current task, adds today's award locally, restores the camera and lobby
 * effects where their conditions hold, and destroys the menu.
 */
using System;
using UnityEngine;

public class MenuLoginTotal : MenuComponent<MenuLoginTotal>
{
    /// <summary>
    /// Day slots, each with Background, Gold, money and Pickup children; AwardMask is indexed in
    /// parallel and needs an entry for every day shown.
    /// </summary>
    public GameObject[] Award;
    public GameObject[] AwardMask;
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasRacer;
    public UIAtlas m_AtlasThing;
    public UIAtlas m_AtlasGem;
    public UIAtlas m_ItemRace;
    private Protocol.CSResGetContinuedLoginAwardPara paraAward;
    /// <summary>
    /// Index of today's award, saved by SetAward so that OnReceiveAward hands that entry to
    /// ssMailData.
    /// </summary>
    private int m_CurrentDay;

    public override void RebuildWidget()
    {
        // Leaves the player-info view and closes its sketch camera; OnReceiveAward restores the
        // camera under a similar check.
        if (ViewGarage.Instance != null && ViewGarage.m_CurrentUIState == ViewGarage.UIState.PLAYER_INFO)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            if (MenuComponent<MenuPlayerInfo>.IsEnabled)
            {
                MenuComponent<MenuPlayerInfo>.Instance.CloseSketchCamera();
            }
        }
    }

    private void SetAward(int index)
    {
        this.m_CurrentDay = index;
        int awardCount = this.Award.Length;
        // Bounded by min(slot count, bDayNum) as in the other login menus; astAwardInfo needs an
        // entry for each index reached.
        for (int i = 0; i < Mathf.Min(awardCount, (int)this.paraAward.bDayNum); i++)
        {
            UISlicedSprite background = this.Award[i].transform.Find("Background").GetComponent<UISlicedSprite>();
            UISprite icon = this.Award[i].transform.Find("Gold").GetComponent<UISprite>();
            UILabel moneyLabel = this.Award[i].transform.Find("money").GetComponent<UILabel>();
            GameObject pickup = this.Award[i].transform.Find("Pickup").gameObject;
            // Past days are left as they are, so their mask and pickup keep their prefab state;
            // today and later days have both hidden, and only today gets the ShopBoard background.
            if (i < index)
            {
            }
            else if (i == index)
            {
                this.AwardMask[i].active = false;
                pickup.active = false;
                background.spriteName = "ShopBoard";
            }
            else
            {
                this.AwardMask[i].active = false;
                pickup.active = false;
            }
            Protocol.ENMAWARDCONTENTTYPE contentType;
            SSRes.THINGTYPE thingType;
            int count;
            string awardTypeAndCount = ssUtil.GetAwardTypeAndCount(this.paraAward.astAwardInfo[i], out count, out contentType, out thingType);
            // Item type 3 shows a duration instead of a count: -1 shows the localized forever
            // text, and any other value is passed as a uint to GetExpireString. The null check
            // keeps awards without item data on the count path, which shows for example x500 for a
            // count of 500.
            if (this.paraAward.astAwardInfo[i].stContent.stItemValue != null && this.paraAward.astAwardInfo[i].stContent.stItemValue.bItemType == 3)
            {
                if (this.paraAward.astAwardInfo[i].stContent.stItemValue.iItemValue == -1)
                {
                    moneyLabel.text = Localization.instance.Get("forever");
                }
                else
                {
                    moneyLabel.text = ssUtil.GetExpireString((uint)this.paraAward.astAwardInfo[i].stContent.stItemValue.iItemValue);
                }
            }
            else
            {
                moneyLabel.text = "x" + count;
            }
            // With no sprite name the slot keeps its prefab icon but still gets its label.
            if (awardTypeAndCount != null)
            {
                switch (contentType)
                {
                    case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                    {
                        switch (thingType)
                        {
                            case SSRes.THINGTYPE.THING:
                            {
                                icon.atlas = this.m_AtlasThing;
                                icon.spriteName = awardTypeAndCount;
                                icon.MakePixelPerfect();
                                icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                                break;
                            }
                            case SSRes.THINGTYPE.CONSUME:
                            {
                                icon.atlas = this.m_AtlasThing;
                                icon.spriteName = awardTypeAndCount;
                                icon.MakePixelPerfect();
                                icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                                break;
                            }
                            case SSRes.THINGTYPE.RACER:
                            {
                                icon.atlas = this.m_AtlasRacer;
                                icon.spriteName = awardTypeAndCount;
                                icon.MakePixelPerfect();
                                icon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), icon.transform.localScale);
                                break;
                            }
                            // Vehicles, weapons and the gem-atlas types keep their pixel-perfect
                            // size with no extra scaling, while thing, consume and other content
                            // use 0.6 and racers use 0.8.
                            case SSRes.THINGTYPE.VEHICLE:
                            {
                                icon.atlas = this.m_AtlasCar;
                                icon.spriteName = awardTypeAndCount;
                                icon.MakePixelPerfect();
                                break;
                            }
                            case SSRes.THINGTYPE.WEAPON:
                            {
                                icon.atlas = this.m_AtlasCar;
                                icon.spriteName = awardTypeAndCount;
                                icon.MakePixelPerfect();
                                break;
                            }
                            case SSRes.THINGTYPE.JEWEL:
                            case SSRes.THINGTYPE.ADVANCE_MATERIAL:
                            case SSRes.THINGTYPE.EXP_MATERIAL:
                            case SSRes.THINGTYPE.GEM_SHOP:
                            {
                                icon.atlas = this.m_AtlasGem;
                                icon.spriteName = awardTypeAndCount;
                                icon.MakePixelPerfect();
                                break;
                            }
                        }
                        break;
                    }
                    default:
                    {
                        icon.atlas = this.m_AtlasThing;
                        icon.spriteName = awardTypeAndCount;
                        icon.MakePixelPerfect();
                        icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                        break;
                    }
                }
            }
        }
    }

    public void OnShowLoginAward(Protocol.CSResGetContinuedLoginAwardPara para)
    {
        // Lobby effects stay off while this menu is open and are turned back on in OnReceiveAward.
        if (MenuComponent<MenuLobby>.IsEnabled)
        {
            MenuComponent<MenuLobby>.Instance.SetPlayButtonEffects(false);
        }
        this.Visable(true);
        this.paraAward = para;
        this.SetAward((int)para.bCurAwardIdx);
    }

    public void OnReceiveAward()
    {
        // The server request is sent first; the local award copy and the money scroll follow in
        // this method without waiting for a reply.
        ssPlayerInfo.RequestGetConLoginAward();
        if (ssPlayerInfo.HasChangeWorld)
        {
            ssPlayerInfo.Instance.FinishCurrentADTask();
        }
        else
        {
            ssPlayerInfo.Instance.FinishCurrentTask();
        }
        // Uses the index saved by SetAward, so OnShowLoginAward must have run first.
        ssMailData.AddAwardToMe(this.paraAward.astAwardInfo[this.m_CurrentDay]);
        MenuComponent<MenuTopNav>.Instance.ScrollMoney(ssPlayerInfo.Gold);
        if (ViewGarage.Instance != null && ViewGarage.m_CurrentUIState == ViewGarage.UIState.PLAYER_INFO && MenuComponent<MenuPlayerInfo>.IsEnabled)
        {
            MenuComponent<MenuPlayerInfo>.Instance.RestoreSketchCamera();
        }
        // Effects stay off if MenuLoginAward is still open.
        if (MenuComponent<MenuLobby>.IsEnabled && !MenuComponent<MenuLoginAward>.IsEnabled)
        {
            MenuComponent<MenuLobby>.Instance.SetPlayButtonEffects(true);
        }
        // Destroyed at once, unlike MenuLoginTask, which waits 0.2 seconds.
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
