/*
 * Plays the colour-mixing game. A level's pair is color1 and color2, two indexes among four
 * buckets; the tests tap buckets in arrayBucketsObject and read colours from their SpriteRenderer.
 * They check that early taps are ignored while the character walks in, that the right pair fills
 * the two general buckets and starts the celebration, that a wrong pair says no, and how the
 * target colour is computed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MixingTests : World
{
	static ColorMixing Mixing()
	{
		Menu();
		Tap(4.5f, 0);
		return ColorMixing.Instance;
	}

	static Color32 Paint(GameObject g) => g.GetComponent<SpriteRenderer>().color;

	[Fact]
	public void TheLevelsPairFillsTheMixingBucketAndSetsOffTheCelebration()
	{
		var m = Mixing();
		var level = m.arrayLevelStrct[m.level];
		Assert.True(Printed("sound walking"));
		Host.Run(0.5f);
		Assert.True(m.peppaAnimationsObject.transform.position.x < 0);
		// At 0.5 seconds the character is still walking in from x below 0, and a bucket tap leaves
		// the dropper where it was.
		var dropper = m.pipetka.transform.position;
		Tap(m.arrayBucketsObject[level.color2].transform.position);
		Assert.Equal(dropper, m.pipetka.transform.position);
		Host.Run(1.5f);
		// By two seconds the character stands at x 1.5.
		Assert.Equal(1.5f, m.peppaAnimationsObject.transform.position.x, 3);
		Tap(m.arrayBucketsObject[level.color2].transform.position);
		Host.Run(2.5f);
		Tap(m.arrayBucketsObject[level.color1].transform.position);
		Host.Run(0.2f);
		// A further tap 0.2 seconds later on another bucket does not change the result: the
		// general buckets end with color2, then color1.
		Tap(m.arrayBucketsObject[(level.color1 + 2) % 4].transform.position);
		Host.Run(6);
		Assert.Equal(Paint(m.arrayBucketsColor[level.color2]), Paint(m.colorGeneralBucket1));
		Assert.Equal(Paint(m.arrayBucketsColor[level.color1]), Paint(m.colorGeneralBucket2));
		Assert.Equal(4, Host.Objects.Count(g => g.name == "mixing effect" && g.activeInHierarchy));
		Assert.False(Printed("sound no"));

		dropper = m.pipetka.transform.position;
		// After the celebration, a tap on another bucket moves nothing.
		Tap(m.arrayBucketsObject[(level.color1 + 3) % 4].transform.position);
		Host.Run(1);
		Assert.Equal(dropper, m.pipetka.transform.position);
	}

	[Fact]
	public void TwoBucketsThatAreNotThePairSayNo()
	{
		var m = Mixing();
		var level = m.arrayLevelStrct[m.level];
		Host.Run(2);
		Tap(m.arrayBucketsObject[level.color1].transform.position);
		Host.Run(2.5f);
		Tap(m.arrayBucketsObject[(level.color2 + 1) % 4].transform.position);
		Host.Run(6);
		Assert.True(Printed("sound no"));
		Assert.DoesNotContain(Host.Objects, g => g.name == "mixing effect" && g.activeInHierarchy);
	}

	[Fact]
	public void TheTargetIsTheRoundedOpaqueMixOfTheLevelsPair()
	{
		var m = Mixing();
		var level = m.arrayLevelStrct[m.level];
		// These colours give an expected target of (128, 128, 12, 255): each channel is the
		// average, so 127.5 and 12.5 become 128 and 12, matching halves rounded to even, and alpha
		// is always 255.
		level.colorBuckets[level.color1] = new Color32(255, 0, 10, 255);
		level.colorBuckets[level.color2] = new Color32(0, 255, 15, 0);
		// Going back to the menu and in again recomputes the target from the edited colours.
		Tap(-5.8f, 3.1f);
		Tap(4.5f, 0);
		Assert.Equal(new Color32(128, 128, 12, 255), Paint(m.colorPepaBucket));
	}
}
