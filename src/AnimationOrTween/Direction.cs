using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Which direction should the animation play?
	/// </summary>
	
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
