/*
 * Lets an animation event or caller snap the child Animator back to idle.
 */
using UnityEngine;

public class AnimCharacterStopper : MonoBehaviour {

	public void ReturnToIdle()
	{
		this.gameObject.GetComponentInChildren<Animator>().Play("idle");
	}
}
