/*
 * Enumerations for bidirectional text: Arabic joining types, Unicode bidi character classes and
 * the directional override state.
 */
namespace NBidi
{
	public enum ArabicShapeJoiningType
	{
		R,
		L,
		D,
		C,
		U,
		T,
	}

	public enum BidiCharacterType
	{
		L,
		LRE,
		LRO,
		R,
		AL,
		RLE,
		RLO,
		PDF,
		EN,
		ES,
		ET,
		AN,
		CS,
		NSM,
		BN,
		B,
		S,
		WS,
		ON,
	}

	public enum DirectionalOverrideStatus
	{
		Neutral,
		RTL,
		LTR,
	}
}
