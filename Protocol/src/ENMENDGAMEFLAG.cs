namespace Protocol
{
/// <summary>Protocol enum ENMENDGAMEFLAG: bit numbers of CSResEndGamePara.dwFlag (ssUtil.HasCertainInfo). The end screen's
/// first and second new record are the share screen's all-time and weekly best; the three spellings ssGameWorld ORs
/// into one bit number for a passed stage are the station success bit. Those spellings are written as that member and
/// share its number; the others keep their own.</summary>
public enum ENMENDGAMEFLAG
{
	EM_NEW_BEST_HISTORY = 1,
	NEW_RANK = EM_NEW_BEST_HISTORY,
	EM_NEW_BEST_WEEK = 2,
	ACHIEVEMENT = EM_NEW_BEST_WEEK,
	ENMENDGAMEFLAG_TASK = 5,
	ENTER_NEXT = 7,
	IN_POWER_RAID = 8,
	LOOSE = 9,
	OLD_RANK = 11,
	PVP_WORLDRECORD = 12,
	QQVIP = 13,
	RANK_UP = 14,
	SELF_RECORD = 15,
	STATION_FIRST_SUCCESS = 16,
	STATION_SUCCESS = 17,
	ENMENDGAMEFLAG_GAINED_STAR = STATION_SUCCESS,
	ENMENDGAMEFLAG_RECORD_NEW = STATION_SUCCESS,
	ENMENDGAMEFLAG_WITHIN_TIMECOEFFICIENT_LIMIT = STATION_SUCCESS,
	SUPER_QQVIP = 18,
}
}
