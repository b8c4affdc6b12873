using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What input makes a tweener or animation play.
	/// </summary>
	public enum Trigger
	{
		OnClick,		// Same as OnMouseUp over the collider
		OnHover,		// Same as OnHover(true/false) over the collider
		OnPress,		// Same as OnPress(true/false) over the collider
		OnHoverTrue,	// Same as OnHover(true) over the collider
		OnHoverFalse,	// Same as OnHover(false) over the collider
		OnPressTrue,	// Same as OnPress(true) over the collider
		OnPressFalse,	// Same as OnPress(false) over the collider
		OnActivate,		// Same as OnActivate(true/false) on the linked trigger
		OnActivateTrue,	// Same as OnActivate(true) on the linked trigger
		OnActivateFalse,// Same as OnActivate(false) on the linked trigger
		OnDoubleClick,	// Same as OnDoubleClick() over the collider
		OnSelect,		// Same as OnSelect(true/false) over the collider
		OnSelectTrue,	// Same as OnSelect(true) over the collider
		OnSelectFalse,	// Same as OnSelect(false) over the collider
	}

	// Used by Animation and TweenAnimation
	public enum Direction
	{
		/// <summary>
		/// Direction of play; Toggle flips the current direction.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	// UI elements can be disabled after the animation is done if they were faded out. This is a nice optimization.
	public enum DisableCondition
	{
		/// <summary>
		/// Whether the game object is switched off once the animation finishes.
		/// </summary>
		DisableAfterReverse = -1,	// Disables the game object when the animation is played in reverse (Default)
		DoNotDisable = 0,			// This setting is only useful if you have a Tween on the same object, and want it to remain active.
		DisableAfterForward = 1,	// Disables the game object after the animation is done playing
	}

	// What will happens if the animation is told to play in the forward direction, but the game object is disabled
	public enum EnableCondition
	{
		/// <summary>
		/// What happens when a forward play is asked for on an inactive game object.
		/// </summary>
		DoNothing = 0,		// If the game object is not active, nothing will be done
		EnableThenPlay = 1,	// Game object's will be activated when the animation is played
	}
}
