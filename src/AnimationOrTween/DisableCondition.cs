using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What should trigger the selected object to disable?
	/// </summary>

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
