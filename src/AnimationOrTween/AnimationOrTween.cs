namespace AnimationOrTween
{
	/// <summary>
	/// Used by some animations to specify whether it should play forward or reverse.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values match a playback sign; Toggle means flip the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// What to do when a tween finishes
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values line up with Direction, so a tween disables when it finishes in the matching
		/// direction.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// What to do when
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Trigger
	/// </summary>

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
