/*
 * Enumerations shared by animation and tween code: the play direction, when to enable or disable a
 * target around playback, and which input event starts playback.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		/// <summary>
		/// Reverse, Toggle and Forward are -1, 0 and 1, so casting a Direction to int gives a
		/// signed direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1/0/1 scheme as Direction: -1 pairs with reverse and 1 with forward.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
