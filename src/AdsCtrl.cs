using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded ad on OpenAdsEvent and queues CloseAdsEvent when it was watched to the end,
/// SkipAdsEvent when skipped and FailAdsEvent when it could not be shown.
/// </summary>
public class AdsCtrl : MonoBehaviour {

	void OnEnable(){
		EventManager.AddListener<Ev.Ads.OpenAdsEvent>(OnOpenAds);
	}

	void OnDisable(){
		EventManager.RemoveListener<Ev.Ads.OpenAdsEvent>(OnOpenAds);
	}

	void OnOpenAds(Ev.Ads.OpenAdsEvent tEvent){
		Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = OnAdsResult });
	}

	void OnAdsResult(ShowResult result){
		if (result == ShowResult.Finished)
			EventManager.QueueEvent(new Ev.Ads.CloseAdsEvent());
		else if (result == ShowResult.Skipped)
			EventManager.QueueEvent(new Ev.Ads.SkipAdsEvent());
		else
			EventManager.QueueEvent(new Ev.Ads.FailAdsEvent());
	}
}
