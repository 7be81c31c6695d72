using UnityEngine;

/// <summary>
/// A paint bucket in colour mixing. A touch while the dropper is idle picks its colour.
/// </summary>
public class Bucket : InputBase
{
	public Color32 Color;
	public int Number;

	public override bool OnTouchDown(Vector2 point)
	{
		if (!ColorMixing.Instance.RadioProcess && !ColorMixing.Instance.RadioBuckets && !ColorMixing.Instance.RadioAnimations)
		{
			ColorMixing.Instance.RadioBuckets = true;
			ColorMixing.Instance.ClickToBucket(Color, Number, transform.position);
		}
		return true;
	}
}
