// Stand-in for the ad plugin (com.adlibr.admobadlib.AdmobAd), an ad service that is not rebuilt:
// it shows no ads, it prints what it loads, shows and hides and keeps that state for a test to read.
// After DisableAd it shows nothing.
using UnityEngine;

namespace com.adlibr.admobadlib
{
	public class AdmobAd
	{
		public enum BannerAdType { Banner, SmartBanner }
		public enum AdLayout { Top_Centered, Bottom_Centered }

		static AdmobAd instance;
		public bool BannerLoaded, BannerShown, InterstitialLoaded, Disabled;
		public int InterstitialsShown;

		public static AdmobAd Instance() => instance ??= new AdmobAd();
		internal static void Reset() { instance = null; }

		public void Init(string bannerId, string interstitialId) => Host.Print("ad: ids " + bannerId + ", " + interstitialId);

		/// <summary>hide: keep the banner hidden once loaded.</summary>
		public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide)
		{
			if (Disabled) return;
			BannerLoaded = true;
			BannerShown = !hide;
			Host.Print("ad: banner loaded" + (hide ? ", hidden" : ", shown"));
		}

		public void LoadInterstitialAd(bool hide)
		{
			if (Disabled) return;
			InterstitialLoaded = true;
			Host.Print("ad: interstitial loaded");
			if (!hide) ShowInterstitialAd();
		}

		public void ShowBannerAd()
		{
			if (Disabled || !BannerLoaded) return;
			BannerShown = true;
			Host.Print("ad: banner shown");
		}

		public void HideBannerAd()
		{
			BannerShown = false;
			Host.Print("ad: banner hidden");
		}

		public void ShowInterstitialAd()
		{
			if (Disabled || !InterstitialLoaded) return;
			InterstitialLoaded = false;
			InterstitialsShown++;
			Host.Print("ad: interstitial shown");
		}

		public void DisableAd()
		{
			Disabled = true;
			BannerShown = InterstitialLoaded = false;
			Host.Print("ad: ads disabled");
		}
	}
}
