// Stand-in for Appodeal's ad SDK: no ad network; every ad counts as loaded unless a test says none is,
// and a shown ad reports itself shown and then closed.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api {
	public static class Appodeal {
		public const int INTERSTITIAL = 3;
		public const int VIDEO = 2;
		/// <summary>
		/// Stand-in only: whether any ad is loaded.
		/// </summary>
		public static bool adsLoaded = true;
		static IInterstitialAdListener _interstitialListener;
		static ISkippableVideoAdListener _videoListener;

		public static void setInterstitialCallbacks(IInterstitialAdListener listener) {
			_interstitialListener = listener;
		}

		public static void setSkippableVideoCallbacks(ISkippableVideoAdListener listener) {
			_videoListener = listener;
		}

		public static bool isLoaded(int adType) {
			return adsLoaded;
		}

		public static void show(int adType) {
			if (adType == VIDEO) {
				UnityEngine.Debug.Log("Appodeal shows a video");
				_videoListener.onSkippableVideoShown();
				_videoListener.onSkippableVideoClosed();
			} else {
				UnityEngine.Debug.Log("Appodeal shows an interstitial");
				_interstitialListener.onInterstitialShown();
				_interstitialListener.onInterstitialClosed();
			}
		}
	}
}

namespace AppodealAds.Unity.Common {
	public interface IInterstitialAdListener {
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface ISkippableVideoAdListener {
		void onSkippableVideoLoaded();
		void onSkippableVideoFailedToLoad();
		void onSkippableVideoShown();
		void onSkippableVideoFinished();
		void onSkippableVideoClosed();
	}
}
