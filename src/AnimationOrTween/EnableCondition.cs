using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What should trigger the selected object to enable?
	/// </summary>

	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
