using UnityEngine;

/// <summary>
/// Does the engine's part for the scripts: builds in code the prefabs and the scene objects that
/// they look up by name, tag or inspector field. All art is blank Texture2D placeholders.
/// </summary>
public static class ExampleScene
{
	public static readonly string[] exitSets = { "E", "N", "NE", "NS", "NSE", "NSW", "NSWE", "NW", "NWE", "S", "SE", "SW", "SWE", "W", "WE" };

	private static int size;
	private static bool type;
	private static string marker;
	private static GameObject[] rooms;
	private static GameObject player, manager, stairs, mapCamera;

	/// <summary>
	/// Empties the world, makes the prefabs from the arguments [size] [type] (size a number, or
	/// small, medium or large for a size marker; default 6 false) and builds the scene.
	/// </summary>
	public static void Load(string[] _args)
	{
		Host.Reset();
		size = 6;
		marker = null;
		if (_args.Length > 0 && !int.TryParse(_args[0], out size))
		{
			size = 6;
			marker = char.ToUpper(_args[0][0]) + _args[0].Substring(1).ToLower();
		}
		type = _args.Length > 1 && bool.Parse(_args[1]);
		MakePrefabs();
		Host.sceneBuilder = Build;
		Build();
	}

	/// <summary>
	/// Runs frames until the generator has removed itself.
	/// </summary>
	public static void RunUntilGenerated()
	{
		for (int i = 0; GameObject.Find("DungeonGenerator"); i++)
		{
			if (i > 1000)
			{
				throw new System.TimeoutException("The dungeon was not generated.");
			}
			Host.Frame();
		}
	}

	/// <summary>
	/// The scene: dungeon settings, the canvas with its hidden arrow buttons, the loading screen
	/// and the generator with its prefabs. Taking the stairs or dying builds it again.
	/// </summary>
	private static void Build()
	{
		DungeonVariables variables = new GameObject("DungeonVariables").AddComponent<DungeonVariables>();
		variables.size = size;
		variables.type = type;
		if (marker != null)
		{
			new GameObject("DungeonSize: " + marker);
		}
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<UIManager>();
		foreach (string arrow in new[] { "up", "down", "left", "right" })
		{
			Child(canvas, arrow).SetActive(false);
		}
		DungeonGenerator generator = new GameObject("DungeonGenerator").AddComponent<DungeonGenerator>();
		generator.loading = new GameObject("loading");
		generator.player = player;
		generator.manager = manager;
		generator.stairs = stairs;
		generator.mapCameraPrefab = mapCamera;
		for (int i = 0; i < exitSets.Length; i++)
		{
			typeof(DungeonGenerator).GetField(exitSets[i]).SetValue(generator, new[] { rooms[i] });
		}
	}

