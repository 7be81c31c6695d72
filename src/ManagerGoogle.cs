/*
 * Keeps a saved ad-free flag and drives the banner and interstitial ads and the in-app billing
 * around it. Init must run first. It starts billing, loads the flag (creating it as 0 when absent)
 * and, while ads are on, loads them and shows the purchase button. A purchase with the ad SKU
 * reaches OnPurchase, which calls DisableAdmob through the static Instance, so the ad-free state
 * survives restarts.
 */
using com.adlibr.admobadlib;
using Ralvoro.Google.Billing;
using UnityEngine;

public class ManagerGoogle : MonoBehaviour
{
	public static ManagerGoogle		Instance;

	#region private variables
	private int						admob_disabled = 0;
	#endregion

	#region public variables
	public GameObject				purchase_btn;
	public AdmobAd.BannerAdType		BannerAdType;
	public AdmobAd.AdLayout			BannerAdPosition;
	public string					BannerIdAndroid = string.Empty;
	public string					InterstitialIdAndroid = string.Empty;
	public string					BannerIdIOS = string.Empty;
	public string					InterstitialIdIOS = string.Empty;
	#endregion

	private void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		BillingInit();

		if (PlayerPrefs.HasKey("AdmobDisabled"))
			admob_disabled = PlayerPrefs.GetInt("AdmobDisabled");
		else
		{
			admob_disabled = 0;
			PlayerPrefs.SetInt("AdmobDisabled", admob_disabled);
		}

		if (!IsAdmobDisabled())
		{
			InitAdMob(true);
			purchase_btn.SetActive(true);
		}
		else
		{
			purchase_btn.SetActive(false);
		}
	}

	public void InitFacebook()
	{
	}

	private void FacebookPost()
	{
	}

	public void FacebookButton()
	{
	}

	public void InitAdMob(bool showBanner = false, bool showInterstitial = false)
	{
		// Only Android and iOS get ad unit ids; on other platforms the loads below run with no
		// Init call.
		if (Application.platform == RuntimePlatform.Android)
			AdmobAd.Instance().Init(BannerIdAndroid, InterstitialIdAndroid);
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
			AdmobAd.Instance().Init(BannerIdIOS, InterstitialIdIOS);

		// Passes the negations of showBanner and showInterstitial.
		AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, !showBanner);
		AdmobAd.Instance().LoadInterstitialAd(!showInterstitial);
	}

	public void LoadInterstitialAd()
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
	}

	public void ShowFullscreenBanner()
	{
		if (!IsAdmobDisabled())
			AdmobAd.Instance().ShowInterstitialAd();
	}

	public void HideSmallBanner()
	{
		AdmobAd.Instance().HideBannerAd();
	}

	public void ShowSmallBanner()
	{
		if (!IsAdmobDisabled())
			AdmobAd.Instance().ShowBannerAd();
	}

	public void DisableAdmob()
	{
		admob_disabled = 1;
		PlayerPrefs.SetInt("AdmobDisabled", admob_disabled);
		// Hides the current banner and the purchase button in the same step as saving the flag.
		AdmobAd.Instance().HideBannerAd();
		AdmobAd.Instance().DisableAd();
		purchase_btn.SetActive(false);
	}

	public bool IsAdmobDisabled()
	{
		// Any saved value other than 1 counts as ads enabled.
		return admob_disabled == 1;
	}

	//--------------||BILLING||----------------
	//INIT
	public static void BillingInit()
	{
		Billing.init();
	}

	//PURCHASE
	public static void Purchase(string _SKU)
	{
		// Before billing reports itself initialised, the request is dropped with no error.
		if (Billing.s_isInited)
		{
			BillingSingletone<BillingListener>.instance.purchase(_SKU);
		}
	}

	//CONSUME
	public static void Consume(string _SKU)
	{
		if (Billing.s_isInited)
		{
			// Consumes only a product that the inventory reports as purchased.
			if (BillingSingletone<BillingListener>.instance.s_inventory.IsProductPurchased(_SKU))
				Billing.consume(_SKU);
		}
	}

	//CALLBACKS
	public static void OnPurchase(GooglePurchaseTemplate _purchase)
	{
		// Other SKUs are ignored here.
		if (_purchase.m_SKU == "admob")
		{
			//Purchase admob
			Instance.DisableAdmob();
		}
	}

	public static void OnConsume(GooglePurchaseTemplate _purchase)
	{
	}
}
