/*
 * Drives one grid enemy: it loads its stats, draws a health bar, chases and attacks the player,
 * and dies. Setup must run after enemyVariables is assigned, because it copies the stats from it
 * and registers the enemy with GameManager. On each turn GameManager calls StartTurn. If the
 * player is in a neighbouring cell the enemy attacks; otherwise it takes one step along a
 * depth-first path found by raycasting grid cells. Control then goes back through EndEnemyTurn.
 * Hit lowers health and, at zero, leaves a blood mesh, plays a death sound and destroys the enemy
 * after one second.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	
	[HideInInspector] public EnemyVariables enemyVariables;
	private int maxHealth;
	private int health;
	private int damage;
	
	public Texture2D healthBarBg1;
	public Texture2D healthBar;
	public GameObject damageText;
	public GameObject zombieText;
	
	private GameObject gameManager;
	private GameObject player;
	private bool debug;
	private bool dead;
	/// <summary>
	/// Length of the shortest route to the player found so far in the current search; branches that
	/// cannot beat it are cut. Reset by the top-level call of each search.
	/// </summary>
	private int movesInShortestPath = int.MaxValue;

	/// <summary>
	/// Death lines shown by Hit, which picks only from the first 20 entries.
	/// </summary>
	private string[] zombieText3 = {".....", "who am i?",
	                                       "......", "......",
	                                      "i'm hugry...", ".....",
	                                      "grrrrr..", "bzzz..",
	                                      "..er..", "geee..",
	                                      "grrrrr..", "i can't remember..",
	                                      "maybe..", "stop..",
	                                      "eeeek..", "alas..",
	                                      "......", "eh?..",
	                                      "ouch...", ".....",
	                                      "rip....", ".....",
	                                      ".....", "roar..",
	                                      "where are she?", "oh..no..",
	                                     ".. hear me", "where's the way out?",
	                                      ".....", "grrrrr..",
	                                      "fie..", "..attack me?",
	                                      "grrrrr..", "grrrrr..",
	                                      "the last thing..", "grrrrr..",
	                                      "grrrrr..", ".....",
	                                      "gulp..", ".....",
	                                      "gosh..", ".....",
	                                      "hoy..", "shhhh....",
	                                      ".....", "where is this?",
	                                      ".....", "growl..",
	                                      "brrrrr..", ".....",
	                                      "grrrrr..", "golly..",
	                                      "Why do they.. ", "chop chop..",
	                                      "they don't..", "who am i?",
	                                      ".....", "glug.",
	                                      "gag..", "... anything",
	                                      "... i remember", };
	
	/// <summary>
	/// Must be called after enemyVariables is set: it copies health and damage, applies the texture
	/// to the Mesh child and registers with GameManager, which ignores the registration until
	/// StartGame has finished.
	/// </summary>
	public void Setup()
	{
		gameManager = GameObject.Find("Manager");
		player = GameObject.Find("Player");
		maxHealth = enemyVariables.health;
		health = enemyVariables.health;
		damage = enemyVariables.damage;
		transform.Find("Mesh").GetComponent<Renderer>().material.mainTexture = enemyVariables.texture;
		gameManager.GetComponent<GameManager>().AddEnemy(gameObject);
	}
	
	private void OnGUI()
	{
		if (!dead)
		{
			// The bar appears only while the enemy is alive and has taken damage.
			if (health < maxHealth)
			{
				// Pixels per health point for a 60 px bar; e.g. maxHealth 20 and health 5 give 3 *
				// 5 = 15 px of fill.
				float res = 60f/maxHealth;
				Vector3 ScreenPos = Camera.main.WorldToScreenPoint(transform.position);
				
				// GUI y grows downward while screen points grow upward, hence Screen.height - y;
				// the -30 centres the bar and -100 lifts it above the enemy.
				GUI.DrawTexture(new Rect(ScreenPos.x - 30, Screen.height - ScreenPos.y-100f, 60, 7), healthBarBg1);
				GUI.DrawTexture(new Rect(ScreenPos.x - 30, Screen.height - ScreenPos.y-100f, res*health, 7), healthBar);
			}	
		}
	}
	
	public void Hit(int _damage)
	{
		GameObject GO = Instantiate(damageText, transform.position, Quaternion.identity) as GameObject;
		GO.GetComponent<TextMesh>().text = "-" + _damage;
		GO.GetComponent<Renderer>().material.color = Color.red;
		
		// Health can go below zero here and is clamped to 0 on death.
		health = health - _damage;
		
		if (health <= 0)
		{
			dead = true;
			health = 0;
			
			GameObject GO1 = Instantiate(zombieText, transform.position, Quaternion.identity) as GameObject;
			int rNumb = Random.Range(0,20);
			GO1.GetComponent<TextMesh>().text = zombieText3[rNumb].ToString();
			GO1.GetComponent<Renderer>().material.color = Color.white;
			
			// GameManager takes the enemy out of the turn order and grants its xp to the player.
			gameManager.GetComponent<GameManager>().RemoveEnemy(gameObject);
			// Without the collider, raycasts in pathfinding and neighbour checks no longer find
			// this enemy during its last second.
			Destroy(GetComponent<BoxCollider>());
			transform.position = new Vector3(transform.position.x, transform.position.y, -0.1f);
			
			GameObject go = transform.Find ("Mesh").gameObject;
			
			// Detaching the Mesh child lets it outlive Destroy(gameObject) and remain as a blood
			// decal under the parent.
			go.transform.parent = transform.parent;
			go.GetComponent<Renderer>().material.mainTexture = gameManager.GetComponent<EnemyManager>().blood;
			go.name = "Blood";
			
			GetComponent<AudioSource>().clip = enemyVariables.dead[Random.Range(0,enemyVariables.dead.Length)];
			GetComponent<AudioSource>().Play();
			
			StartCoroutine("DestroyGo");
		}
		
	}
	
	private void zombieTextDead()
	{
		// Looks the text up by clone name rather than keeping the instance Hit created.
		GameObject GO = GameObject.Find ("ZombieText(Clone)");
		Destroy(GO);
	}
	
	private void Move()
	{
		// Element 0 is the cell at the enemy's own position, so element 1 is the first step. Move
		// runs only when the player is not adjacent, so the path has at least three cells.
		GameObject[] tmp = FindPath(transform.position, 1, true);
		if (tmp != null)
		{
			transform.position = new Vector3(tmp[1].transform.position.x, tmp[1].transform.position.y, transform.position.z);
			SetZPosition();
		}
	}
	
	/// <summary>
	/// Depth-first search over cells one unit apart, returning the cells from _pos to the player
	/// inclusive, or null. A cell blocks when nothing is hit, or it is Roof, Wall, Water, Stairs,
	/// Path or another enemy. Cells on the current branch are retagged Path and restored on return,
	/// so the search cannot loop. Neighbours are tried left, up, right, down; a later one replaces
	/// the kept result only when strictly shorter.
	/// </summary>
	private GameObject[] FindPath(Vector3 _pos, int _length, bool _first)
	{
		// Depth cap: the player must be found at depth 10 or less, so a returned path has at most
		// 10 cells.
		if (_length > 10)
		{
			return null;
		}
		GameObject tmp = GetObjectOnPosition(_pos);
		if (tmp == null || tmp.tag == "Roof") {
			return null;
		}
		// A branch already as long as the best route found cannot improve on it.
		if (movesInShortestPath <= _length)
		{
			if (debug)
			{
				Debug.Log("Breaking because of the RememberShortestPathIgnoreLonger rule (" + movesInShortestPath + " <= " + _length + ")");
			}			
			return null;
		}
		
		if (tmp.tag == "Player")
		{
			// E.g. with the player two cells left, it is reached at depth 3 and the path [start
			// cell, middle cell, player cell] is built on the way back up.
			if (movesInShortestPath > _length)
			{
				if (debug)
				{
					Debug.Log("Found shorter route (" + movesInShortestPath + " > " + _length + ")");
				}
				movesInShortestPath = _length;
			}
			
			if (debug)
			{
				Debug.Log("Reached the end with length of " + _length);
			}
			GameObject[] returnPath = new GameObject[1];
			returnPath[0] = tmp;
			return returnPath;
		}
		
		// Only other enemies block; at depth 1 the ray may hit this enemy itself.
		if (tmp.tag == "Enemy" && tmp != gameObject)
		{
			return null;
		}
		
		if (tmp.tag == "Path")
		{
			return null;
		}
		
		if (tmp.tag == "Wall" || tmp.tag == "Water" || tmp.tag == "Stairs")
		{
			return null;
		}

		// Only the top-level call resets the best length, after the start cell has passed the
		// checks.
		if (_first)
		{
			movesInShortestPath = int.MaxValue;
		}
		
		string checkPoint = string.Empty;

		checkPoint = tmp.tag;
		// Temporary mark so the recursive calls below treat this cell as blocked.
		tmp.tag = "Path";
		
		GameObject[] returnPath2 = new GameObject[30];
		returnPath2 = FindPath(new Vector3(_pos.x - 1, _pos.y, _pos.z), _length + 1, false);
		GameObject[] tmpPath = FindPath(new Vector3(_pos.x, _pos.y + 1, _pos.z), _length + 1, false);
		if (tmpPath != null)
		{
			if (returnPath2 == null || tmpPath.Length < returnPath2.Length)
			{
				returnPath2 = tmpPath;
			}
		}
		tmpPath = FindPath(new Vector3(_pos.x + 1, _pos.y, _pos.z), _length + 1, false);
		if (tmpPath != null)
		{
			if (returnPath2 == null || tmpPath.Length < returnPath2.Length)
			{
				returnPath2 = tmpPath;
			}
		}
		tmpPath = FindPath(new Vector3(_pos.x, _pos.y - 1, _pos.z), _length + 1, false);
		if (tmpPath != null)
		{
			if (returnPath2 == null || tmpPath.Length < returnPath2.Length)
			{
				returnPath2 = tmpPath;
			}
		}
		
		// Prepends this cell, so each level adds one element and the top-level result starts at
		// the start cell.
		if (returnPath2 != null)
		{
			GameObject[] copyPath = returnPath2;
			returnPath2 = new GameObject[returnPath2.Length + 1];
			for (int i = 0; i < returnPath2.Length - 1; i++)
			{
				returnPath2[i + 1] = copyPath[i];
			}
			returnPath2[0] = tmp;
		}

		// Restoring the tag lets other branches and later searches use the cell again; every early
		// return above happens before the retag.
		tmp.tag = checkPoint;
		return returnPath2;
	}
	
    private Vector3[] AddPositionToPath(Vector3[] path, Vector3 newPosition, int length)
    {
        Vector3[] returnValue = new Vector3[path.Length + 1];
        for (int i = 0; i < path.Length; i++)
        {
            returnValue[i] = path[i];
        }
        returnValue[length] = newPosition;
        return returnValue;
    }
	
	
	/// <summary>
	/// Casts along +z. Off the map nothing is hit, and it returns null.
	/// </summary>
	private GameObject GetObjectOnPosition(Vector3 _pos)
	{
		RaycastHit hit;
		if (Physics.Raycast(_pos, Vector3.forward, out hit))
		{
			return hit.transform.gameObject;
		}
		return null;
	}
	
	private void SetZPosition()
	{
		// Depth follows the row: z = -1 + y * 0.001, so y = 5 gives -0.995.
		transform.position = new Vector3(transform.position.x,transform.position.y,-1 + transform.position.y * 0.001f);
	}
	
	private void AttackPlayer()
	{
		player.GetComponent<Player>().Hit(damage, gameObject);
	}
	
	public void StartTurn()
	{		
		// Enemies farther than 10 units end their turn at once, which synchronously starts the
		// next enemy's turn in GameManager.
		if (Vector3.Distance(player.transform.position, transform.position) < 10)
		{
			SetZPosition();
			// The null-conditional makes an empty cell compare as not the player. Cells are
			// checked up, down, left, right.
			if (GetObjectOnPosition(transform.position + new Vector3(0,1,0))?.tag == "Player")
			{
				AttackPlayer();
			}
			else if (GetObjectOnPosition(transform.position - new Vector3(0,1,0))?.tag == "Player")
			{
				AttackPlayer();
			}
			else if (GetObjectOnPosition(transform.position - new Vector3(1,0,0))?.tag == "Player")
			{
				AttackPlayer();
			}
			else if (GetObjectOnPosition(transform.position + new Vector3(1,0,0))?.tag == "Player")
			{
				AttackPlayer();
			}
			else
			{
			Move();
			}
			// Hands the turn back at the end of the current frame rather than inside this call.
			StartCoroutine("waitEndTurn");
		}
		else
		{
			EndTurn();
		}
	}
	
	private IEnumerator waitEndTurn()
	{
		yield return new WaitForEndOfFrame();
		EndTurn();	
	}

	private void EndTurn()
	{
		gameManager.GetComponent<GameManager>().EndEnemyTurn();
	}
	
	private IEnumerator DestroyGo()
	{
		yield return new WaitForSeconds(1.0f);
		zombieTextDead();
		Destroy(gameObject);
	}
}
