/*
 * Keeps integer game counters in four sets: the current match, the game, the active character and
 * overall. Each set is stored in PlayerPrefs as a comma-separated key=value string. Start creates
 * the sets with every known key at zero and loads the saved game, global and character sets; the
 * match set is not loaded, so it starts from zero. increaseData adds to the same key in all four
 * sets and, for many keys, sends an analytics event and increments platform achievements. Start
 * must run before increaseData, and SaveData writes all four sets back, including from OnDestroy.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Puppycode.Util;
using UnityEngine.Analytics;

public class PlayerStatistics : MonoBehaviour {

	public Statistics matchStatistics;
	public Statistics gameStatistics;
	public Statistics characterStatistics;
	public Statistics globalStatistics;
	private string activeCharacter;

	public void Start(){
		this.matchStatistics = new Statistics();
		this.gameStatistics = new Statistics();
		this.globalStatistics = new Statistics();
		this.characterStatistics = new Statistics();
		// The active character's name, read from the saved PlayerCharacterType, forms the
		// character set's storage key; a type named X is stored under XStatistics.
		CharacterTypeToPrefab.CharacterType characterType = PuppyPlayerPrefs.Deserialize<CharacterTypeToPrefab.CharacterType>(
			"PlayerCharacterType");
		activeCharacter = Enum.GetName(typeof(CharacterTypeToPrefab.CharacterType), characterType);
		gameStatistics.loadData("gameStatistics");
		globalStatistics.loadData("globalStatistics");
		characterStatistics.loadData(activeCharacter + "Statistics");

	}

	/// <summary>
	/// Loads another character's saved set without touching this component's sets; keys absent from
	/// storage stay at zero.
	/// </summary>
	public static Statistics getCustomCharacterStatistics(CharacterTypeToPrefab.CharacterType characterType){
		Statistics stat = new Statistics();
		stat.loadData(Enum.GetName(typeof(CharacterTypeToPrefab.CharacterType), characterType) + "Statistics");
		return stat;
	}

	public void SaveData(){
		gameStatistics.saveData("gameStatistics");
		globalStatistics.saveData("globalStatistics");
		characterStatistics.saveData(activeCharacter + "Statistics");
		matchStatistics.saveData("matchStatistics");
	}

	/// <summary>
	/// Saves all four sets when the object is destroyed, such as when its scene unloads.
	/// </summary>
	public void OnDestroy(){
		Log.Warn("Destroying player statistics!!!!!");
		SaveData();
	}

	/// <summary>
	/// Each new set is seeded with the fixed key list at zero, so loading only overwrites or adds
	/// keys, and saved keys outside the list are kept too.
	/// </summary>
	public class Statistics{
		public Dictionary<string, int> values;

		public Statistics(){
			this.values = new Dictionary<string, int>();
			this.values.Add("Attack1Tiles", 0);
			this.values.Add("Attack2Tiles", 0);
			this.values.Add("Attack3Tiles", 0);
			this.values.Add("FailedTiles", 0);
			this.values.Add("Attack1Counter", 0);
			this.values.Add("Attack2Counter", 0);
			this.values.Add("Attack3Counter", 0);
			this.values.Add("DoubleComboCounter", 0);
			this.values.Add("TripleComboCounter", 0);
			this.values.Add("DefenseHits", 0);
			this.values.Add("DefenseCompletedCount", 0);
			this.values.Add("DefenseFailedCount", 0);
			this.values.Add("TimePlayed", 0);
			this.values.Add("TurnsPlayed", 0);
			this.values.Add("SurvivalPoints", 0);
			this.values.Add("TotalDeaths", 0);
			this.values.Add("TotalWins", 0);
			this.values.Add("PlayerLevel", 0);

			this.values.Add("MatchesWonAgainstVinnie", 0);
			this.values.Add("MatchesWonAgainstMoolk", 0);
			this.values.Add("MatchesWonAgainstDinnamite", 0);
			this.values.Add("MatchesWonAgainstBonus", 0);
			this.values.Add("MatchesWonAgainstKassandra", 0);
			this.values.Add("MatchesWonAgainstXRaptor", 0);
			this.values.Add("MatchesWonAgainstFightonator", 0);

			this.values.Add("MatchesLostAgainstVinnie", 0);
			this.values.Add("MatchesLostAgainstMoolk", 0);
			this.values.Add("MatchesLostAgainstDinnamite", 0);
			this.values.Add("MatchesLostAgainstBonus", 0);
			this.values.Add("MatchesLostAgainstKassandra", 0);
			this.values.Add("MatchesLostAgainstXRaptor", 0);
			this.values.Add("MatchesLostAgainstFightonator", 0);
		}

		public void loadData(string setKey){
			// Missing or empty storage leaves the seeded values. Each field needs '=' followed by
			// an integer, otherwise the index or int.Parse throws. Example:
			// "TotalWins=3,TotalDeaths=1" sets TotalWins to 3 and TotalDeaths to 1.
			string stats = PlayerPrefs.GetString(setKey, string.Empty);
			if (stats != string.Empty) {
				string[] dataFields = stats.Split(',');
				foreach(string col in dataFields){
					string key = col.Split('=')[0];
					int value = int.Parse(col.Split('=')[1]);
					values[key] = value;
				}
			}
		}

		public void saveData(string setKey){
			string statSetter = string.Empty;
				// Each pair is written as key=value followed by a comma, and the last comma is cut
				// off below, giving the format loadData splits. Example: Attack1Tiles=2 and
				// FailedTiles=0 give "Attack1Tiles=2,FailedTiles=0".
				foreach(KeyValuePair<string, int> pair in values){
					statSetter += pair.Key + "=" + pair.Value.ToString();
					statSetter += ",";
				}
				statSetter = statSetter.Remove(statSetter.Length - 1, 1);
				PlayerPrefs.SetString(setKey, statSetter);
		}

		public void setData(string key, int value){
			// Unknown keys are added rather than rejected.
			if (values.ContainsKey(key)) {
				values[key] = value;
			} else {
				values.Add(key, value);
			}
		}

		public int getData(string key){
			// Returns -1 for an unknown key, which a caller can tell apart from a real zero count.
			if(values.ContainsKey(key)){
				return values[key];
			}
			return -1;
		}

		/// <summary>
		/// Unlike setData, the key must already exist; the indexer throws KeyNotFoundException
		/// otherwise.
		/// </summary>
		public int increaseData(string key, int value){
			values[key] += value;
			return values[key];
		}

	}

	static Dictionary<string,int> me;

	public void increaseData(string key, int value = 1){

		// The same increment goes to all four sets, so the key must exist in each; the seeded keys
		// do.
		matchStatistics.increaseData(key, value);
		gameStatistics.increaseData(key, value);
		globalStatistics.increaseData(key, value);
		characterStatistics.increaseData(key, value);

		// Keys not listed here, and those with empty cases, only change the counters.
		switch(key){

		case "PlayerLevel":
			// Reads the character set after the increment, so the event reports the new level.
			RegisterEvent("Level up (" + characterStatistics.getData("PlayerLevel").ToString() + ")");
			break;
		case "Attack1Tiles":
			RegisterEvent("Attack 1 Tile Click");
			break;
		case "Attack2Tiles":
			RegisterEvent("Attack 2 Tile Click");
			break;
		case "Attack3Tiles":
			RegisterEvent("Attack 3 Tile Click");
			break;
		case "FailedTiles":
			RegisterEvent("Failed Tile Click");
			break;
		case "Attack1Counter":
			RegisterEvent("Completed attack 1");
			// All three completed-attack keys feed the same achievement.
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Complete1000Attacks);
			break;
		case "Attack2Counter":
			RegisterEvent("Completed attack 2");
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Complete1000Attacks);
			break;
		case "Attack3Counter":
			RegisterEvent("Completed attack 3");
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Complete1000Attacks);
			break;
		case "DoubleComboCounter":
			RegisterEvent("Completed Double Combo");
			break;
		case "TripleComboCounter":
			RegisterEvent("Completed Triple Combo");
			break;
		case "DefenseHits":
			RegisterEvent("Defense click");
			break;
		case "DefenseCompletedCount":
			RegisterEvent("Defense Completed");
			break;
		case "DefenseFailedCount":
			RegisterEvent("Defense failed");
			break;
		case "TimePlayed":
			break;
		case "TurnsPlayed":
			break;
		case "SurvivalPoints":
			break;
		case "TotalDeaths":
			RegisterEvent("Match Finished");
			RegisterEvent("Match Lost");
			break;
		case "TotalWins":
			RegisterEvent("Match Finished");
			RegisterEvent("Match Won");
			break;

		case "MatchesWonAgainstVinnie":
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Kill100Vinnie);
			break;
		case "MatchesWonAgainstMoolk":
			// Read after the increment, a global value of 1 means this is the first recorded win
			// against this opponent, so the one-time achievement is sent along with the counter
			// achievement.
			if(globalStatistics.getData(key) == 1){
				PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.DefeatMoolk);
			}
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Kill100Moolk);
			break;
		case "MatchesWonAgainstDinnamite":
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Kill100Dynamite);
			break;
		case "MatchesWonAgainstBonus":
			break;
		case "MatchesWonAgainstKassandra":
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Kill100Kassandra);
			break;
		case "MatchesWonAgainstXRaptor":
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Kill100Xraptor);
			break;
		case "MatchesWonAgainstFightonator":
			PlatformTools.Platform.IncrementAchievement(PlatformTools.Achievements.Kill100Fightonator);
			break;

		case "MatchesLostAgainstVinnie":
			break;
		case "MatchesLostAgainstMoolk":
			break;
		case "MatchesLostAgainstDinnamite":
			break;
		case "MatchesLostAgainstBonus":
			break;
		case "MatchesLostAgainstKassandra":
			break;
		case "MatchesLostAgainstXRaptor":
			break;
		case "MatchesLostAgainstFightonator":
			break;
		}
	}

	/// <summary>
	/// Falls back to "Unknown Character" if reading the saved character throws, and to "Unknown"
	/// for the mode. The defaults are added to the caller's dictionary itself, which must not
	/// already hold GameMode or Character, since Add throws on duplicates.
	/// </summary>
	public static void RegisterEvent(string eventStr, Dictionary<string, object> variables, bool withDefaultVariables = true){
		string character = "Unknown Character";
		try{
			CharacterTypeToPrefab.CharacterType characterType = PuppyPlayerPrefs.Deserialize<CharacterTypeToPrefab.CharacterType>(
				"PlayerCharacterType");
			character = Enum.GetName(typeof(CharacterTypeToPrefab.CharacterType), characterType);
		}
		catch{}
		string mode = PlayerPrefs.GetString("Mode", "Unknown");
		if(withDefaultVariables){
			if(variables == null){
				variables = new Dictionary<string, object>();
			}
			variables.Add("GameMode", mode);
			variables.Add("Character", character);
		}
		Analytics.CustomEvent(eventStr, variables);
	}

	/// <summary>
	/// Shorthand with no extra variables; the defaults are still added unless the flag is false.
	/// </summary>
	public static void RegisterEvent(string eventStr, bool withDefaulVariables = true){
		RegisterEvent(eventStr, null, withDefaulVariables);
	}
}
