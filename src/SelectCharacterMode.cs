using Puppycode.Util;

public class SelectCharacterMode : SelectCharacterAbstract {

	/// <summary>
	/// The position in CharacterType of the player's saved character.
	/// </summary>
	public override int GetIndexOfCharacterSelected() {
		return (int)PuppyPlayerPrefs.Deserialize<CharacterTypeToPrefab.CharacterType>("PlayerCharacterType");
	}
}
