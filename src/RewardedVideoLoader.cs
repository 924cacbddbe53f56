using GoogleMobileAds.Api;
using UnityEngine;

public class RewardedVideoLoader: MonoBehaviour
{
    public delegate void RewardedVideoEvent(Reward reward);
    public static RewardBasedVideoAd rewardedVideo = null;
    public RewardedVideoEvent OnRewardedVideoRewarded;

    private bool _rewardedVideoRewarded;
    /// <summary>
    /// Read-once flag: returns true a single time after each reward, then resets.
    /// </summary>
    public bool rewardedVideoRewarded
    {
        get
        {
            bool copy = _rewardedVideoRewarded;
            if (_rewardedVideoRewarded)
            {
                _rewardedVideoRewarded = false;
            }
            return copy;
        }
    }
    public Reward reward;

	// Use this for initialization
	void Awake ()
    {
        RequestRewardBasedVideo();
	}
	
    private void RequestRewardBasedVideo()
    {
        string unitId = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";

        rewardedVideo = RewardBasedVideoAd.Instance;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the rewarded video ad with the request.
        rewardedVideo.LoadAd(request, unitId);

        Debug.Log("ADMOB - Video loaded with unit id: " + unitId);

        // The ad instance is a shared singleton, so the handler is removed again in OnDestroy.
        rewardedVideo.OnAdRewarded += RewardedVideoRewarded;
    }

    void OnDestroy ()
    {
        rewardedVideo.OnAdRewarded -= RewardedVideoRewarded;
    }

    public void RewardedVideoRewarded(object sender, Reward reward)
    {
        // Set from the ad SDK callback and polled from Update, not acted on here.
        this._rewardedVideoRewarded = true;
        this.reward = reward;
    }
}
