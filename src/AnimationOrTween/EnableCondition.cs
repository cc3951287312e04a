/*
 * Whether to enable the target before playing: DoNothing 0, EnableThenPlay 1.
 */
namespace AnimationOrTween
{
	using UnityEngine;

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay
	}
}
