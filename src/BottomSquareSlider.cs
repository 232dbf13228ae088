/*
 * Highlights the selected character's square in a row of indicator squares and slides the row 36
 * units per index step.
 */
using UnityEngine;

public class BottomSquareSlider : MonoBehaviour {

	private const float _traslationUnit = 36f;
	public GameModeManager gameManager;
	private SelectCharacterAbstract selectCharacterScript;
	public GameObject SquareListContainer;
	private UISprite[] _squares;

	void Start() {
		_squares = SquareListContainer.GetComponentsInChildren<UISprite>();
		selectCharacterScript = gameManager.CurrentSelectCharacterMode;
		int currentCharacter = selectCharacterScript.GetIndexOfCharacterSelected();
		ShowCurrentSquaresList(0, currentCharacter);
	}

	public void ShowCurrentSquaresList(int indexBefore, int indexNext) { 
		// Example: going from index 1 to 3 moves the container by (3-1)*36*-1 = -72 on x. Start
		// passes 0 as the previous index, so the row begins shifted by the current index.
		float newXPosition = (indexNext - indexBefore)*_traslationUnit*-1;
		SquareListContainer.transform.localPosition = new Vector3(SquareListContainer.transform.localPosition.x + newXPosition,
		                                                          SquareListContainer.transform.localPosition.y,
		                                                          SquareListContainer.transform.localPosition.z);
		
		// Both indices must lie within the squares found under the container.
		var oldQuadrado = _squares[indexBefore];
		oldQuadrado.height = 20;
		oldQuadrado.width = 20;
		oldQuadrado.color = new Color32 (100, 100, 100, 100);
		
		var newQuadrado = _squares[indexNext];
		newQuadrado.height = 30;
		newQuadrado.width = 30;
		newQuadrado.color = new Color32 (255, 255, 255, 255);
	}
}
