/// <summary>
/// Enumerations for track scenery, bend direction, themed track type, coin size, jump target, score
/// item type and seek direction.
/// </summary>
public enum TrackType
{
	track_corner,
	track_desert,
	track_city,
	track_seaside,
	track_tunnel,
	track_forest,
	track_Roof,
	track_bridge,
	/// <summary>
	/// track_count is 8, the number of scenery types declared before it.
	/// </summary>
	track_count,
}

public enum TrackBendDir
{
	None,
	Left,
	Right,
}

public enum ThemeTrackType
{
	E_None = -1,
	E_Land = 0,
	E_Sea = 1,
	E_Land2Sea = 2,
	E_Sea2Land = 3,
	E_LandRandomNpc = 4,
	E_TestLand = 5,
	E_TestSea = 6,
	Count = 7,
	/// <summary>
	/// E_RandNpc aliases E_LandRandomNpc (4); because it comes after Count, Count stays 7.
	/// </summary>
	E_RandNpc = E_LandRandomNpc,
}

public enum ThemeTrackCoinType
{
	None,
	Small,
	Big,
}

public enum TARGETJUMPTYPE
{
	None,
	TargetInclinePlane,
	AwardLevelAccelBand,
}

public enum NPCTOPANNYTYPE
{
	None,
	ScoreItemSmall,
	ScoreItemBig,
}

public enum SEEK_DIR
{
	FRONT,
	BACK,
}
