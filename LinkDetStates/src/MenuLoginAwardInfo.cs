/*
 * Shows a detail panel for one login award. OnShowLoginAward makes the menu visible and hands the
 * award to FillBaseData, which fills the name label, the description label and one icon sprite.
 * ssUtil.GetAwardTypeAndCount supplies the sprite name plus the content and thing types that
 * choose the branch; a null sprite name means the award gets the unknown-award texts. Each branch
 * picks the atlas, the localization keys, which of the thing, gem and PVP-skill holders is active,
 * and how the icon is scaled. Jewel and material awards then get a frame colour through
 * MenuLoginAward.SetFrameworkColor, and OnClose destroys the panel.
 */
using System;
using UnityEngine;

public class MenuLoginAwardInfo : MenuComponent<MenuLoginAwardInfo>
{
    /// <summary>
    /// Atlases the icon sprite is switched between by award type; each branch assigns the atlas
    /// before the sprite name so the name is looked up in that atlas.
    /// </summary>
    public UIAtlas m_AtlasCar;
    public UIAtlas m_AtlasRacer;
    public UIAtlas m_AtlasThing;
    public UIAtlas m_AtlasGem;
    public UIAtlas m_AtlasPVPSkill;
    public UIAtlas m_AtlasFireSeed;
    /// <summary>
    /// The name is set inside the branches, while the description is written once at the end of
    /// FillBaseData from whichever key the branches chose.
    /// </summary>
    public UILabel m_AwardName;
    public UILabel m_AwardDec;
    public GameObject m_Award;
    /// <summary>
    /// Each holder has its own child named Icon; FillBaseData starts with m_AwardThing's icon and
    /// moves to the gem or PVP-skill icon when it activates that holder and deactivates
    /// m_AwardThing.
    /// </summary>
    public GameObject m_AwardGem;
    public GameObject m_AwardPVPSkill;
    public GameObject m_AwardThing;

    /// <summary>
    /// Nothing to rebuild here; all content is filled per award in FillBaseData.
    /// </summary>
    public override void RebuildWidget()
    {
    }

    /// <summary>
    /// Entry point for showing one award; all label and icon work is delegated to FillBaseData.
    /// </summary>
    public void OnShowLoginAward(Protocol.AwardInfo award)
    {
        this.Visable(true);
        this.FillBaseData(award);
    }

