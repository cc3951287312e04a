/*
 * When to disable after playing: -1 after reverse, 0 never, 1 after forward.
 */
namespace AnimationOrTween
{
	using UnityEngine;
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable,
		DisableAfterForward
	}
}
