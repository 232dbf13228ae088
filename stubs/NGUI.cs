// Stand-in for NGUI, the UI kit of the game's scenes: only the widgets, tween, typewriter and
// localization that the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UISprite : MonoBehaviour {
	public int width;
	public int height;
	public Color32 color;
}

public class UILabel : MonoBehaviour {
	public string text;
}

/// <summary>
/// While enabled, moves its transform from `from` to `to`, or back, over the duration, then disables itself.
/// </summary>
public class TweenPosition : MonoBehaviour {
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	float _factor;
	int _direction = 1;

	public void ResetToBeginning() {
		_factor = _direction > 0 ? 0f : 1f;
		transform.localPosition = Vector3.Lerp(from, to, _factor);
	}

	public void PlayForward() {
		_direction = 1;
		enabled = true;
	}

	public void PlayReverse() {
		_direction = -1;
		enabled = true;
	}

	void Update() {
		_factor = Math.Clamp(_factor + _direction * Time.deltaTime / duration, 0f, 1f);
		transform.localPosition = Vector3.Lerp(from, to, _factor);
		if (_factor == (_direction > 0 ? 1f : 0f)) {
			enabled = false;
		}
	}
}

/// <summary>
/// From when it is enabled, reveals its UILabel's text a few characters a frame.
/// </summary>
public class TypewriterEffect : MonoBehaviour {
	string _text;
	int _shown;

	void OnEnable() {
		_text = GetComponent<UILabel>().text;
		_shown = 0;
	}

	void Update() {
		if (_shown < _text.Length) {
			_shown = Math.Min(_text.Length, _shown + 2);
			GetComponent<UILabel>().text = _text.Substring(0, _shown);
		}
	}

	public void Finish() {
		_shown = _text.Length;
		GetComponent<UILabel>().text = _text;
	}
}

/// <summary>
/// Reads the game's Localization.txt, a CSV whose first row is "KEY,English".
/// </summary>
public static class Localization {
	static Dictionary<string, string> _texts;

	public static string Localize(string key) {
		if (_texts == null) {
			_texts = new Dictionary<string, string>();
			foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt"))) {
				var pair = line.Split(',', 2);
				if (pair.Length == 2) {
					_texts[pair[0]] = pair[1];
				}
			}
		}
		string text;
		return _texts.TryGetValue(key, out text) ? text : key;
	}
}
