using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scene on the stand-in: a repeatable dungeon, the player's room, enemies
/// spawned as RandomEnemy spawns them, and button presses through the UIManager.
/// </summary>
static class Play
{
	/// <summary>
	/// A 6 by 6 dungeon in which no enemy has spawned near the player.
	/// </summary>
	public static Player Start(int _seed = 18, params string[] _args)
	{
		Random.InitState(_seed);
		ExampleScene.Load(_args);
		ExampleScene.RunUntilGenerated();
		Host.Frame();
		return Player;
	}

	public static Player Player { get { return GameObject.Find("Player").GetComponent<Player>(); } }

	public static UIManager UI { get { return GameObject.Find("Canvas").GetComponent<UIManager>(); } }

	/// <summary>
	/// The centre of the player's room, at the player's depth.
	/// </summary>
	public static Vector3 Centre
	{
		get
		{
			Vector3 p = Player.transform.position;
			return new Vector3((float)System.Math.Round(p.x / 11) * 11, (float)System.Math.Round(p.y / 11) * 11, -1);
		}
	}

	public static void Frames(int _count)
	{
		for (int i = 0; i < _count; i++)
		{
			Host.Frame();
		}
	}

	/// <summary>
	/// Puts the player at _x, _y from its room's centre.
	/// </summary>
	public static Vector3 Place(float _x, float _y)
	{
		Player.transform.position = Centre + new Vector3(_x, _y, 0);
		return Player.transform.position;
	}

	/// <summary>
	/// An enemy of the manager's table, set up as RandomEnemy does, at _x, _y from the room's centre.
	/// </summary>
	public static GameObject Enemy(int _kind, float _x, float _y)
	{
		EnemyManager manager = GameObject.Find("Manager").GetComponent<EnemyManager>();
		GameObject go = (GameObject)Object.Instantiate(manager.enemyPrefab, Centre + new Vector3(_x, _y, 0.5f), Quaternion.identity);
		go.GetComponent<Enemy>().enemyVariables = manager.enemies[_kind];
		go.GetComponent<Enemy>().Setup();
		return go;
	}

	public static GameObject At(Vector3 _position)
	{
		RaycastHit hit;
		return Physics.Raycast(_position, Vector3.forward, out hit) ? hit.transform.gameObject : null;
	}

	/// <summary>
	/// Presses a direction for one frame, releases it, and lets the enemies act.
	/// </summary>
	public static void Step(System.Action _press, System.Action _release)
	{
		_press();
		Host.Frame();
		_release();
		Frames(5);
	}

	public static void Right() { Step(UI.RightClick, UI.RightClickUp); }
}
