/*
 * Shows a full-screen ad when a scene asks for one, then reports through the OnInstertitialEnded
 * delegate that the game may continue. ShowInterstitial checks three things: the stored showAds
 * preference, the scene flag and network reachability. If all pass, it shows at most one ad: a
 * skippable video once enough interstitials have been shown, otherwise an interstitial. The close,
 * click and load-failure callbacks and a 10-second timeout coroutine all lead to
 * InterstitialEnded. Start must register this object as the listener before any ad is shown.
 */
using UnityEngine;
using System.Collections;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class AdsController : MonoBehaviour, IInterstitialAdListener, ISkippableVideoAdListener{
	/// <summary>
	/// Video is tried only when the count is above this value. Counts 0, 1 and 2 give
	/// interstitials, so the fourth request after a reset is the first to try video.
	/// </summary>
	private const int MinInterstitialsToShowVideo = 2;

    public delegate void OnInstertitialEndedEvent();
    public OnInstertitialEndedEvent OnInstertitialEnded;

    bool alreadyShown;
	public bool ShowAdsOnScene = true;
	/// <summary>
	/// Static, so the count survives scene loads and every instance shares it.
	/// </summary>
	static int instertitialShown = 0;

	void ISkippableVideoAdListener.onSkippableVideoLoaded(){
		Log.Debug("video loaded");
	}
	void ISkippableVideoAdListener.onSkippableVideoFailedToLoad(){
		Log.Debug("video failed to load");
		InterstitialEnded();
	}
	void ISkippableVideoAdListener.onSkippableVideoShown(){
		Log.Debug("video shown");
	}
	void ISkippableVideoAdListener.onSkippableVideoFinished(){
		Log.Debug("video finished");
	}
	void ISkippableVideoAdListener.onSkippableVideoClosed(){
		InterstitialEnded();
	}

	void Start () {
		Log.Debug("Starting appodeal...");
		Appodeal.setSkippableVideoCallbacks(this);
		Appodeal.setInterstitialCallbacks(this);
	}

    IEnumerator AdTimeout()
    {
        yield return new WaitForSeconds(10f);
        Log.Debug("Timeout passed, forcing interstitial end");
        InterstitialEnded();
    }

	public void ShowInterstitial(){ //will be called on scenes that must present interstitial
        Log.Debug("Show insterstitial called");
        int showAdsPreference = PlayerPrefs.GetInt("showAds", 1);

		if(showAdsPreference == 1 && ShowAdsOnScene == true
		   && Application.internetReachability != NetworkReachability.NotReachable) {
			alreadyShown = false;
			// If neither ad is loaded, nothing else ends the request, and this coroutine calls
			// InterstitialEnded after 10 seconds.
			StartCoroutine(AdTimeout());
			if(instertitialShown > MinInterstitialsToShowVideo){
				Log.Debug("Trying to show video");
				if(Appodeal.isLoaded(Appodeal.VIDEO)){
					Log.Debug("Video is loaded, showing");
					Appodeal.show(Appodeal.VIDEO);
					instertitialShown = 0;
					alreadyShown = true;
				}
			}

			//only shows one kind of ad per request;
			if(!alreadyShown){
				Log.Debug("Trying to show interstitial");
				if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
				{
					Log.Debug("Interstitial is loaded, showing");
					Appodeal.show(Appodeal.INTERSTITIAL);
					instertitialShown += 1;
					alreadyShown = true;
				}
			}
		} else {
            Log.Debug("Ads disabled, ending interstitial");
            InterstitialEnded();
        }
	}


    void InterstitialEnded() {
        Log.Debug("Interstitial Ended");
        OnInstertitialEnded();
    }

    //-------Interstitial----------------//


    public void onInterstitialLoaded()
    {
        Log.Debug("Interstitial loaded");
    }
    public void onInterstitialFailedToLoad()
    {
        Log.Debug("Interstitial failed to load");
        InterstitialEnded();
    }
    public void onInterstitialShown()
    {
        Log.Debug("Interstitial shown");
        
    }
    public void onInterstitialClosed()
    {
        InterstitialEnded();
    }
    public void onInterstitialClicked()
    {
        Log.Debug("Interstitial clicked");
        InterstitialEnded();
    }


}
