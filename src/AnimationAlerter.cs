/*
 * Relays a fighter's animation events to the rest of the fight. Hit alerts go to the opponent's
 * AnimationTransitioner, and other events move the fighter pivot, play sounds, effects or child
 * animations, or change the animator speed. Start caches the fighter pivot (this object's parent),
 * the opponent pivot found through OpponentRef, and the hit effect controller. It does this only
 * in the Game, Bonus and Anims scenes, so in any other scene those references stay null.
 */
using UnityEngine;
using Puppycode.Puppy2D;

public class AnimationAlerter : MonoBehaviour {

	public enum HitType {
		Hit1,
		Hit2,
		Hit3
	};

	private GameObject gameFighterPivot;
	private GameObject gameOpponentPivot;
	private AnimationTransitioner gameOpponentAnimationTransitioner;
	private HitEffectController hitEffectController;

	float _timeBefore; 
	float _timeAfter; 

	void Start() {
		if (Application.loadedLevelName.Equals("Game") || Application.loadedLevelName.Equals("Bonus") || Application.loadedLevelName.Equals("Anims")) {

			_timeBefore = _timeAfter = Time.realtimeSinceStartup;
			gameFighterPivot =this.gameObject.transform.parent.gameObject;
			gameOpponentPivot = gameFighterPivot.GetComponent<OpponentRef>().gameFighterOpponetPivot;
			gameOpponentAnimationTransitioner = gameOpponentPivot.GetComponentInChildren<AnimationTransitioner>();
			hitEffectController = this.gameObject.GetComponent<HitEffectController>();
		}
	}

	public void MoveFighterForward() {
		Vector3 pos = gameFighterPivot.transform.localPosition;
		pos.z = -2;
		gameFighterPivot.transform.localPosition = pos;
	}

	public void AlertOpponentHit(HitType hit) {
		// The enum's order gives the opponent's hit index: Hit1 is 0 and Hit3 is 2.
		gameOpponentAnimationTransitioner.ResponseOfOpponentHit((int)hit);
	}

	public void AlertOpponentHitOrDeath(HitType hit) {
		gameOpponentAnimationTransitioner.ResponseOfOpponentHitOrDeath((int)hit);
	}

	public void PlaySound(AudioClip clip) {
		this.GetComponent<AudioSource>().PlayOneShot(clip);
	}

	public void ChangeSpeed() {
		_timeAfter = Time.realtimeSinceStartup;

		// A new speed between 0.9 and 1.1 is picked only if this call comes 2.5 to 3.5 real
		// seconds after the last accepted one, and only an accepted call moves the reference time.
		if (((_timeAfter - _timeBefore) >= 2.5) && ((_timeAfter - _timeBefore) <= 3.5)) {
			_timeBefore = _timeAfter;

			float speed = Random.Range(0.9f, 1.1f);

			GetComponent<Animator>().speed = speed;
		}

	}

	public void StopAnimator() {
		GetComponent<Animator>().speed = 0;
	}

	public void DeactivateAnimator()
	{
		StopAnimator();
	}

	public void PlayChildrenAnimation(string childName){
		// Always uses the first child, whatever childName says; childName is the animation played
		// on that child, which is hidden again when the animation ends.
		var childGO = this.gameObject.transform.GetChild(0).gameObject;
		if(childGO != null){
			childGO.SetActive(true);
			StartCoroutine(childGO.GetComponent<Animator>().PlayWithOptions(childName, () => {
				childGO.SetActive(false);
			}));
		}
	}

	public void PlayHitEffect(HitEffectController.AttackType type) {
		hitEffectController.GetHitAttackType(type).hit.SetActive(true);
	}

	public void EnableTweenMoveForWalk(){
		gameFighterPivot.GetComponent<TweenPosition>().ResetToBeginning();
		gameFighterPivot.GetComponent<TweenPosition>().enabled = true;
		gameFighterPivot.GetComponent<TweenPosition>().PlayForward();
	}

	public void PlayAnotherAnimation(string anim){
		GetComponent<Animator>().Play(anim);
	}
	
}
