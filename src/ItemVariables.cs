/*
 * Serializable item definitions: a category enum, a name, an icon, a level checked against the
 * player's level when spawning, stat modifiers and an equip sound.
 */
using UnityEngine;

[System.Serializable]
public class ItemVariables : object 
{
	public enum type
	{
		other,
		Helmet,
		BodyArmour,
		Pants,
		Boots,
		Shield,
		Weapon,
		Glove,
		Ring,
		Potion,
		SkillBook,
		Staff
	}
	
	public string name;
	public type ItemType;
	public Texture2D icon;
	public int level;
	public Modifiers modifiers;
	public AudioClip equipSound;
}

/// <summary>
/// Flat stat bonuses an item carries.
/// </summary>
[System.Serializable]
public class Modifiers : object
{
	public int lifePoints;
	public int manaPoints;
	public int armour;
	public int blockChance;
	public int meleePower;
	public int magicPower;
	public int counterChance;
	public int criticalChance;
}
