/*
 * Holds one playable character's data as serialized inspector fields. These cover its type and
 * texts, attack, defense and life with their base values, experience and levels, unlock state and
 * links, selected skin and background.
 */
using UnityEngine;

public class Character : MonoBehaviour {
    [SerializeField]
    public CharacterTypeToPrefab.CharacterType Type;
    [SerializeField]
    public string characterName;
    [SerializeField]
    public string characterDescription;
    [SerializeField]
    public float pointsPrimary;
    [SerializeField]
    public float pointsSecondary;
    [SerializeField]
    public float pointsSpecial;
    [SerializeField]
    public int Attack;
    [SerializeField]
    public int Life;
    [SerializeField]
    public int Defense;
    [SerializeField]
    public int Experience;
    [SerializeField]
    public int UpgradedLevel;
    [SerializeField]
    public int RealLevel;
    [SerializeField]
    public bool unlocked;
    [SerializeField]
    public int SelectedSkin;
    [SerializeField]
    public int BaseAttack = 5;
    [SerializeField]
    public int BaseDefense = 5;
    [SerializeField]
    public int BaseLife = 6;
    [SerializeField]
    public CharacterTypeToPrefab.CharacterType UnlockedBy;
    [SerializeField]
    public CharacterTypeToPrefab.CharacterType Unlocks;
    [SerializeField]
    public GameObject background;
}
