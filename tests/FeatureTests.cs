/*
 * Tests that drive the Game scene. Each one reaches scene objects by name, calls their methods and
 * advances simulated time with Application.Run. It then checks component state, PlayerPrefs or the
 * console text captured in output. SceneTest's constructor resets static switches shared across
 * tests (Appodeal.adsLoaded, UnityPurchasing.paysForTests, Application.internetReachability) and
 * then loads the scene. Dispose restores the console. Because that state is static, the assembly
 * attribute turns off parallel runs so no two tests touch it at once.
 */
using System;
using System.IO;
using UnityEngine;
using Puppycode.Util;
using AppodealAds.Unity.Api;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and the example's freshly loaded scene, after its first frame.
/// </summary>
public abstract class SceneTest : IDisposable {
	/// <summary>
	/// Collects everything written to Console during one test. Tests search it for lines such as
	/// "Appodeal shows" or "Analytics event".
	/// </summary>
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected SceneTest() {
		// Redirected before Load so that messages logged while the scene starts are captured too.
		Console.SetOut(output);
		Appodeal.adsLoaded = true;
		// A purchase is declined unless the test itself sets this to true.
		UnityPurchasing.paysForTests = false;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Load(CharacterTypeToPrefab.CharacterType.Vinnie);
	}

	/// <summary>
	/// PlayerPrefs is cleared, and the character saved, after LoadLevel but before Run(0). The
	/// scene reads that saved character during its first frame, which
	/// TheStripCentresTheSavedCharacter relies on when it calls Load again.
	/// </summary>
	protected void Load(CharacterTypeToPrefab.CharacterType character) {
		Application.SceneBuilder = Scene.Build;
		Application.LoadLevel("Game");
		PlayerPrefs.DeleteAll();
		PuppyPlayerPrefs.Serialize("PlayerCharacterType", character);
		Application.Run(0);
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	public void Dispose() {
		Console.SetOut(console);
	}
}

public class FeatureTests : SceneTest {

	[Fact]
	public void AnAdIsShownBetweenScenes() {
		int ended = 0;
		var ads = Find<AdsController>("Ads");
		// Counts how often the interstitial reports its end. Each ShowInterstitial ends once here,
		// giving 1 and then 2.
		ads.OnInstertitialEnded = () => ended++;
		ads.ShowInterstitial();
		Assert.Contains("Appodeal shows", output.ToString());
		Assert.Equal(1, ended);
		ads.ShowInterstitial();
		Assert.Equal(2, ended);
	}

	[Fact]
	public void AnUnpaidPurchaseFailsAndKeepsAds() {
		var store = Find<RemoveAdsStoreController>("StoreButton");
		store.buy();
		// With paysForTests false, the store declines the purchase. The loading panel must close,
		// and showAds (read with default 1) must stay 1.
		Assert.Contains("Purchase canceled or failed", output.ToString());
		Assert.False(store.LoadingPanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("showAds", 1));
	}

	[Fact]
	public void HitsTakeLifeAndTheLastOneKills() {
		var opponent = Find<PlayerFighter>("Fighter2");
		var animator = opponent.GetComponent<Animator>();
		var alerter = Find<AnimationAlerter>("Fighter1");
		alerter.AlertOpponentHitOrDeath(AnimationAlerter.HitType.Hit2);
		// The opponent is expected to start at 30 life. For example, a totalDamage of 5 leaves 25.
		Assert.Equal(30 - Find<Variables>("Variables").totalDamage, opponent.LifePoints);
		Assert.Equal("hit2", animator.state);
		Application.Run(1.1f);
		Assert.Equal("idle", animator.state);
		// With one life point left, any hit is the last, so the animator goes to dead1 instead of
		// a hit state.
		opponent.LifePoints = 1;
		alerter.AlertOpponentHitOrDeath(AnimationAlerter.HitType.Hit1);
		Assert.Equal("dead1", animator.state);
	}

	[Fact]
	public void AnimationEventsDriveTheFighter() {
		var alerter = Find<AnimationAlerter>("Fighter1");
		var effect = GameObject.Find("Fighter1Effect");
		alerter.PlayChildrenAnimation("spark");
		Assert.True(effect.activeSelf);
		// 1.1 s is past the spark's duration, so the effect is hidden again.
		Application.Run(1.1f);
		Assert.False(effect.activeSelf);

		var pivot = GameObject.Find("Fighter1Pivot");
		alerter.EnableTweenMoveForWalk();
		Application.Run(1f);
		Assert.Equal(pivot.GetComponent<TweenPosition>().to, pivot.transform.localPosition);

		alerter.PlayAnotherAnimation("walk");
		Find<AnimCharacterStopper>("Fighter1").ReturnToIdle();
		Assert.Equal("idle", Find<Animator>("Fighter1").state);
	}

