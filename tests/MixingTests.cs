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
	public void TwoPicksFillTheMixingBucketAndSetOffTheCelebration()
	{
		var m = Mixing();
		Assert.True(Printed("sound walking"));
		Host.Run(0.5f);
		Assert.True(m.peppaAnimationsObject.transform.position.x < 0);
		var dropper = m.pipetka.transform.position;
		Tap(m.arrayBucketsObject[0].transform.position);
		Assert.Equal(dropper, m.pipetka.transform.position);
		Host.Run(1.5f);
		Assert.Equal(1.5f, m.peppaAnimationsObject.transform.position.x, 3);
		Tap(m.arrayBucketsObject[0].transform.position);
		Host.Run(2.5f);
		Tap(m.arrayBucketsObject[1].transform.position);
		Host.Run(0.2f);
		Tap(m.arrayBucketsObject[2].transform.position);
		Host.Run(6);
		Assert.Equal(Paint(m.arrayBucketsColor[0]), Paint(m.colorGeneralBucket1));
		Assert.Equal(Paint(m.arrayBucketsColor[1]), Paint(m.colorGeneralBucket2));
		Assert.Equal(4, Host.Objects.Count(g => g.name == "mixing effect" && g.activeInHierarchy));

		dropper = m.pipetka.transform.position;
		Tap(m.arrayBucketsObject[3].transform.position);
		Host.Run(1);
		Assert.Equal(dropper, m.pipetka.transform.position);
	}

	[Fact]
	public void TheTargetIsTheRoundedOpaqueMixOfTheLevelsPair()
	{
		var m = Mixing();
		var level = m.arrayLevelStrct[m.level];
		level.colorBuckets[level.color1] = new Color32(255, 0, 10, 255);
		level.colorBuckets[level.color2] = new Color32(0, 255, 15, 0);
		Tap(-5.8f, 3.1f);
		Tap(4.5f, 0);
		Assert.Equal(new Color32(128, 128, 12, 255), Paint(m.colorPepaBucket));
	}
}
