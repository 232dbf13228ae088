/*
 * Plays an opponent's reaction when the attacker's animation signals a hit: a hit animation and a
 * camera shake. For hits that can kill, damage is applied first, then either the hit or the dead
 * animation plays depending on remaining life.
 */
using UnityEngine;
using System.Collections;
using Puppycode.Puppy2D;

public class AnimationTransitioner : MonoBehaviour {

	public Variables variables;

	public ShakeEffect shake;

	bool dead;

	void Start() {
		shake = FindObjectOfType<ShakeEffect>();
	}

	string[] hits = {"hit1", "hit2", "hit3"};

	public virtual void ResponseOfOpponentHit(int hitIndex) {		
		StartCoroutine(PlayAnim(hits[hitIndex]));		
		shake.StartShaking(0.1f, 0.2f);
	}

	public virtual void ResponseOfOpponentHitOrDeath(int hitIndex) {
		shake.StartShaking(0.1f, 0.2f);

		UpdateLifeBar();

		if(gameObject.GetComponent<PlayerFighter>().LifePoints > 0){
			Log.Debug("Life left: " + gameObject.GetComponent<PlayerFighter>().LifePoints);
			StartCoroutine(PlayAnim(hits[hitIndex]));
		}else{
			Log.Debug("Playing dead animation");
			RandomDead();
		}
			
	}

	void UpdateLifeBar() {
		var fighter = this.GetComponent<PlayerFighter>();
		fighter.DoDamage(variables.totalDamage);                                    //Atualiza a life do player
	}

	IEnumerator PlayAnim(string anim) {
		StartCoroutine(gameObject.GetComponent<Animator>().PlayWithOptions(anim, () => {
			// After hit3 the walk animation plays before idle. Other hits return to idle unless
			// the fighter has died, so dead1 is not overwritten.
			if(anim.Equals("hit3")){
				StartCoroutine(gameObject.GetComponent<Animator>().PlayWithOptions("walk", () => {
					gameObject.GetComponent<Animator>().Play("idle");
				}));
			}else{
				if(!dead){
					 gameObject.GetComponent<Animator>().Play("idle");
				}
			}
		}));
		yield return null;
	}

	void RandomDead() {
		dead = true;
		gameObject.GetComponent<Animator>().Play("dead1");
	}

}
