/// <summary>
/// Its member order gives the index that the saved selection returns.
/// </summary>
public class CharacterTypeToPrefab {

	public enum CharacterType {
		Vinnie,
		Moolk,
		Dinnamite,
		Bonus,
		Kassandra,
		XRaptor,
		Fightonator
	}
}
