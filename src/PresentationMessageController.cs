/*
 * The first tap completes the typewriter text and shows the tap-to-continue prompt; the next tap
 * loads the configured scene.
 */
using UnityEngine;

public class PresentationMessageController : MonoBehaviour {

	bool messageEnded;
	public TypewriterEffect typeWritterEffect;
	public LoadScene loadScene;
	public UILabel label;

	public void Tap(){
		if(messageEnded){
			loadScene.LoadBuiltInScene();
		}else{
			typeWritterEffect.Finish();
			MessageEnded();
		}
	}

	public void MessageEnded(){
		messageEnded = true;
		label.text = Localization.Localize("TAP_TO_CONTINUE");
	}

}
