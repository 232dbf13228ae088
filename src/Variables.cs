/*
 * Holds totalDamage, which the scene gives to both fighters' transitioners.
 */
using UnityEngine;

public class Variables : MonoBehaviour {
	public int totalDamage;
}
