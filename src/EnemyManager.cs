/*
 * Holds the enemy prefab, the blood texture and the enemy definitions used by spawners.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public GameObject enemyPrefab;
	public Texture2D blood;
	public EnemyVariables[] enemies;	
}
