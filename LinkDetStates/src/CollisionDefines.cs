/// <summary>
/// Enumerations for which curve border was hit and how, the outcome of a vehicle collision, and
/// which side or sides were struck.
/// </summary>
public enum NssCurveBoundCollDir
{
	None,
	BorderL,
	BorderR,
}

public enum NssCurveBoundCollType
{
	None,
	CollMin,
	CollMax,
}

public enum NssVehicleCollisionResult
{
	NoCollision,
	AheadCollision,
	FrontSideCollision,
	SideCollision,
	BackCollision,
}

public enum SideCollisionType
{
	ECT_NONE,
	ECT_LEFT,
	ECT_RIGHT,
	ECT_BOTH,
}