    private void FillBaseData(Protocol.AwardInfo awardInfo)
    {
        // Places the panel at a fixed local offset every time it is filled, wherever it was
        // spawned.
        base.gameObject.transform.localPosition = new Vector3(130f, -34f, 0f);
        Protocol.ENMAWARDCONTENTTYPE contentType;
        SSRes.THINGTYPE thingType;
        int count;
        // Returns the icon sprite name, or null when the award can't be resolved, and through out
        // parameters the count, content type and thing type; the count is not used in this method.
        string awardTypeAndCount = ssUtil.GetAwardTypeAndCount(awardInfo, out count, out contentType, out thingType);
        // Default icon is the one under m_AwardThing; the skill-fragment, jewel and material
        // branches rebind this variable to another holder's Icon child, so later writes in that
        // branch go to that sprite instead.
        UISprite icon = this.m_AwardThing.transform.FindChild("Icon").GetComponent<UISprite>();
        // Fallback description key, kept only when no branch below assigns one, for example an
        // item whose thing type matches none of the cases.
        string text = string.Format("UnkonwLoginAward", new object[0]);
        // Both alternative holders start hidden on each fill; only the skill-fragment, jewel and
        // material branches turn one of them back on.
        this.m_AwardPVPSkill.SetActiveRecursively(false);
        this.m_AwardGem.SetActiveRecursively(false);
        if (awardTypeAndCount != null)
        {
            switch (contentType)
            {
                case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_ITEM:
                {
                    SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(awardInfo.stContent.stItemValue.dwItemID);
                    // Name key is built from the item ID, so ID 1203 gives Thing_Name_1203; the
                    // jewel and material branches replace this name with their own key.
                    string key = "Thing_Name_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                    this.m_AwardName.text = Localization.instance.Get(key);
                    switch (thingType)
                    {
                        case SSRes.THINGTYPE.THING:
                        {
                            // Skill fragments are THING items, but they are shown in the PVP-skill
                            // holder with the PVP-skill atlas instead of the thing holder.
                            if (irPVPSkillData.IsSkillFrag(awardInfo.stContent.stItemValue.dwItemID))
                            {
                                this.m_AwardThing.SetActiveRecursively(false);
                                this.m_AwardPVPSkill.SetActiveRecursively(true);
                                icon = this.m_AwardPVPSkill.transform.FindChild("Icon").GetComponent<UISprite>();
                                icon.atlas = this.m_AtlasPVPSkill;
                            }
                            else
                            {
                                icon.atlas = this.m_AtlasThing;
                            }
                            // Both sub-cases share the TT_VIRTUAL_ description key.
                            text = "TT_VIRTUAL_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            // MakePixelPerfect sets the sprite to its native size, but this case
                            // then overwrites the scale with a fixed 42 by 42; the other cases
                            // multiply the native size instead.
                            icon.transform.localScale = new Vector3(42f, 42f, 1f);
                            break;
                        }
                        case SSRes.THINGTYPE.CONSUME:
                        {
                            text = "TT_ITEM_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.atlas = this.m_AtlasThing;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            // Scales the native size left by MakePixelPerfect, so a 100 by 80
                            // sprite becomes 40 by 32; the cases below follow the same pattern
                            // with their own factor.
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.4f, 0.4f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.RACER:
                        {
                            text = "TT_RACER_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.atlas = this.m_AtlasRacer;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.VEHICLE:
                        {
                            text = "TT_VEHICLE_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.atlas = this.m_AtlasCar;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.8f, 0.8f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.WEAPON:
                        {
                            text = "TT_PLAYER_WEAPON_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            // Weapons share the car atlas with vehicles but are shown at half
                            // their native size instead of 0.8.
                            icon.atlas = this.m_AtlasCar;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.5f, 0.5f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.GEM_SHOP:
                        {
                            text = "TT_OUTSIDE_GAME_ITEM_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.atlas = this.m_AtlasGem;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.JEWEL:
                        {
                            // Jewels and both material types use the gem holder and the gem atlas,
                            // with their own name key in place of the Thing_Name_ key set above;
                            // their frame colour is applied after the description.
                            text = "TT_JEWEL_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            string key2 = "TT_JEWEL_Name_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            this.m_AwardName.text = Localization.instance.Get(key2);
                            this.m_AwardGem.SetActiveRecursively(true);
                            this.m_AwardThing.SetActiveRecursively(false);
                            icon = this.m_AwardGem.transform.FindChild("Icon").GetComponent<UISprite>();
                            icon.atlas = this.m_AtlasGem;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.ADVANCE_MATERIAL:
                        {
                            text = "TT_ADVANCE_MATERIAL_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            string key2 = "TT_ADVANCE_MATERIAL_Name_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            this.m_AwardName.text = Localization.instance.Get(key2);
                            this.m_AwardGem.SetActiveRecursively(true);
                            this.m_AwardThing.SetActiveRecursively(false);
                            icon = this.m_AwardGem.transform.FindChild("Icon").GetComponent<UISprite>();
                            icon.atlas = this.m_AtlasGem;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.EXP_MATERIAL:
                        {
                            text = "TT_EXP_MATERIAL_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            string key2 = "TT_EXP_MATERIAL_Name_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            this.m_AwardName.text = Localization.instance.Get(key2);
                            this.m_AwardGem.SetActiveRecursively(true);
                            this.m_AwardThing.SetActiveRecursively(false);
                            icon = this.m_AwardGem.transform.FindChild("Icon").GetComponent<UISprite>();
                            icon.atlas = this.m_AtlasGem;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.FIRESEED_FRAG_ITEM:
                        {
                            // Fire-seed keys use the II_ prefix rather than TT_, and a factor of 1
                            // leaves the pixel-perfect size unchanged.
                            text = "II_FIRESEED_FRAG_ITEM_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.atlas = this.m_AtlasFireSeed;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), icon.transform.localScale);
                            break;
                        }
                        case SSRes.THINGTYPE.FIRESEED_ITEM:
                        {
                            text = "II_FIRESEED_ITEM_" + awardInfo.stContent.stItemValue.dwItemID.ToString();
                            icon.atlas = this.m_AtlasFireSeed;
                            icon.spriteName = awardTypeAndCount;
                            icon.MakePixelPerfect();
                            icon.transform.localScale = Vector3.Scale(new Vector3(1f, 1f, 1f), icon.transform.localScale);
                            break;
                        }
                    }
                    break;
                }
                // Non-item contents all use the thing atlas at 0.6 scale and differ only in their
                // fixed description and name keys.
                case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_GOLD:
                {
                    icon.atlas = this.m_AtlasThing;
                    icon.spriteName = awardTypeAndCount;
                    icon.MakePixelPerfect();
                    icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                    text = "EACT_GOLD_LoginAward";
                    this.m_AwardName.text = Localization.instance.Get("EACT_GOLD_AwardName");
                    break;
                }
                case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_SPEED:
                {
                    icon.atlas = this.m_AtlasThing;
                    icon.spriteName = awardTypeAndCount;
                    icon.MakePixelPerfect();
                    icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                    text = "EACT_TIRE_LoginAward";
                    this.m_AwardName.text = Localization.instance.Get("EACT_TIRE_AwardName");
                    break;
                }
                case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_CUPITEM:
                {
                    icon.atlas = this.m_AtlasThing;
                    icon.spriteName = awardTypeAndCount;
                    icon.MakePixelPerfect();
                    icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                    text = "EACT_TROPHY_LoginAward";
                    this.m_AwardName.text = Localization.instance.Get("EACT_TROPHY_AwardName");
                    break;
                }
                case Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_EXP:
                {
                    icon.atlas = this.m_AtlasThing;
                    icon.spriteName = awardTypeAndCount;
                    icon.MakePixelPerfect();
                    icon.transform.localScale = Vector3.Scale(new Vector3(0.6f, 0.6f, 1f), icon.transform.localScale);
                    text = "EACT_EXP_LoginAward";
                    this.m_AwardName.text = Localization.instance.Get("EACT_EXP_AwardName");
                    break;
                }
                // Any other content type gets the unknown texts but still shows the returned
                // sprite, at 0.3 scale.
                default:
                {
                    text = "Unkown_LoginAward";
                    icon.atlas = this.m_AtlasThing;
                    icon.spriteName = awardTypeAndCount;
                    icon.MakePixelPerfect();
                    icon.transform.localScale = Vector3.Scale(new Vector3(0.3f, 0.3f, 1f), icon.transform.localScale);
                    this.m_AwardName.text = Localization.instance.Get("Unkown_AwardName");
                    break;
                }
            }
        }
        else
        {
            // With no sprite name the icon is not touched, and only the unknown texts are set.
            text = "Unkown_LoginAward";
            this.m_AwardName.text = Localization.instance.Get("Unkown_AwardName");
        }
        // This is the only place the description is written; the chosen key is looked up, not
        // shown as raw text.
        this.m_AwardDec.text = Localization.instance.Get(text);
        // Frame colouring runs only for resolved awards and only after the labels are set; it
        // targets m_AwardGem, the holder the jewel and material branches activated.
        if (awardTypeAndCount != null)
        {
            switch (thingType)
            {
                case SSRes.THINGTYPE.JEWEL:
                {
                    // Jewels take the frame value from the item's iExtraPara1, narrowed to a byte.
                    MenuLoginAward.SetFrameworkColor(this.m_AwardGem.transform, (byte)awardInfo.stContent.stItemValue.iExtraPara1);
                    break;
                }
                case SSRes.THINGTYPE.ADVANCE_MATERIAL:
                case SSRes.THINGTYPE.EXP_MATERIAL:
                {
                    // Materials take the frame value from GemsDataManager's quality for the item
                    // ID instead.
                    byte resourceQuality = GemsDataManager.Instance.GetResourceQuality(awardInfo.stContent.stItemValue.dwItemID);
                    MenuLoginAward.SetFrameworkColor(this.m_AwardGem.transform, resourceQuality);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Destroys the whole panel object rather than hiding it with Visable(false).
    /// </summary>
    public void OnClose()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
