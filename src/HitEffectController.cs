/*
 * Maps each AttackType to the hit-effect object set for it in the inspector list, so callers can
 * look up an effect by attack.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HitEffectController : MonoBehaviour {

	//-----------------REFS-----------------//
	[SerializeField]
	public List<HitAttackType> hitAttacks;

	//-----------------ENUMS-----------------//
	public enum AttackType{
		attack1_hit1,
		attack1_hit2,
		attack2_hit1,
		attack2_hit2,
		attack3_hit1,
		attack3_hit2,
		attack3_hit3,
		attack4_hit1,
		attack4_hit2,
		attack4_hit3,
		attack5_hit1,
		attack5_hit2,
		attack5_hit3
	}

	public HitAttackType GetHitAttackType(AttackType type){
		// Returns the first entry with that type; First throws if none matches.
		return hitAttacks.First(x => x.type == type);
	}

	public GameObject GetHitAttackTypePrefab(AttackType type){
		return hitAttacks.First(x => x.type == type).hit;
	}

	//-----------------CLASES-----------------//
	[System.Serializable]
	public class HitAttackType {
		public string name;
		public GameObject hit;
		public AttackType type;
	}
}
