namespace Protocol
{
/// <summary>Item-effect id of a relay-mode statistics entry (ItemEffectInfo.dwItemID); 0 is the plain RCar combo.</summary>
public enum ENMRMITEMEFFECTINFO
{
	ENM_RM_ITEM_EFFECT_RCAR_COMBO_SCORE_CRIT = 1,
	ENM_RM_ITEM_EFFECT_LASER = 2,
}
}
