// Stand-in for Google Mobile Ads: the banner only keeps its state.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class BannerView
	{
		public bool loaded, hidden, destroyed;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		/// <summary>
		/// Only sets loaded. The real LoadAd requests an ad.
		/// </summary>
		public void LoadAd (AdRequest request)
		{
			loaded = true;
		}

		public void Hide ()
		{
			hidden = true;
		}

		public void Destroy ()
		{
			destroyed = true;
		}
	}
}
