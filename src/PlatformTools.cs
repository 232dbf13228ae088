using System.Linq;
using UnityEngine;

public static class PlatformTools {

	public enum Achievements {
		Complete1000Attacks,
		DefeatMoolk,
		Kill100Vinnie,
		Kill100Moolk,
		Kill100Dynamite,
		Kill100Kassandra,
		Kill100Xraptor,
		Kill100Fightonator
	}

	public static class Platform {

		/// <summary>
		/// Adds one step and reports the progress in percent, out of the steps in the achievement's name
		/// (1000 for Complete1000Attacks, 1 for a name without a number).
		/// </summary>
		public static void IncrementAchievement(Achievements achievement) {
			string id = achievement.ToString();
			int steps = PlayerPrefs.GetInt("Achievement" + id, 0) + 1;
			PlayerPrefs.SetInt("Achievement" + id, steps);
			int total;
			if (!int.TryParse(new string(id.Where(char.IsDigit).ToArray()), out total)) {
				total = 1;
			}
			Social.ReportProgress(id, 100.0 * steps / total, success => Log.Debug("Achievement " + id + " reported: " + success));
		}
	}
}
