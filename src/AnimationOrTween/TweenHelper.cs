using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Possible directions that the tween can play in.
	/// </summary>

	public enum Direction
	{
		Reverse 	= -1,
		Toggle 	= 0,
		Forward 	= 1,
	}

	/// <summary>
	/// The reason why the animation was disabled.
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,	// Will be disabled if the animation gets played in reverse
		DoNotDisable = 0,		// No disable condition -- will activate the opposite gameObject
		DisableAfterForward = 1		// Will be disabled if the animation gets played forward
	}

	public enum EnableCondition
	{
		DoNothing = 0, 			// No enable condition -- do nothing
		EnableThenPlay = 1 			// Enable the gameObject, then play the animation
	}

	/// <summary>
	/// The condition that triggers the tween.
	/// </summary>

	public enum Trigger
	{
		OnClick = 0,
		OnHover = 1,
		OnPress = 2,

		OnHoverTrue = 3,
		OnHoverFalse = 4,

		OnPressTrue = 5,
		OnPressFalse = 6,

		OnActivate = 7,
		OnActivateTrue = 8,
		OnActivateFalse = 9,

		OnDoubleClick = 10,

		OnSelect = 11,
		OnSelectTrue = 12,
		OnSelectFalse = 13,
	}
}
