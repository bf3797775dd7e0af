/*
 * Serializable stat block for one enemy kind, set in EnemyManager's array and read by Enemy and
 * RandomEnemy.
 */
using UnityEngine;

[System.Serializable]
public class EnemyVariables : object 
{
	public string name;
	public Texture2D texture;
	public int level;
	public int xp;
	public AudioClip[] dead;
	
	#region Character variables
	public int health;
	public int armour;
	public int blockChance;
	public int damage;
	#endregion
}
