/*
 * Sits on a spawn point and decides once whether to spawn an enemy. It checks at Start and then
 * every second until the player is within 20 units. It then has a 30% chance to spawn an enemy
 * whose level does not exceed the player's, and removes itself in either case.
 */
using UnityEngine;
using System.Collections;

public class RandomEnemy : MonoBehaviour 
{	
	private GameObject player;
	public EnemyVariables[] enemies;
	[HideInInspector] public EnemyVariables[] tmpEnemys;
	[HideInInspector] public EnemyVariables enemy;
	private GameObject enemyPrefab;
	private bool first;
	
	private void Start()
	{
		player = GameObject.Find("Player");
		SpawnEnemy();
	}
	
	private IEnumerator TimeUpdate() 
    {
        yield return new WaitForSeconds(1.0f);
        SpawnEnemy();
    }
	
	private void SpawnEnemy()
	{
		if (Vector3.Distance(player.transform.position, this.transform.position) < 20)
		{
			enemies = GameObject.Find("Manager").GetComponent<EnemyManager>().enemies;
			enemyPrefab = GameObject.Find("Manager").GetComponent<EnemyManager>().enemyPrefab;
			
			if (Random.Range(0,100) < 30)
			{
				GetRandomEnemy();	
			}

			Destroy(GetComponent<RandomEnemy>());
		}	
		
		StartCoroutine("TimeUpdate");	
	}
	
	private void GetRandomEnemy()
	{
		tmpEnemys = new EnemyVariables[1];
		
		int pL = player.GetComponent<Player>().level;
		
		for (int i = 0; i < enemies.Length; i++)
		{
			// level < pL + 1 means a level at most equal to the player's level.
			if (enemies[i].level < pL + 1)
			{
				if (first)
				{
					tmpEnemys[0] = enemies[i];
					first = false;
				}
				else
				{
					EnemyVariables[] tmp1 = tmpEnemys;

    				tmpEnemys = new EnemyVariables[tmp1.Length + 1];

					for (int x = 0; x < tmp1.Length; x++)
		 			{
						tmpEnemys[x] = tmp1[x];
		 			}

		 			tmpEnemys[tmp1.Length] = enemies[i];
				}
			}
		}
		
		// Slot 0 is never filled, so with no candidate nothing spawns.
		if (tmpEnemys.Length == 1) return;

		// Integer Random.Range excludes the upper bound, so this picks an index from 1 to Length -
		// 1; e.g. two candidates give length 3 and index 1 or 2.
		enemy = tmpEnemys[Random.Range(1,tmpEnemys.Length)];

		// Spawned half a unit toward -z and parented to this spawn point.
		GameObject GO = Instantiate(enemyPrefab,transform.position - new Vector3(0, 0, 0.5f),Quaternion.identity) as GameObject;
		GO.transform.parent = transform;
		GO.GetComponent<Enemy>().enemyVariables = enemy;
		// Setup reads enemyVariables, so it must be assigned first, as on the line above.
		GO.GetComponent<Enemy>().Setup();
	}
}
