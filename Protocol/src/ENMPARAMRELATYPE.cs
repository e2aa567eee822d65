namespace Protocol
{
/// <summary>Protocol enum ENMPARAMRELATYPE.</summary>
public enum ENMPARAMRELATYPE
{
	ENMPARARELATYPE_LESSEQUAL = 0,
	GT = 1,
}
}
