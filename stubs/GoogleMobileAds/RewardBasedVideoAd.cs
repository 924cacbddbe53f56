// Stand-in for Google Mobile Ads (GoogleMobileAds.Api), an ad service: LoadAd loads the rewarded video,
// Show plays it and raises OnAdRewarded, and then it must be loaded again.
using System;

namespace GoogleMobileAds.Api
{
	public class Reward : EventArgs
	{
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

	public class RewardBasedVideoAd
	{
		bool loaded;

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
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
				OnAdRewarded?.Invoke(this, new Reward());
			}
		}
	}
}
