using System.Collections;
using UnityEngine;

namespace Puppycode.Puppy2D {

	public static class AnimatorExtensions {

		/// <summary>
		/// Plays the state and, once it has played through or another state took over, calls onFinished.
		/// Run it as a coroutine.
		/// </summary>
		public static IEnumerator PlayWithOptions(this Animator animator, string state, System.Action onFinished) {
			animator.Play(state);
			while (animator.GetCurrentAnimatorStateInfo(0).IsName(state) && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) {
				yield return null;
			}
			onFinished();
		}
	}
}
