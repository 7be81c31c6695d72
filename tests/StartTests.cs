/*
 * Checks that the splash gives way to the menu at about two seconds, and that each play button
 * opens its screen, which a top-left tap closes again.
 */
using UnityEngine;
using Xunit;

public class StartTests : World
{
	[Fact]
	public void SplashThenMenuAndEachPlayButtonOpensItsGameAndMenuReturns()
	{
		GameScene.Load();
		Host.Run(1.9f);
		Assert.NotNull(Find("splash logo"));
		// Together with the 1.9 seconds above, this puts the splash's end near two seconds.
		Host.Run(0.2f);
		Assert.Null(Find("splash logo"));
		Assert.NotNull(Find("play dots"));
		Assert.True(Printed("music plays menu music (loop)"));
		Assert.True(Printed("sound bull"));

		// Pairs each button's x position with the screen it opens.
		foreach (var (x, screen) in new[] { (-4.5f, "Dots"), (-1.5f, "Cards"), (1.5f, "Colouring"), (4.5f, "Mixing") })
		{
			Tap(x, 0);
			Assert.NotNull(Find(screen));
			Assert.Null(Find("Menu"));
			Host.Run(1);
			Tap(-5.8f, 3.1f);
			Assert.Null(Find(screen));
			Assert.NotNull(Find("play dots"));
		}
	}
}
