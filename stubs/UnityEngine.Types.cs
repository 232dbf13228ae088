// Stand-in for the Unity engine: values, time, randomness, PlayerPrefs, the animator and the other
// components that the game's scripts call. Only what they call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		/// <summary>
		/// This stub compares each component exactly, unlike Unity, where == also holds for nearly
		/// equal vectors.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}

		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Vector3 && (Vector3)other == this;
		}

		public override int GetHashCode() {
			return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString() {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public static class Random {
		/// <summary>
		/// The fixed seed repeats the same numbers each run, unlike Unity, which seeds differently
		/// per launch.
		/// </summary>
		static readonly System.Random random = new System.Random(1);

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}

		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do {
					v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				} while (v.x * v.x + v.y * v.y + v.z * v.z > 1f);
				return v;
			}
		}
	}

	/// <summary>
	/// Both clocks count the frames run, so that a run repeats.
	/// </summary>
	public static class Time {
		internal static int frames;
		/// <summary>
		/// Always 0.02 here, unlike Unity, which measures the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float realtimeSinceStartup { get { return frames * deltaTime; } }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory, unlike Unity, which saves PlayerPrefs to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static string GetString(string key, string defaultValue = "") {
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void DeleteAll() {
			values.Clear();
		}
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	/// <summary>
	/// Each state lasts one second at speed 1.
	/// </summary>
	public class Animator : Behaviour {
		public float speed = 1f;
		float _time;
		/// <summary>
		/// Stand-in only: the state playing.
		/// </summary>
		public string state { get; private set; }

		public void Play(string stateName) {
			state = stateName;
			_time = 0;
		}

		/// <summary>
		/// The layer index is ignored; Unity reads the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { state = state, normalizedTime = _time };
		}

		internal void Advance() {
			_time += Time.deltaTime * speed;
		}
	}

	public struct AnimatorStateInfo {
		internal string state;
		public float normalizedTime;

		public bool IsName(string name) {
			return name == state;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Only logs the clip's name, where Unity plays the sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip) {
			Debug.Log("Playing sound " + clip.name);
		}
	}

	public class Rigidbody : Component {
		public bool useGravity;
		public Vector3 velocity;
	}

	public class Collider : Behaviour {
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}

		public static void LogException(Exception exception) {
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message);
		}
	}

	public class SerializeField : Attribute {
	}

	public class ExecuteInEditMode : Attribute {
	}
}

namespace UnityEngine.UI {
}