	private static void MakePrefabs()
	{
		rooms = new GameObject[exitSets.Length];
		for (int i = 0; i < exitSets.Length; i++)
		{
			rooms[i] = Prefab(Room(exitSets[i]));
		}

		stairs = new GameObject("Stairs");
		stairs.tag = "Stairs";
		stairs.AddComponent<BoxCollider>();
		Prefab(stairs);

		player = new GameObject("Player");
		player.tag = "Player";
		player.AddComponent<BoxCollider>();
		Player script = player.AddComponent<Player>();
		script.enabled = false;
		script.health = 100;
		script.damage = 10;
		GameObject camera = Child(player, "Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().enabled = false;
		Prefab(player);

		GameObject enemy = new GameObject("Enemy");
		enemy.tag = "Enemy";
		Enemy enemyScript = enemy.AddComponent<Enemy>();
		enemyScript.healthBarBg1 = new Texture2D(60, 7);
		enemyScript.healthBar = new Texture2D(60, 7);
		enemyScript.damageText = Prefab(Text("DamageText"));
		enemyScript.zombieText = Prefab(Text("ZombieText"));
		enemy.AddComponent<BoxCollider>();
		enemy.AddComponent<AudioSource>();
		Child(enemy, "Mesh").AddComponent<Renderer>();

		GameObject item = new GameObject("Item");
		item.AddComponent<Item>();
		item.AddComponent<Renderer>();

		manager = new GameObject("Manager");
		manager.AddComponent<GameManager>();
		EnemyManager enemies = manager.AddComponent<EnemyManager>();
		enemies.enemyPrefab = Prefab(enemy);
		enemies.blood = new Texture2D(32, 32);
		enemies.enemies = new[] { Enemy("Zombie", 1, 40, 20, 3), Enemy("Ghoul", 2, 60, 30, 5), Enemy("Brute", 3, 100, 50, 8) };
		ItemManager items = manager.AddComponent<ItemManager>();
		items.itemPrefab = Prefab(item);
		items.items = new[] { Item("Rusty Sword", 1), Item("Leather Helmet", 1), Item("Iron Shield", 2), Item("Mage Staff", 3) };
		Prefab(manager);

		mapCamera = new GameObject("MapCamera");
		mapCamera.AddComponent<Camera>();
		Prefab(mapCamera);
	}

	/// <summary>
	/// An 11 by 11 room, one tile a unit around its centre: walls around with a floor door in the
	/// middle of each exit side, floor inside, one water tile, an enemy spawner and an item spawner.
	/// </summary>
	private static GameObject Room(string _exits)
	{
		GameObject room = new GameObject("Room_" + string.Join("-", _exits.ToCharArray()));
		for (int x = -5; x <= 5; x++)
		{
			for (int y = -5; y <= 5; y++)
			{
				bool door = (x == 0 && (y == 5 && _exits.Contains("N") || y == -5 && _exits.Contains("S")))
					|| (y == 0 && (x == 5 && _exits.Contains("E") || x == -5 && _exits.Contains("W")));
				string tag = !door && (x * x == 25 || y * y == 25) ? "Wall" : x == 3 && y == 3 ? "Water" : "Floor";
				GameObject tile = Child(room, tag);
				tile.tag = tag;
				tile.transform.localPosition = new Vector3(x, y, 0);
				tile.AddComponent<BoxCollider>();
				if (tag == "Wall")
				{
					continue;
				}
				tile.AddComponent<Renderer>();
				if (tag == "Water")
				{
					Water water = tile.AddComponent<Water>();
					water.textures = new[] { new Texture2D(32, 32), new Texture2D(32, 32), new Texture2D(32, 32) };
					water.updateTime = 0.5f;
					continue;
				}
				tile.AddComponent<RandomTexture>().textures = new[] { new Texture2D(32, 32), new Texture2D(32, 32) };
				if (x == -3 && y == 2)
				{
					tile.AddComponent<RandomEnemy>();
				}
				else if (x == 2 && y == -3)
				{
					tile.AddComponent<RandomItem>();
				}
			}
		}
		return room;
	}

	private static GameObject Text(string _name)
	{
		GameObject text = new GameObject(_name);
		text.AddComponent<TextMesh>();
		text.AddComponent<Renderer>();
		return text;
	}

	private static EnemyVariables Enemy(string _name, int _level, int _xp, int _health, int _damage)
	{
		return new EnemyVariables { name = _name, texture = new Texture2D(32, 32), level = _level, xp = _xp, health = _health, damage = _damage, dead = new[] { new AudioClip() } };
	}

	private static ItemVariables Item(string _name, int _level)
	{
		return new ItemVariables { name = _name, icon = new Texture2D(32, 32), level = _level };
	}

	private static GameObject Child(GameObject _parent, string _name)
	{
		GameObject child = new GameObject(_name);
		child.transform.parent = _parent.transform;
		return child;
	}

	private static GameObject Prefab(GameObject _go)
	{
		Host.Prefab(_go);
		return _go;
	}
}
