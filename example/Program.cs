/*
 * Main saves the chosen character as XML under PlayerCharacterType, gives Scene.Build to the
 * engine as its level builder and runs a first frame before it reads any command. Each input line
 * is split into at most three words: wait runs frames, prefs prints a stored value, show lists an
 * object's components and their public values, and any other pair of words goes to Call. Call
 * finds a field or method on the object's components through reflection, and Convert turns the
 * text into the field's or parameter's type. Every command except wait and prefs runs one frame
 * afterwards, so its effects reach Update before the next line is read.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Puppycode.Util;

/// <summary>
/// Does the engine's part: saves the player's character, loads the level "Game", then feeds it the
/// lines of standard input as a player and the animations would, running a frame after each.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		// Enum.Parse is case-sensitive and throws for a name that is not in CharacterType, which
		// ends the program before any level loads.
		var character = (CharacterTypeToPrefab.CharacterType)Enum.Parse(typeof(CharacterTypeToPrefab.CharacterType), args.Length > 0 ? args[0] : "Vinnie");
		PuppyPlayerPrefs.Serialize("PlayerCharacterType", character);
		Application.SceneBuilder = Scene.Build;
		Application.LoadLevel("Game");
		// Run(0) still runs one frame, so OnEnable and Start run before the first command.
		Application.Run(0);
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// With a count of 3, everything after the second space stays in words[2], so "Fighter1
			// DoDamage 5 6" passes "5 6" to Call, which splits it again.
			var words = line.Trim().Split(' ', 3);
			if (words[0] == "wait" && words.Length > 1) {
				Application.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			} else if (words[0] == "prefs" && words.Length > 1) {
				// The string value is tried first, then the int value; a key that holds neither
				// prints 0.
				Console.WriteLine(words[1] + " = " + PlayerPrefs.GetString(words[1], PlayerPrefs.GetInt(words[1], 0).ToString()));
			} else if (words[0] == "show" && words.Length > 1) {
				Show(words[1]);
				Application.Run(0);
			} else if (words.Length > 1) {
				Call(words[0], words[1], words.Length > 2 ? words[2] : "");
				Application.Run(0);
			} else if (words[0] != "") {
				Console.WriteLine("Commands: <object> <member> [value], wait <seconds>, show <object>, prefs <key>, quit");
			}
		}
	}

	static void Show(string objectName) {
		var go = GameObject.Find(objectName);
		if (go == null) {
			Console.WriteLine("No object " + objectName);
			return;
		}
		Console.WriteLine(go.name + (go.activeSelf ? "" : " (inactive)"));
		foreach (var c in go.GetComponents<Component>()) {
			Console.WriteLine("  " + c.GetType().Name);
			// Members declared on Component and Object are skipped, but Behaviour's enabled still
			// shows; methods and events are listed by GetMembers but printed by neither branch.
			foreach (var m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance).Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))) {
				var field = m as FieldInfo;
				var property = m as PropertyInfo;
				if (field != null) {
					Console.WriteLine("    " + m.Name + " = " + field.GetValue(c));
				} else if (property != null && property.GetIndexParameters().Length == 0) {
					Console.WriteLine("    " + m.Name + " = " + property.GetValue(c));
				}
			}
		}
	}

	/// <summary>
	/// Calls that public method, or sets that field, on the object's first component that has it.
	/// </summary>
	static void Call(string objectName, string member, string value) {
		var go = GameObject.Find(objectName);
		// The first component whose type has any public member of that name, whether field,
		// property or method, instance or static, is chosen.
		var component = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().GetMember(member, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Length > 0);
		if (component == null) {
			Console.WriteLine(go == null ? "No object " + objectName : "No member " + member + " on " + objectName);
			return;
		}
		var field = component.GetType().GetField(member);
		if (field != null) {
			object converted;
			if (Convert(value, field.FieldType, out converted)) {
				field.SetValue(component, converted);
			}
			return;
		}
		var values = value == "" ? new string[0] : value.Split(' ');
		// The first method by that name whose parameter count fits is used: "5" matches
		// DoDamage(int), because 1 value is at most 1 parameter and at least its 1 required one.
		var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == member && m.GetParameters().Length >= values.Length && m.GetParameters().Count(p => !p.IsOptional) <= values.Length);
		if (method == null) {
			Console.WriteLine(member + " does not take " + values.Length + " values");
			return;
		}
		var parameters = method.GetParameters();
		var arguments = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++) {
			if (i >= values.Length) {
				// Trailing parameters that got no text take their declared defaults.
				arguments[i] = parameters[i].DefaultValue;
			} else if (!Convert(values[i], parameters[i].ParameterType, out arguments[i])) {
				return;
			}
		}
		try {
			var result = method.Invoke(method.IsStatic ? null : component, arguments);
			if (result != null) {
				Console.WriteLine(result);
			}
		} catch (TargetInvocationException e) {
			// An exception thrown inside the called method is unwrapped and logged, and the input
			// loop goes on.
			UnityEngine.Debug.LogException(e.InnerException);
		}
	}

	static bool Convert(string value, Type type, out object converted) {
		converted = null;
		try {
			if (type.IsEnum) {
				converted = Enum.Parse(type, value);
			} else if (type == typeof(AudioClip)) {
				converted = new AudioClip { name = value };
			} else {
				// The invariant culture makes "0.5" parse the same under every locale; a type with
				// no conversion from text throws, which the catch reports.
				converted = System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			}
			return true;
		} catch (Exception) {
			Console.WriteLine("Cannot convert \"" + value + "\" to " + type.Name);
			return false;
		}
	}
}
