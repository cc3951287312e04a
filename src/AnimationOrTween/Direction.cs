/*
 * Playback direction values: Reverse is -1, Toggle 0 and Forward 1.
 */
namespace AnimationOrTween
{
	using UnityEngine;
	public enum Direction
	{
		Reverse = -1,
		Toggle,
		Forward
	}
}
