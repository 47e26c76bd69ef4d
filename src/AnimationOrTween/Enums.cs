namespace AnimationOrTween
{
	/// <summary>
	/// Tween play direction.
	/// </summary>

	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	/// <summary>
	/// State in which the tweens should be put on Play()
	/// </summary>
	
	public enum EnableCondition
	{
		DoNothing = 0,

		EnableThenPlay = 1,

		/// <summary>
		/// If disabled, tweening won't work -- so this option will allow it to work anyway.
		/// </summary>


		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// When to disable after playing the tween
	/// </summary>
	
	public enum DisableCondition
	{
		/// <summary>
		/// DisableAfterForward and DisableAfterReverse use the same 1 and -1 as Direction.
		/// </summary>
		DoNotDisable = 0,
		DisableAfterForward = 1,
		DisableAfterReverse = -1,
	}

	/// <summary>
	/// Determines what triggers the tween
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
