/*
 * Links a fighter pivot to its opponent's pivot for AnimationAlerter.
 */
using UnityEngine;

public class OpponentRef : MonoBehaviour {  
	public GameObject gameFighterOpponetPivot;
}
