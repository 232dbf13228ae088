/*
 * Base for selection modes that report the chosen character's index.
 */
using UnityEngine;

public abstract class SelectCharacterAbstract : MonoBehaviour {
	public abstract int GetIndexOfCharacterSelected();
}
