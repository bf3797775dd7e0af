/*
 * Runs the turn cycle between the player and the enemies and keeps the array of live enemies.
 * StartGame collects the player and every Enemy-tagged object at the end of the frame, and only
 * after that does AddEnemy append newcomers. RemoveEnemy drops a dead enemy, compacts the array
 * and grants its xp. EndPlayerTurn starts enemy 0, and each EndEnemyTurn starts the next one until
 * all have acted; then the player's turn begins.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour 
{
	private GameObject player;
	private GameObject[] enemies;
	[HideInInspector] private bool canAddEnemy;
	public int enemyTurn;
	private int enemiesIsReady;

	public void Start()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void StartGame()
	{
		StartCoroutine("StartGame2");
	}
	
	private IEnumerator StartGame2() 
   	{
        yield return new WaitForEndOfFrame();
		
		player = GameObject.Find("Player");
		enemies = GameObject.FindGameObjectsWithTag("Enemy");
		canAddEnemy = true;
    }
	
	public void RemoveEnemy(GameObject _gameobject)
	{
		for (int i = 0; i < enemies.Length; i++) 
		{
			if (enemies[i] == _gameobject)
			{
				enemies[i] = null;
			}
			SortEnemyArray();
		}
		player.GetComponent<Player>().AddXp(_gameobject.GetComponent<Enemy>().enemyVariables.xp);
	}
	
	public void AddEnemy(GameObject _gameobject)
	{
		if (canAddEnemy)
		{
			GameObject[] tmp1 = enemies;

    		enemies = new GameObject[enemies.Length + 1];

			for (int x = 0; x < tmp1.Length; x++)
		 	{
				enemies[x] = tmp1[x];
		 	}

		 	enemies[enemies.Length - 1] = _gameobject;
		}
	}
	
	/// <summary>
	/// Moves each null one slot right in a single pass, then keeps the first count entries; e.g.
	/// [A, null, B] becomes [A, B, null] and then [A, B].
	/// </summary>
	private void SortEnemyArray()
	{
		for (int i = 0; i < enemies.Length; i++) 
		{
			if (enemies[i] == null && i+1 < enemies.Length)
			{
				enemies[i] = enemies[i+1];
				enemies[i+1] = null;
			}
		}
		
		int count = 0;
		for (int i = 0; i < enemies.Length; i++) 
		{
			if (enemies[i] != null)
			{
				count++;
			}
		}
		
		GameObject[] tmp1 = new GameObject[count];
		for (int i = 0; i < count; i++) 
		{
				tmp1[i] = enemies[i];
		}
		enemies = tmp1;
	}
	
	public void EndPlayerTurn()
	{
		if (enemies.Length == 0)
		{
			player.GetComponent<Player>().StartTurn();
		}
		else
		{
			enemyTurn = 0;
			enemiesIsReady = 0;			
			enemies[enemyTurn].GetComponent<Enemy>().StartTurn();
		}
	}
	
	public void EndEnemyTurn()
	{

		enemiesIsReady = enemiesIsReady + 1;
		enemyTurn = enemyTurn + 1;
		// Both counters advance together; once every enemy has ended its turn, control returns to
		// the player.
		if (enemiesIsReady >= enemies.Length)
		{

			player.GetComponent<Player>().StartTurn();
		}
		else
		{
			enemies[enemyTurn].GetComponent<Enemy>().StartTurn();
		}
	}
}
