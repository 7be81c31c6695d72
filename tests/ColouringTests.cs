/*
 * Plays the colouring game with taps: a part is painted by tapping a swatch in arrayObjectColor
 * and then the part. The right swatch for part i is arrayColorNum[i] of the current level. The
 * tests check that finishing needs every part in its right colour, that a wrong colour or swatch
 * 6, the eraser, which leaves a part white, holds it back, and how the help button shows colours
 * and pulses.
 */
using System.Linq;
using com.adlibr.admobadlib;
using UnityEngine;
using Xunit;

public class ColouringTests : World
{
	static Coloring Colouring(float wait = 2.5f)
	{
		Menu();
		Tap(1.5f, 0);
		Host.Run(wait);
		return Coloring.Instance;
	}

	/// <summary>
	/// For each sprite of the level's picture, in order, finds the single active Element object
	/// that uses it, so index i lines up with arrayColorNum[i]. Single throws if a sprite is on no
	/// object or on several.
	/// </summary>
	static GameObject[] Parts(Coloring c) => Enumerable.Range(0, c.arrayPepaElements[c.level].arraySpriteElements.Length)
		.Select(i => Host.Objects.Single(g => g.activeInHierarchy && g.GetComponent<Element>() != null
			&& g.GetComponent<SpriteRenderer>().sprite == c.arrayPepaElements[c.level].arraySpriteElements[i])).ToArray();

	/// <summary>
	/// Looks up the part's right swatch in the level's colour panel as a Color32.
	/// </summary>
	static Color32 Right(Coloring c, int part) => c.arrayColorPanel[c.level].arrayColorPanel[RightSwatch(c, part)];

	static void Paint(Coloring c, GameObject part, int swatch)
	{
		Tap(c.arrayObjectColor[swatch].transform.position);
		Tap(part.transform.position);
	}

	static int RightSwatch(Coloring c, int part) => c.arrayPepaElements[c.level].arrayColorNum[part];

	[Fact]
	public void PaintingEveryPartRightBringsTheNextPicture()
	{
		var c = Colouring();
		int level = c.level;
		var parts = Parts(c);
		var right = Right(c, 0);
		Assert.All(parts, p => Assert.Equal(Color.white, p.GetComponent<SpriteRenderer>().color));
		for (int i = 0; i < parts.Length; i++)
			Paint(c, parts[i], RightSwatch(c, i));
		Assert.Equal(right, (Color32)parts[0].GetComponent<SpriteRenderer>().color);
		Assert.True(Printed("sound finish"));
		// Once the picture is finished, help and the parts' colliders are off, so taps no longer
		// reach them.
		Assert.False(c.buttonHelp.GetComponent<BoxCollider2D>().enabled);
		Assert.False(parts[0].GetComponent<PolygonCollider2D>().enabled);
		Assert.Equal(1, AdmobAd.Instance().InterstitialsShown);
		Host.Run(4.2f);
		// The next picture loads after 4.2 seconds. Levels wrap modulo 10, so level 9 goes to 0,
		// and the old parts are destroyed.
		Assert.Equal((level + 1) % 10, c.level);
		Assert.False(parts[0]);
		Assert.Equal(c.arrayPepaElements[c.level].arraySpriteElements.Length, Parts(c).Length);
	}

	[Fact]
	public void AWrongColourOrTheEraserDoesNotFinish()
	{
		var c = Colouring();
		var parts = Parts(c);
		for (int i = 1; i < parts.Length; i++)
			Paint(c, parts[i], RightSwatch(c, i));
		// (right + 1) % 6 always gives a different swatch from 0 to 5; for example, a right swatch
		// of 5 gives 0.
		Paint(c, parts[0], (RightSwatch(c, 0) + 1) % 6);
		Paint(c, parts[1], 6);
		Assert.Equal(Color.white, parts[1].GetComponent<SpriteRenderer>().color);
		Paint(c, parts[0], RightSwatch(c, 0));
		Assert.False(Printed("sound finish"));
		Paint(c, parts[1], RightSwatch(c, 1));
		Assert.True(Printed("sound finish"));
	}

	[Fact]
	public void HelpShowsTheRightColoursOnlyWhileHeldAndPulsesWhenIdle()
	{
		var c = Colouring(0.5f);
		var parts = Parts(c);
		// A tap on help shows part 0's right colour for a moment. After two seconds, the wrong
		// paint added next is the part's own colour.
		Tap(c.buttonHelp.transform.position);
		Host.Run(0.3f);
		Assert.Equal(Right(c, 0), (Color32)parts[0].GetComponent<SpriteRenderer>().color);
		Host.Run(1.7f);
		Paint(c, parts[0], (RightSwatch(c, 0) + 1) % 6);
		var painted = parts[0].GetComponent<SpriteRenderer>().color;
		// Holding help shows every part's right colour. On release, each part returns to its own
		// colour: the wrong paint on part 0 and white on the unpainted part 1.
		Touch(TouchPhase.Began, c.buttonHelp.transform.position);
		Host.Run(0.5f);
		for (int i = 0; i < parts.Length; i++)
			Assert.Equal(Right(c, i), (Color32)parts[i].GetComponent<SpriteRenderer>().color);
		Touch(TouchPhase.Ended, c.buttonHelp.transform.position);
		Host.Run(0.5f);
		Assert.Equal(painted, parts[0].GetComponent<SpriteRenderer>().color);
		Assert.Equal(Color.white, parts[1].GetComponent<SpriteRenderer>().color);

		// After nine idle seconds, help rests at scale 0.3, and within the next 120 frames a pulse
		// takes it above 0.4.
		Host.Run(9);
		Assert.Equal(0.3f, c.buttonHelp.transform.localScale.x);
		float largest = 0;
		for (int i = 0; i < 120; i++)
		{
			Host.Frame();
			largest = System.Math.Max(largest, c.buttonHelp.transform.localScale.x);
		}
		Assert.True(largest > 0.4f);
	}
}
