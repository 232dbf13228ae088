/*
 * Each time it is enabled, waits startDelay seconds, disables the collider, then destroys the
 * object one second later.
 */
using UnityEngine;
using System.Collections;

public class DestroyObjectScale : MonoBehaviour {
	
	public float startDelay;
	public float time;
	
	void OnEnable () {
		StartCoroutine(ScaleAndDestroy());
	}
	
	IEnumerator ScaleAndDestroy(){
		yield return new WaitForSeconds(startDelay);
		GetComponent<Collider>().enabled = false;
		Destroy(this.gameObject, 1f);
	}
}
