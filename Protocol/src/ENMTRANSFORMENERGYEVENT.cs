namespace Protocol
{
/// <summary>Protocol enum ENMTRANSFORMENERGYEVENT: what fills a T car's transform energy (ssPlayerVehicle.AddTransformEnergy,
/// GameDataStaticMgr's eight-slot tally). AddTransformEnergy prices the combo, destroy, coin and time events under one
/// spelling; the racer combo, ssScoreMgr's destroy and coin pickup and the per-frame call pass them under another,
/// written as that member, listed after it, and sharing its number.</summary>
public enum ENMTRANSFORMENERGYEVENT
{
	ENMBEATNPCEVENT = 1,
	ENMTRANSFORMENERGYEVENT_RACERSKILL = ENMBEATNPCEVENT,
	ENMDESTROYPROPEVENT = 2,
	DESTROY_CAR = ENMDESTROYPROPEVENT,
	ENMPICKGOLDEVENT = 3,
	PICK_COIN = ENMPICKGOLDEVENT,
	ENMTIMEEVENT = 4,
	ENMTRANSFORMENERGY_TIME = ENMTIMEEVENT,
	ENM_TRANSF_BOUT_REDUCE = 7,
}
}
