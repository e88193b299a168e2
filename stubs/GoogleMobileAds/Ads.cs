// Stand-in for the Google Mobile Ads plugin: a banner and an interstitial that print what they show.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
		}

		public void Show()
		{
			UnityEngine.Debug.Log("Banner shown");
		}

		public void Hide()
		{
			UnityEngine.Debug.Log("Banner hidden");
		}
	}

	/// <summary>Shows once per load.</summary>
	public class InterstitialAd
	{
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				UnityEngine.Debug.Log("Interstitial shown");
			}
		}
	}
}
