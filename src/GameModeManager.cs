/*
 * Only holds a reference to the current character selection mode.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour {
	public SelectCharacterAbstract CurrentSelectCharacterMode;
}
