using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Puppycode.Util {

	/// <summary>
	/// Keeps values in PlayerPrefs as XML. Deserialize throws when the key is missing or unreadable.
	/// </summary>
	public static class PuppyPlayerPrefs {

		public static T Deserialize<T>(string key) {
			var serializer = new XmlSerializer(typeof(T));
			return (T)serializer.Deserialize(new StringReader(PlayerPrefs.GetString(key, string.Empty)));
		}

		public static void Serialize<T>(string key, T value) {
			var writer = new StringWriter();
			new XmlSerializer(typeof(T)).Serialize(writer, value);
			PlayerPrefs.SetString(key, writer.ToString());
		}
	}
}
