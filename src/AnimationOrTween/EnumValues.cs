/*
 * Tween play direction, plus enable and disable conditions keyed by signed direction.
 */
namespace AnimationOrTween
{
	public enum Direction
	{
		Reverse	= -1,
		Toggle	= 0,
		Forward	= 1,
	}

	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}

	public enum DisableCondition
	{
		DisableAfterReverse	= -1,
		DoNotDisable		= 0,
		DisableAfterForward	= 1,
	}
}
