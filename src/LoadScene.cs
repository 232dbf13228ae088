/*
 * LoadBuiltInScene replaces the current level with the level named sceneName.
 */
using UnityEngine;

public class LoadScene : MonoBehaviour {
	public string sceneName;

	public void LoadBuiltInScene() {
		Application.LoadLevel(sceneName);
	}
}
