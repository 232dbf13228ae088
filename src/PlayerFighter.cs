/*
 * DoDamage subtracts with no lower bound, so LifePoints can drop below zero.
 */
using UnityEngine;

public class PlayerFighter : MonoBehaviour {
	public int LifePoints;

	public void DoDamage(int damage) {
		LifePoints -= damage;
	}
}
