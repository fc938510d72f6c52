/*
 * Names the input events that can start an animation; the members carry implicit values from 0
 * upward in the listed order.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What triggers the animation?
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
