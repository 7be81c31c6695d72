/*
 * Checks two behaviours driven through the test host: a touch goes to the button the test expects
 * to be nearest, and a button acts only when the touch ends on it; ad removal happens only through
 * the store's purchase callback and holds in a new world built from the same prefs. Both the
 * buttons and the ads manager are built with their objects inactive, and are switched on only
 * after their fields are set.
 */
using com.adlibr.admobadlib;
using Ralvoro.Google.Billing;
using UnityEngine;
using Xunit;

public class BuildTests : World
{
	/// <summary>
	/// Builds a button at depth z with a 2x2 collider, one blank one-pixel sprite in all four
	/// sprite slots, and a short click clip. The object stays inactive until these are set, so
	/// Awake and OnEnable see them filled.
	/// </summary>
	static ButtonController Button(ButtonController.Button type, float z)
	{
		var g = new GameObject(type.ToString());
		g.SetActive(false);
		g.transform.position = new Vector3(0, 0, z);
		g.AddComponent<SpriteRenderer>();
		g.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
		var b = g.AddComponent<ButtonController>();
		b.type = type;
		var blank = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
		b.sprites = new[] { blank, blank, blank, blank };
		b.click_sound = AudioClip.Create("click", 1, 1, 44100, false);
		g.SetActive(true);
		return b;
	}

	/// <summary>
	/// Sets the touch, advances one frame, then has the input manager process it, so each phase is
	/// handled in a frame of its own.
	/// </summary>
	static void Routed(TouchPhase phase, float x, float y)
	{
		Host.SetTouch(phase, x, y);
		Host.Frame();
		InputManager.Instance.Process();
	}

	[Fact]
	public void TouchGoesToTheNearestItemAndAButtonFiresOnlyWhenReleasedOnItself()
	{
		new GameObject("camera").AddComponent<Camera>();
		var input = new GameObject("input").AddComponent<InputManager>();
		input.touchInputMask = ~0;
		input.Init();
		Button(ButtonController.Button.ButtonMoreGames, 0);
		// Both buttons cover the touch point. The test expects the button at z -1 to take the
		// touch rather than the one at z 0.
		var rate = Button(ButtonController.Button.ButtonRate, -1);

		Routed(TouchPhase.Began, 0.5f, 0.5f);
		Assert.True(rate.IsFocused());
		Routed(TouchPhase.Ended, 0.5f, 0.5f);
		Assert.True(Printed("open market://details?id=com.examplestudio.coloring4in1"));
		// Releasing on the rate button opens its details link, and the more-games button under it
		// must not fire.
		Assert.DoesNotContain(Host.Printed, l => l.StartsWith("open market://search"));

		Host.Printed.Clear();
		Routed(TouchPhase.Began, 0.5f, 0.5f);
		// Dragging to (3, 3) leaves the 2x2 collider centred on the origin, so focus is lost and
		// releasing there opens nothing.
		Routed(TouchPhase.Moved, 3, 3);
		Routed(TouchPhase.Ended, 3, 3);
		Assert.False(rate.IsFocused());
		Assert.DoesNotContain(Host.Printed, l => l.StartsWith("open"));
	}

	static ManagerGoogle Ads()
	{
		var g = new GameObject("ads");
		g.SetActive(false);
		// purchase_btn is set while the object is inactive, so it is already in place when the
		// component activates; Init runs after that.
		var m = g.AddComponent<ManagerGoogle>();
		m.purchase_btn = new GameObject("purchase");
		g.SetActive(true);
		m.Init();
		return m;
	}

	[Fact]
	public void RemoveAdsOnlyThroughTheStoresAdmobCallbackAndForGood()
	{
		var ads = Ads();
		Assert.True(AdmobAd.Instance().BannerShown);
		Assert.True(ads.purchase_btn.activeSelf);

		// A direct purchase without payment is refused and leaves ads on, and consuming the item
		// prints nothing.
		ManagerGoogle.Purchase("admob");
		Assert.True(Printed("store: purchase of admob refused (unpaid)"));
		Assert.False(ads.IsAdmobDisabled());
		ManagerGoogle.Consume("admob");
		Assert.False(Printed("store: consumed admob"));

		// A callback for another SKU changes nothing; the matching SKU disables ads, hides the
		// purchase button and hides the banner.
		ManagerGoogle.OnPurchase(new GooglePurchaseTemplate { m_SKU = "other" });
		Assert.False(ads.IsAdmobDisabled());
		ManagerGoogle.OnPurchase(new GooglePurchaseTemplate { m_SKU = "admob" });
		Assert.True(ads.IsAdmobDisabled());
		Assert.False(ads.purchase_btn.activeSelf);
		Assert.False(AdmobAd.Instance().BannerShown);

		// A new world from the same prefs checks that the removal lasts: no banner loads, and
		// interstitial and banner calls show nothing.
		Host.NewWorld(prefs);
		ads = Ads();
		Assert.True(ads.IsAdmobDisabled());
		Assert.False(ads.purchase_btn.activeSelf);
		Assert.False(AdmobAd.Instance().BannerLoaded);
		ads.LoadInterstitialAd();
		ads.ShowFullscreenBanner();
		ads.ShowSmallBanner();
		Assert.Equal(0, AdmobAd.Instance().InterstitialsShown);
		Assert.False(AdmobAd.Instance().BannerShown);
	}
}
