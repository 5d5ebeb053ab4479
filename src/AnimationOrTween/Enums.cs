namespace AnimationOrTween
{
	/// <summary>
	/// The event that starts the animation.
	/// </summary>

	public enum Trigger
	{
		OnClick,            // Hover + click
		OnHover,            // Hover
		OnPress,            // Press
		OnHoverTrue,        // Forward = hover, Reverse = none
		OnHoverFalse,       // Forward = none, Reverse = hover
		OnPressTrue,        // Forward = press, Reverse = none
		OnPressFalse,       // Forward = none, Reverse = press
		OnActivate,         // Toggle = under last touch, or just under mouse
		OnActivateTrue,     // Forward = under touch, Reverse = none
		OnActivateFalse,    // Forward = none, Reverse = under touch
		OnDoubleClick,      // Hover + double-click
		OnSelect,           // Attached collider is selected
		OnSelectTrue,		// Forward = selected, Reverse = none
		OnSelectFalse,		// Forward = none, Reverse = selected
	}

	/// <summary>
	/// Whether the target gets disabled after playing in reverse, after playing forward, or not at all.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Values share Direction's signs: -1 matches Reverse, 1 matches Forward, and 0 means
		/// neither direction disables.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	/// <summary>
	/// The action taken when this animation is enabled and the animation about to play is currently disabled
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is 0, so a field of this type that is never set defaults to it.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}

	/// <summary>
	/// Whether the animation will play forwards or in reverse.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Toggle sits at 0 between the signed directions, so negating Forward gives Reverse and
		/// Toggle stays 0.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
