/*
 * Build creates every object and sets its fields inside LoadLevel, before any of them is started,
 * so OnEnable and Start already see these values. Fighter makes the two mirrored fighters, each a
 * root pivot with the fighter as its child, and the pivots are linked to each other only once both
 * exist. Tween adds a stopped position tween that starts at its from point, and Child makes a
 * named child object.
 */
using System.Collections.Generic;
using UnityEngine;
using Puppycode.Puppy2D;

/// <summary>
/// Builds the level "Game" as its scene file would: the objects, their components and the values
/// that the inspector holds.
/// </summary>
public static class Scene {

	public static void Build(string level) {
		new GameObject("Camera").AddComponent<ShakeEffect>();
		var variables = new GameObject("Variables").AddComponent<Variables>();
		// The same Variables component is handed to both fighters' AnimationTransitioner.
		variables.totalDamage = 10;
		// Fighters start at x -3 and 3; their tweens lead to -1 and 1.
		var pivot1 = Fighter("Fighter1", variables, -3);
		var pivot2 = Fighter("Fighter2", variables, 3);
		// Each reference points at the other fighter's pivot, not at its fighter child.
		pivot1.GetComponent<OpponentRef>().gameFighterOpponetPivot = pivot2;
		pivot2.GetComponent<OpponentRef>().gameFighterOpponetPivot = pivot1;

		new GameObject("Ads").AddComponent<AdsController>().OnInstertitialEnded = () => Debug.Log("The interstitial ended, the game goes on");

		var store = new GameObject("StoreButton");
		var loadingPanel = Child(store, "LoadingPanel");
		// Only the panel is inactive; the store button itself stays active.
		loadingPanel.SetActive(false);
		store.AddComponent<RemoveAdsStoreController>().LoadingPanel = loadingPanel;
		Tween(store, new Vector3(0, -100, 0), new Vector3(0, 0, 0));

		new GameObject("Statistics").AddComponent<PlayerStatistics>();

		var presentation = new GameObject("Presentation");
		var message = Child(presentation, "Message");
		message.AddComponent<UILabel>().text = "Two fighters, one arena. Learn each attack, then beat them all.";
		var controller = presentation.AddComponent<PresentationMessageController>();
		// The typewriter must share the GameObject of the UILabel, since it reads and writes the
		// label through GetComponent on its own object.
		controller.typeWritterEffect = message.AddComponent<TypewriterEffect>();
		controller.label = Child(presentation, "TapLabel").AddComponent<UILabel>();
		controller.loadScene = presentation.AddComponent<LoadScene>();
		// LoadBuiltInScene therefore reloads this same level, which calls Build again.
		controller.loadScene.sceneName = "Game";

		var gameMode = new GameObject("GameMode");
		// SelectCharacterMode reads the character that Program.Main saved under
		// PlayerCharacterType.
		gameMode.AddComponent<GameModeManager>().CurrentSelectCharacterMode = gameMode.AddComponent<SelectCharacterMode>();
		var slider = new GameObject("Slider").AddComponent<BottomSquareSlider>();
		slider.gameManager = gameMode.GetComponent<GameModeManager>();
		slider.SquareListContainer = Child(slider.gameObject, "Squares");
		// One square per CharacterType name, seven in all, named like "SquareVinnie".
		foreach (var type in System.Enum.GetNames(typeof(CharacterTypeToPrefab.CharacterType))) {
			var square = Child(slider.SquareListContainer, "Square" + type).AddComponent<UISprite>();
			square.width = square.height = 20;
			square.color = new Color32(100, 100, 100, 100);
		}

		var character = new GameObject("Vinnie").AddComponent<Character>();
		character.characterName = "Vinnie";
		new GameObject("Card").AddComponent<CharacterCard>().charac = character.gameObject;

		var explosion = new GameObject("Explosion").AddComponent<ExplosionEffect>();
		// numberOfParticles matches the three pieces made below.
		explosion.numberOfParticles = 3;
		explosion.Force = 5;
		for (int i = 0; i < 3; i++) {
			var piece = Child(explosion.gameObject, "Piece" + i);
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<Collider>().enabled = false;
			var destroy = piece.AddComponent<DestroyObjectScale>();
			destroy.startDelay = 0.5f;
			destroy.time = 1f;
			// Collider and shrinking stay off until something enables them.
			destroy.enabled = false;
		}

		new GameObject("Grid").AddComponent<GenerateCubeTEST>().cubePrefab = new GameObject("Cube");
	}

	static GameObject Fighter(string name, Variables variables, float x) {
		var pivot = new GameObject(name + "Pivot");
		pivot.AddComponent<OpponentRef>();
		// The tween runs towards a third of the start: from -3 to -1 for Fighter1.
		Tween(pivot, new Vector3(x, 0, 0), new Vector3(x / 3, 0, 0));
		var fighter = Child(pivot, name);
		fighter.AddComponent<Animator>().Play("idle");
		fighter.AddComponent<AudioSource>();
		fighter.AddComponent<AnimationAlerter>();
		fighter.AddComponent<AnimationTransitioner>().variables = variables;
		fighter.AddComponent<PlayerFighter>().LifePoints = 30;
		fighter.AddComponent<AnimCharacterStopper>();
		Child(fighter, name + "Effect").AddComponent<Animator>().gameObject.SetActive(false);
		var hits = fighter.AddComponent<HitEffectController>();
		hits.hitAttacks = new List<HitEffectController.HitAttackType>();
		// Each fighter gets two inactive hit objects, named like "Fighter1_attack1_hit1", listed
		// with their attack type.
		foreach (var type in new[] { HitEffectController.AttackType.attack1_hit1, HitEffectController.AttackType.attack2_hit1 }) {
			var hit = Child(fighter, name + "_" + type);
			hit.SetActive(false);
			hits.hitAttacks.Add(new HitEffectController.HitAttackType { name = type.ToString(), hit = hit, type = type });
		}
		return pivot;
	}

	/// <summary>
	/// The tween is disabled so that it does not move the object on the first frame.
	/// </summary>
	static void Tween(GameObject go, Vector3 from, Vector3 to) {
		var tween = go.AddComponent<TweenPosition>();
		tween.from = go.transform.localPosition = from;
		tween.to = to;
		tween.duration = 0.5f;
		tween.enabled = false;
	}

	static GameObject Child(GameObject parent, string name) {
		var child = new GameObject(name);
		// A new GameObject starts as a root; setting its parent moves it under the parent.
		child.transform.parent = parent.transform;
		return child;
	}
}
