namespace Protocol
{
/// <summary>Protocol enum ENMDRIFTSTATIONTYPE (dwStationCfg.m_StationType, sent as a drift round's bRoundSubType): the drift world's
/// normal and elite stations, 0 and 1 as the classic stations' bStationType. dwStationCfg reads the two kinds under the
/// ENM_DRIFTSTATION_ spellings; the level select, the task and accomplishment jumps that open it, the material finder and
/// the progress checks set or pass them under their own spellings (the first jump of a pair and the story progress are
/// normal, the second jump and the car exchange item elite). Those are written as that member and share its number.</summary>
public enum ENMDRIFTSTATIONTYPE
{
	ENM_DRIFTSTATION_NORMAL = 0,
	ENM_DSTATIONTYPE_COMMON = ENM_DRIFTSTATION_NORMAL,
	ENMDRIFTSTATIONTYPE_NORMAL = ENM_DRIFTSTATION_NORMAL,
	ENMDRIFTSTATIONTYPE_COMMON = ENM_DRIFTSTATION_NORMAL,
	ENMDRIFTSTATIONTYPE_CLASSLEVEL = ENM_DRIFTSTATION_NORMAL,
	ENM_DriftStationType_Level = ENM_DRIFTSTATION_NORMAL,
	ENM_DRIFTSTATIONTYPE_TRAINING = ENM_DRIFTSTATION_NORMAL,
	ENM_DRIFTSTATION_ELITE = 1,
	ENM_DSTATIONTYPE_ELITE = ENM_DRIFTSTATION_ELITE,
	ENMDRIFTSTATIONTYPE_ELITE = ENM_DRIFTSTATION_ELITE,
	ENMDRIFTSTATIONTYPE_ELITELEVEL = ENM_DRIFTSTATION_ELITE,
	ENM_DRIFTSTATIONTYPE_COMPETITION = ENM_DRIFTSTATION_ELITE,
	ENMDRIFTSTATIONTYPE_MONTH_CARD = ENM_DRIFTSTATION_ELITE,
}
}
