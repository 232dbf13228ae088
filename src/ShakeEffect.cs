using UnityEngine;

namespace Puppycode.Puppy2D {

	public class ShakeEffect : MonoBehaviour {

		float _timeLeft;
		float _strength;
		Vector3 _origin;

		/// <summary>
		/// A shake started during another one goes on from the same resting place.
		/// </summary>
		public void StartShaking(float duration, float strength) {
			if (_timeLeft <= 0) {
				_origin = transform.localPosition;
			}
			_timeLeft = duration;
			_strength = strength;
		}

		void Update() {
			if (_timeLeft > 0) {
				_timeLeft -= Time.deltaTime;
				transform.localPosition = _timeLeft > 0 ? _origin + Random.insideUnitSphere * _strength : _origin;
			}
		}
	}
}
