/*
 * Tests of the rules behind statistics, analytics, ads, achievements, purchases and animation
 * speed, on the same SceneTest base. Each test flips a shared switch (PlayerPrefs,
 * Appodeal.adsLoaded, paysForTests, internetReachability) or calls a scene component. It then
 * reads the outcome from component state or the captured console text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using AppodealAds.Unity.Api;
using UnityEngine.Purchasing;
using Xunit;

public class RuleTests : SceneTest {

	[Fact]
	public void StatisticsLoadOverDefaultsAndRejectUnknownKeys() {
		// The saved text is comma-separated key=value pairs laid over defaults. Extra is kept
		// although it is not a default, TotalDeaths keeps its default 0, and an unknown key reads
		// as -1. Only increaseData throws for an unknown key.
		PlayerPrefs.SetString("KassandraStatistics", "TotalWins=3,Extra=2");
		var kassandra = PlayerStatistics.getCustomCharacterStatistics(CharacterTypeToPrefab.CharacterType.Kassandra);
		Assert.Equal(3, kassandra.getData("TotalWins"));
		Assert.Equal(2, kassandra.getData("Extra"));
		Assert.Equal(0, kassandra.getData("TotalDeaths"));
		Assert.Equal(-1, kassandra.getData("Unknown"));
		Assert.Throws<KeyNotFoundException>(() => Find<PlayerStatistics>("Statistics").increaseData("Unknown"));
	}

	[Fact]
	public void AnEventWithoutASavedCharacterNamesNone() {
		// Removes the PlayerCharacterType that Load saved.
		PlayerPrefs.DeleteAll();
		PlayerStatistics.RegisterEvent("Opened");
		Assert.Contains("Character: Unknown Character", output.ToString());
	}

	string ShowAd() {
		// Cleared first so that only this call's log decides the answer.
		output.GetStringBuilder().Clear();
		Find<AdsController>("Ads").ShowInterstitial();
		return output.ToString().Contains("Appodeal shows a video") ? "video" : "interstitial";
	}

	[Fact]
	public void AVideoComesAfterMoreThanTwoInterstitials() {
		// Shows up to four ads and stops right after the first video, so the next ShowAd starts a
		// fresh cycle.
		for (int i = 0; i < 4 && ShowAd() != "video"; i++) {
		}
		// Select is lazy, so the four ShowAd calls run in order while Assert.Equal enumerates
		// them.
		var ads = Enumerable.Range(0, 4).Select(i => ShowAd());
		Assert.Equal(new[] { "interstitial", "interstitial", "interstitial", "video" }, ads);
	}

	[Fact]
	public void AdsOffOrOfflineEndAtOnce() {
		int ended = 0;
		var ads = Find<AdsController>("Ads");
		ads.OnInstertitialEnded = () => ended++;
		Application.internetReachability = NetworkReachability.NotReachable;
		ads.ShowInterstitial();
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		PlayerPrefs.SetInt("showAds", 0);
		ads.ShowInterstitial();
		// Offline, or with showAds at 0, each call ends at once without Appodeal being reached.
		Assert.Equal(2, ended);
		Assert.DoesNotContain("Appodeal shows", output.ToString());
	}

	[Fact]
	public void WithNoAdLoadedTheTimeoutEndsIt() {
		int ended = 0;
		var ads = Find<AdsController>("Ads");
		ads.OnInstertitialEnded = () => ended++;
		Appodeal.adsLoaded = false;
		ads.ShowInterstitial();
		// With no ad loaded, the end comes from a timeout between 9.9 s and 10.1 s.
		Application.Run(9.9f);
		Assert.Equal(0, ended);
		Application.Run(0.2f);
		Assert.Equal(1, ended);
	}

	[Fact]
	public void WinsAdvanceAchievementsAndLossesDoNot() {
		var statistics = Find<PlayerStatistics>("Statistics");
		statistics.increaseData("MatchesWonAgainstMoolk");
		statistics.increaseData("MatchesWonAgainstMoolk");
		statistics.increaseData("MatchesWonAgainstVinnie");
		statistics.increaseData("Attack1Counter");
		string log = output.ToString();
		// Two wins over Moolk complete DefeatMoolk, which is reported only once. The counters
		// report 2 of 100 as 2%, and 1 attack of 1000 as 0.1%.
		Assert.Single(log.Split('\n'), l => l.StartsWith("Achievement DefeatMoolk at 100%"));
		Assert.Contains("Achievement Kill100Moolk at 2%", log);
		Assert.Contains("Achievement Kill100Vinnie at 1%", log);
		Assert.Contains("Achievement Complete1000Attacks at 0.1%", log);

		output.GetStringBuilder().Clear();
		// Losses, unlike wins, report no achievement progress.
		statistics.increaseData("MatchesLostAgainstVinnie");
		statistics.increaseData("MatchesLostAgainstMoolk");
		Assert.DoesNotContain("Achievement", output.ToString());
	}

	[Fact]
	public void APaidPurchaseRemovesAdsAndHidesTheButton() {
		var store = Find<RemoveAdsStoreController>("StoreButton");
		var tween = store.GetComponent<TweenPosition>();
		store.ShowNoAds();
		Application.Run(1f);
		Assert.Equal(tween.to, store.transform.localPosition);
		UnityPurchasing.paysForTests = true;
		// A paid purchase sets showAds to 0 and tweens the button back to its from position. After
		// that, ShowNoAds leaves it hidden.
		store.buy();
		Application.Run(1f);
		Assert.Equal(0, PlayerPrefs.GetInt("showAds", 1));
		Assert.Equal(tween.from, store.transform.localPosition);
		store.HideNoAds();
		store.ShowNoAds();
		Application.Run(1f);
		Assert.Equal(tween.from, store.transform.localPosition);
	}

	[Fact]
	public void SpeedChangesOnlyInItsWindow() {
		// The five seconds before the reload check that the window is counted from the latest
		// load. At 1 s the speed stays 1, and at 3 s it changes to a value within 0.9 to 1.1.
		Application.Run(5f);
		Application.LoadLevel("Game");
		Application.Run(1f);
		var alerter = Find<AnimationAlerter>("Fighter1");
		var animator = alerter.GetComponent<Animator>();
		alerter.ChangeSpeed();
		Assert.Equal(1f, animator.speed);
		Application.Run(2f);
		alerter.ChangeSpeed();
		float speed = animator.speed;
		Assert.InRange(speed, 0.9f, 1.1f);
		Assert.NotEqual(1f, speed);
		// Neither this second call nor the call 4 s later changes the speed again.
		alerter.ChangeSpeed();
		Application.Run(4f);
		alerter.ChangeSpeed();
		Assert.Equal(speed, animator.speed);
	}
}
