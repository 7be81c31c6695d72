/*
 * Checks settings, ads and rating across screens and restarts. Taps at fixed screen points drive
 * the game, lines printed by the host record sounds, music and opened links, and
 * Host.NewWorld(prefs) starts again with the saved prefs. The tests cover the music and sound
 * toggles, banner and interstitial timing, and the rate dialog.
 */
using System.Linq;
using com.adlibr.admobadlib;
using UnityEngine;
using Xunit;

public class SettingsTests : World
{
	static string Sprite(string name) => Find(name).GetComponent<SpriteRenderer>().sprite.name;

	[Fact]
	public void SoundAndMusicSettingsApplyAtOnceOnEveryScreenAndLastToTheNextStart()
	{
		Menu();
		// (5.8, 3.1) is the music toggle and (4.8, 3.1) the sound toggle, both on the menu and on
		// game screens.
		Tap(5.8f, 3.1f);
		Assert.True(Printed("music stops menu music"));
		Assert.Equal("music off", Sprite("music"));
		Tap(4.8f, 3.1f);
		Assert.Equal("sounds off", Sprite("sounds"));
		Host.Printed.Clear();
		Tap(-4.5f, 0);
		Host.Run(4);
		Assert.Equal("music off", Sprite("music"));
		Assert.Equal("sounds off", Sprite("sounds"));
		// On the dots screen the saved settings hold, so no sound plays and no music starts;
		// turning music on there starts the dots loop.
		Assert.DoesNotContain(Host.Printed, l => l.StartsWith("sound ") || l.StartsWith("music plays"));
		Tap(5.8f, 3.1f);
		Assert.True(Printed("music plays dots music (loop)"));

		// After a restart, sounds stay off but music is on, since it was last turned on.
		Host.NewWorld(prefs);
		Menu();
		Assert.Equal("sounds off", Sprite("sounds"));
		Assert.Equal("music", Sprite("music"));
		Assert.False(Printed("sound bull"));
		Assert.True(Printed("music plays menu music (loop)"));
	}

	static void ClearCards()
	{
		while (true)
		{
			// Clears the cards pair by pair, as in the cards tests, until no active card remains.
			var cards = Host.Objects.Where(g => g.name == "card" && g.activeInHierarchy).Select(g => g.GetComponent<CarteElement>()).ToArray();
			if (cards.Length == 0)
				break;
			Tap(cards[0].transform.position);
			Host.Run(0.6f);
			Tap(cards.First(c => c != cards[0] && c.Indecator == cards[0].Indecator).transform.position);
			Host.Run(1);
		}
	}

	[Fact]
	public void BannerFollowsTheScreensAndAFinishedRoundShowsAnInterstitialFirstThenOnlyAfter90Seconds()
	{
		Menu();
		var ads = AdmobAd.Instance();
		Assert.True(ads.BannerShown);
		Tap(-4.5f, 0);
		Assert.False(ads.BannerShown);
		Assert.True(ads.InterstitialLoaded);
		Tap(-5.8f, 3.1f);
		Assert.True(ads.BannerShown);

		Tap(-1.5f, 0);
		Host.Run(3);
		ClearCards();
		// The first finished round shows an interstitial and a round five seconds later does not.
		// After 91 more seconds, the 90-second gap has passed and the next round shows one.
		Assert.Equal(1, ads.InterstitialsShown);
		Host.Run(5);
		ClearCards();
		Assert.Equal(1, ads.InterstitialsShown);
		Host.Run(91);
		ClearCards();
		Assert.Equal(2, ads.InterstitialsShown);
	}

	[Fact]
	public void RateNowStopsTheAskingForGoodRateLaterAsksAgain()
	{
		Menu();
		Tap(4.8f, -3);
		Assert.True(Printed("open market://details?id=com.examplestudio.coloring4in1"));
		Tap(5.8f, -3);
		Assert.True(Printed("open market://search?q=pub:Example+Studio+Games"));

		var rate = RateMeDialog.Instance;
		// RateLater and GoToRate close the dialog, but it opens again on the next AskRate. RateNow
		// opens the details link and disables the dialog, which stays off after a restart.
		rate.AskRate();
		Assert.True(rate.dialog.activeSelf);
		rate.RateLater();
		Assert.False(rate.dialog.activeSelf);
		rate.AskRate();
		rate.GoToRate();
		Assert.False(rate.dialog.activeSelf);
		rate.AskRate();
		Assert.True(rate.dialog.activeSelf);
		Host.Printed.Clear();
		rate.RateNow();
		Assert.True(Printed("open market://details?id=com.examplestudio.coloring4in1"));
		Assert.False(rate.IsEnabled());
		rate.AskRate();
		Assert.False(rate.dialog.activeSelf);

		Host.NewWorld(prefs);
		Menu();
		RateMeDialog.Instance.AskRate();
		Assert.False(RateMeDialog.Instance.dialog.activeSelf);
	}
}