	[Fact]
	public void AHitEffectShowsForItsAttack() {
		// Only the effect named for this attack turns on. The attack1_hit1 check shows the others
		// stay off.
		Find<AnimationAlerter>("Fighter1").PlayHitEffect(HitEffectController.AttackType.attack2_hit1);
		Assert.True(GameObject.Find("Fighter1_attack2_hit1").activeSelf);
		Assert.False(GameObject.Find("Fighter1_attack1_hit1").activeSelf);
	}

	[Fact]
	public void TheStripCentresTheSavedCharacter() {
		Load(CharacterTypeToPrefab.CharacterType.Kassandra);
		var squares = GameObject.Find("Squares");
		var sprites = squares.GetComponentsInChildren<UISprite>();
		// Kassandra's square starts centred at -144 and is the wide one (30). Moving the current
		// square from 4 to 5 shifts the strip by -36, to -180, and the width 30 passes to square 5
		// while square 4 drops to 20.
		Assert.Equal(-144f, squares.transform.localPosition.x);
		Assert.Equal(30, sprites[4].width);
		Find<BottomSquareSlider>("Slider").ShowCurrentSquaresList(4, 5);
		Assert.Equal(-180f, squares.transform.localPosition.x);
		Assert.Equal(20, sprites[4].width);
		Assert.Equal(30, sprites[5].width);
	}

	[Fact]
	public void TheCardShowsACopyOfItsCharacter() {
		// "(Clone)" is the name Unity gives an instantiated copy.
		Assert.NotNull(Find<Character>("Vinnie(Clone)"));
	}

	[Fact]
	public void TheExplosionThrowsItsPiecesAndRemovesThem() {
		var explosion = Find<ExplosionEffect>("Explosion");
		var pieces = explosion.gameObject.GetComponentsInChildren<Rigidbody>();
		explosion.execute = true;
		// One frame after execute, every piece is unparented, falls under gravity with upward or
		// zero vertical speed, and still collides.
		Application.Run(0);
		Assert.Equal(0, explosion.transform.childCount);
		foreach (var piece in pieces) {
			Assert.Null(piece.transform.parent);
			Assert.True(piece.useGravity && piece.velocity.y >= 0 && piece.GetComponent<Collider>().enabled);
		}
		// After 0.6 s the colliders are off but the pieces still exist. After a further 1 s all of
		// them are destroyed.
		Application.Run(0.6f);
		foreach (var piece in pieces) {
			Assert.False(piece.GetComponent<Collider>().enabled);
			Assert.NotNull(GameObject.Find(piece.gameObject.name));
		}
		Application.Run(1f);
		foreach (var piece in pieces) {
			Assert.Null(GameObject.Find(piece.gameObject.name));
		}
	}

	[Fact]
	public void TheGridHoldsAThousandCubes() {
		var grid = GameObject.Find("Grid").transform;
		// Children 1, 10 and 100 sit 0.1 along z, y and x respectively. So among the 1000 cubes, z
		// varies fastest and x slowest.
		Assert.Equal(1000, grid.childCount);
		Assert.Equal(new Vector3(0, 0, 0.1f), grid.GetChild(1).localPosition);
		Assert.Equal(new Vector3(0, 0.1f, 0), grid.GetChild(10).localPosition);
		Assert.Equal(new Vector3(0.1f, 0, 0), grid.GetChild(100).localPosition);
	}

	[Fact]
	public void StatisticsRiseAndAreKeptButTheMatch() {
		var statistics = Find<PlayerStatistics>("Statistics");
		statistics.increaseData("TotalWins");
		foreach (var set in new[] { statistics.matchStatistics, statistics.gameStatistics, statistics.characterStatistics, statistics.globalStatistics }) {
			// A single increaseData raises all four sets and sends the "Match Won" analytics
			// event.
			Assert.Equal(1, set.getData("TotalWins"));
		}
		Assert.Contains("Analytics event Match Won", output.ToString());

		Application.LoadLevel("Game");
		Application.Run(0);
		statistics = Find<PlayerStatistics>("Statistics");
		// After a reload, the game, global and character counts survive, but the match count
		// starts again at 0.
		Assert.Equal(1, statistics.gameStatistics.getData("TotalWins"));
		Assert.Equal(1, statistics.globalStatistics.getData("TotalWins"));
		Assert.Equal(1, statistics.characterStatistics.getData("TotalWins"));
		Assert.Equal(0, statistics.matchStatistics.getData("TotalWins"));
	}

	[Fact]
	public void TheFirstTapShowsTheMessageAndTheSecondGoesOn() {
		Application.LoadLevel("Game");
		var message = Find<UILabel>("Message");
		string text = message.text;
		Application.Run(0);
		// The message text is replaced during the first frame, not by LoadLevel.
		Assert.NotEqual(text, message.text);

		var presentation = Find<PresentationMessageController>("Presentation");
		presentation.Tap();
		Assert.Equal(text, message.text);
		Assert.Equal("Tap to continue", Find<UILabel>("TapLabel").text);
		presentation.Tap();
		// The second tap moves on: a different PresentationMessageController is now found under
		// that name.
		Assert.NotSame(presentation, Find<PresentationMessageController>("Presentation"));
	}
}
