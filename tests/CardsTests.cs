/*
 * Drives the memory-card game from the menu with taps and host time. Dealt cards are the active
 * objects named card, pairs share an Indecator, and a card's y rotation is 180 while shown and 0
 * once turned back. The tests cover the opening preview, clearing a level pair by pair, a
 * mismatch, a refused third tap and a lone card.
 */
using System.Linq;
using com.adlibr.admobadlib;
using UnityEngine;
using Xunit;

public class CardsTests : World
{
	static Carte Cards()
	{
		// The cards screen opens from a menu tap at (-1.5, 0).
		Menu();
		Tap(-1.5f, 0);
		return Carte.Instance;
	}

	static CarteElement[] Dealt() =>
		Host.Objects.Where(g => g.name == "card" && g.activeInHierarchy).Select(g => g.GetComponent<CarteElement>()).ToArray();

	static CarteElement Pair(CarteElement card) => Dealt().First(c => c != card && c.Indecator == card.Indecator);

	static float Turn(CarteElement card) => card.transform.localEulerAngles.y;

	[Fact]
	public void ClearingALevelPairByPairBringsTheNextLevelsGrid()
	{
		var cards = Cards();
		Host.Run(1);
		Assert.Equal(4, Dealt().Length);
		Assert.All(Dealt(), c => Assert.Equal(180, Turn(c)));
		// A tap during the opening preview leaves the card inactive, and about 2.8 seconds in,
		// every card has been turned back to 0.
		Tap(Dealt()[0].transform.position);
		Host.Run(0.6f);
		Assert.False(Dealt()[0].Active);
		Host.Run(1.2f);
		Assert.All(Dealt(), c => Assert.Equal(0, Turn(c)));

		// Each pass taps a card, waits for it to turn, taps its pair and waits. The matched card
		// is destroyed, so the loop ends once none are dealt.
		while (Dealt().Length > 0)
		{
			var card = Dealt()[0];
			Tap(card.transform.position);
			Host.Run(0.6f);
			Tap(Pair(card).transform.position);
			Host.Run(1);
			Assert.False(card);
		}
		Assert.True(Printed("sound finish"));
		Assert.True(Printed("music stops cards music"));
		Assert.Equal(1, AdmobAd.Instance().InterstitialsShown);
		// Level 0 deals four cards. Level 1 deals six, in three pairs that each share one image.
		Assert.Equal(1, cards.level);
		Host.Run(2);
		Assert.Equal(6, Dealt().Length);
		Assert.Equal(3, Dealt().GroupBy(c => c.Indecator).Count(g => g.Count() == 2 && g.Select(c => c.Image).Distinct().Count() == 1));
	}

	[Fact]
	public void AMismatchTurnsBothBackAThirdCardIsRefusedAndALoneCardTurnsBack()
	{
		Cards();
		Host.Run(3);
		var a = Dealt()[0];
		var b = Dealt().First(c => c.Indecator != a.Indecator);
		Tap(a.transform.position);
		Host.Run(0.6f);
		Tap(b.transform.position);
		// The third tap comes 0.2 seconds after the mismatch, while both cards are still shown,
		// and is refused, so Pair(a) stays at 0.
		Host.Run(0.2f);
		Tap(Pair(a).transform.position);
		Host.Run(0.4f);
		Assert.Equal(0, Turn(Pair(a)));
		Host.Run(1);
		Assert.Equal(0, Turn(a));
		Assert.Equal(0, Turn(b));
		Assert.False(a.Active || b.Active);

		Tap(a.transform.position);
		Host.Run(0.6f);
		Tap(Pair(a).transform.position);
		Host.Run(1);
		Assert.False(a);
		Assert.Equal(2, Dealt().Length);

		// With one pair left, tapping b alone shows it, and a second tap on b turns it back and
		// leaves it inactive.
		Tap(b.transform.position);
		Host.Run(0.6f);
		Assert.Equal(180, Turn(b));
		Tap(b.transform.position);
		Host.Run(0.6f);
		Assert.Equal(0, Turn(b));
		Assert.False(b.Active);
	}
}
