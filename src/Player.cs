using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player. It acts once a turn: a held direction button hits the enemy, steps onto the floor
/// or takes the stairs one tile that way. UIManager forwards the on-screen buttons here.
/// </summary>
public class Player : MonoBehaviour
{
	public int level = 1;
	public int xp;
	public int health;
	public int damage;
	[HideInInspector] public bool dead;
	[HideInInspector] public List<ItemVariables> inventory;

	private bool myTurn = true;
	/// <summary>
	/// The held direction, or zero when no direction button is down.
	/// </summary>
	private Vector3 move;
	private bool inventoryOpen;
	private bool charOpen;
	private bool menuOpen;
	private bool invenDown;
	private bool charDown;
	private bool menuDown;

	private void Start()
	{
		// A living player goes on to the next dungeon.
		DontDestroyOnLoad(gameObject);
		inventory = new List<ItemVariables>();
	}

	/// <summary>
	/// Looks at the tile one step in the held direction, as Enemy does, and acts on it. A wall,
	/// water or nothing does not spend the turn.
	/// </summary>
	private void Update()
	{
		if (!myTurn || dead || menuOpen || move == new Vector3(0, 0, 0))
		{
			return;
		}
		RaycastHit hit;
		if (!Physics.Raycast(transform.position + move, Vector3.forward, out hit))
		{
			return;
		}
		GameObject tile = hit.transform.gameObject;
		if (tile.tag == "Enemy")
		{
			tile.GetComponent<Enemy>().Hit(damage);
		}
		else if (tile.tag == "Floor")
		{
			transform.position = new Vector3(tile.transform.position.x, tile.transform.position.y, -1);
			PickUp(tile);
		}
		else if (tile.tag == "Stairs")
		{
			// The new DungeonGenerator finds the parked player, places it and turns it on.
			enabled = false;
			transform.position = new Vector3(-1000, 0, 0);
			Application.LoadLevel(0);
			return;
		}
		else
		{
			return;
		}
		myTurn = false;
		GameObject.Find("Manager").GetComponent<GameManager>().EndPlayerTurn();
	}

	/// <summary>
	/// An item that RandomItem parented to the tile goes into the inventory.
	/// </summary>
	private void PickUp(GameObject _tile)
	{
		Item item = _tile.GetComponentInChildren<Item>();
		if (item != null)
		{
			inventory.Add(item.itemVariables);
			Destroy(item.gameObject);
		}
	}

	private void OnGUI()
	{
		if (inventoryOpen)
		{
			GUI.Box(new Rect(10, 10, 200, 20), "Inventory");
			for (int i = 0; i < inventory.Count; i++)
			{
				GUI.Label(new Rect(10, 30 + i * 20, 200, 20), inventory[i].name);
			}
		}
		if (charOpen)
		{
			GUI.Box(new Rect(220, 10, 200, 20), "Character");
			GUI.Label(new Rect(220, 30, 200, 20), "Level: " + level + "  Xp: " + xp + "  Health: " + health + "  Damage: " + damage);
		}
		if (menuOpen)
		{
			GUI.Box(new Rect(430, 10, 200, 20), "Menu: paused");
		}
	}

	/// <summary>
	/// The player's turn comes back after the enemies.
	/// </summary>
	public void StartTurn()
	{
		myTurn = true;
	}

	/// <summary>
	/// At 0 health or below the player is dead and the scene loads again, where the new
	/// DungeonGenerator replaces it.
	/// </summary>
	public void Hit(int _damage, GameObject _enemy)
	{
		health = health - _damage;
		if (health <= 0)
		{
			health = 0;
			dead = true;
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// The level rises by one each time xp reaches level * 100.
	/// </summary>
	public void AddXp(int _xp)
	{
		xp = xp + _xp;
		while (xp >= level * 100)
		{
			level++;
		}
	}

	private void Hold(Vector3 _direction)
	{
		move = _direction;
	}

	/// <summary>
	/// Lets a direction go, unless another one was pressed since.
	/// </summary>
	private void Release(Vector3 _direction)
	{
		if (move == _direction)
		{
			move = new Vector3(0, 0, 0);
		}
	}

	public void RightClick() { Hold(new Vector3(1, 0, 0)); }
	public void RightClickup() { Release(new Vector3(1, 0, 0)); }
	public void LeftClick() { Hold(new Vector3(-1, 0, 0)); }
	public void LeftClickup() { Release(new Vector3(-1, 0, 0)); }
	public void UpClick() { Hold(new Vector3(0, 1, 0)); }
	public void UpClickup() { Release(new Vector3(0, 1, 0)); }
	public void DownClick() { Hold(new Vector3(0, -1, 0)); }
	public void DownClickup() { Release(new Vector3(0, -1, 0)); }

	/// <summary>
	/// A press opens or closes the panel; holding the button down does not toggle it again.
	/// </summary>
	public void invenClick()
	{
		inventoryOpen = invenDown ? inventoryOpen : !inventoryOpen;
		invenDown = true;
	}

	public void invenClickup() { invenDown = false; }

	public void charClick()
	{
		charOpen = charDown ? charOpen : !charOpen;
		charDown = true;
	}

	public void charClickup() { charDown = false; }

	/// <summary>
	/// While the menu is open the game is paused: the player takes no step.
	/// </summary>
	public void menuClick()
	{
		menuOpen = menuDown ? menuOpen : !menuOpen;
		menuDown = true;
	}

	public void menuClickup() { menuDown = false; }
}
