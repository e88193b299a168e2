using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Google banner and interstitial ads, and Unity Ads rewarded videos for the shop.
/// </summary>
public class AdsManager : MonoBehaviour
{
	[Header("Google Mobile Ads")]
	public string googleBannerID = "YOUR_BANNER_AD_UNIT_ID";
	public string googleInterstitialID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

	[Header("Unity Ads")]
	public string rewardedVideoPlacementID = "rewardedVideo";

	private BannerView bannerView;
	private InterstitialAd interstitial;

	public static AdsManager instance = null;

	void Awake ()
	{
		//Check if instance already exists
		if (instance == null)
			instance = this;
		
		//If instance already exists, destroy this. This enforces our singleton pattern.
		else if (instance != null)
			Destroy(gameObject);
		
		//Sets this to not be destroyed when reloading scene
		DontDestroyOnLoad(gameObject);
	}

	public void GoogleRequestBanner()
	{
		bannerView = new BannerView(googleBannerID, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
	}

	public void GoogleShowBanner()
	{
		if (bannerView != null)
		{
			bannerView.Show();
		}
	}

	public void GoogleHideBanner()
	{
		if (bannerView != null)
		{
			bannerView.Hide();
		}
	}

	public void GoogleRequestInterstitial()
	{
		interstitial = new InterstitialAd(googleInterstitialID);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	/// <summary>
	/// An interstitial shows once, so the next one is requested right after.
	/// </summary>
	public void GoogleShowInterstitial()
	{
		if (interstitial != null && interstitial.IsLoaded())
		{
			interstitial.Show();
			GoogleRequestInterstitial();
		}
	}

	public void WatchRewardedVideo()
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = HandleShowResult;

		Advertisement.Show(rewardedVideoPlacementID, options);
	}

	// Only a video watched to the end is rewarded
	private void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			GameObject.FindGameObjectWithTag("Shop Scene Controller").GetComponent<ShopSceneController>().OnVideoWatched();
		}
	}
}
