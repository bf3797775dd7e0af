/*
 * Checks the generated dungeon. Each test starts a scene with Play.Start or ExampleScene, runs
 * frames with Host.Frame, and reads the result by name, by tag or with Play.At raycasts. The
 * spawner tests build their own tiles near the player and expect the spawner components to remove
 * themselves. All tests share global scene state found through GameObject.Find, and Play turns off
 * parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Dungeon generation, spawning and tile effects.
/// </summary>
public class DungeonTests
{
	[Fact]
	public void GeneratesRoomsWithStairsAndPlacesThePlayerOnFloor()
	{
		Player player = Play.Start();
		Assert.Null(GameObject.Find("DungeonGenerator"));
		Transform room = GameObject.Find("Stairs Down").transform.parent;
		Assert.StartsWith("Room_", room.name);
		Assert.Same(GameObject.Find("Dungeon").transform, room.parent);
		// The ray starts 0.6 past the player along +z and Play.At casts along +z, so it reaches
		// the tile under the player.
		Assert.Equal("Floor", Play.At(player.transform.position + new Vector3(0, 0, 0.6f)).tag);
		Assert.True(player.enabled);
		Assert.NotNull(GameObject.Find("right"));

		// A dungeon of one room: the room is kept, and holds both the stairs and the player.
		player = Play.Start(0, "1");
		Assert.Same(GameObject.Find("Stairs Down").transform.parent, Play.At(player.transform.position + new Vector3(0, 0, 0.6f)).transform.parent);
	}

	[Fact]
	public void ASizeMarkerWinsOverDungeonVariables()
	{
		Random.InitState(1);
		ExampleScene.Load(new[] { "small" });
		GameObject.Find("DungeonVariables").GetComponent<DungeonVariables>().size = 10;
		ExampleScene.RunUntilGenerated();
		Assert.Equal(50, GameObject.Find("MapCamera").GetComponent<Camera>().orthographicSize);
	}

	/// <summary>
	/// Seed 6 gives two groups of rooms of the same size; the kept one must not be destroyed.
	/// </summary>
	[Fact]
	public void KeepsLivingRoomsWhenTwoGroupsOfRoomsTie()
	{
		for (int seed = 0; seed < 8; seed++)
		{
			Play.Start(seed, "6", "true");
			Assert.NotNull(GameObject.Find("Stairs Down"));
		}
	}

	/// <summary>
	/// Makes 30 tiles named Floor, each at the player's position moved _distance along z, each with
	/// a T spawner added; the tiles are named, not tagged.
	/// </summary>
	private static GameObject[] Spawners<T>(float _distance) where T : Component, new()
	{
		GameObject[] tiles = new GameObject[30];
		for (int i = 0; i < tiles.Length; i++)
		{
			tiles[i] = new GameObject("Floor");
			tiles[i].transform.position = Play.Player.transform.position + new Vector3(0, 0, _distance);
			tiles[i].AddComponent<T>();
		}
		return tiles;
	}

	[Fact]
	public void NearSpawnersRollOnceForRegisteredEnemiesUpToThePlayersLevel()
	{
		Play.Start().level = 2;
		GameObject[] tiles = Spawners<RandomEnemy>(15);
		Play.Frames(30);
		Enemy[] enemies = tiles.Select(_t => _t.GetComponentInChildren<Enemy>()).Where(_e => _e != null).ToArray();
		// At least one and fewer than all 30 tiles got an enemy, so a roll can come up empty.
		// RandomEnemy is gone from every tile, which shows that each spawner rolled once.
		Assert.InRange(enemies.Length, 1, 29);
		Assert.All(tiles, _t => Assert.Null(_t.GetComponent<RandomEnemy>()));
		Assert.All(enemies, _e => Assert.InRange(_e.enemyVariables.level, 1, 2));
		// GameManager's enemy list is private, so it is read by reflection. Assert.Equal compares
		// the sequences in order, so the enemies must be registered in tile order.
		GameObject[] registered = (GameObject[])typeof(GameManager).GetField("enemies", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(GameObject.Find("Manager").GetComponent<GameManager>());
		Assert.Equal(enemies.Select(_e => _e.gameObject), registered);
	}

	[Fact]
	public void FarSpawnersWaitUntilThePlayerComesNear()
	{
		Play.Start();
		GameObject[] tiles = Spawners<RandomItem>(100);
		Play.Frames(30);
		Assert.All(tiles, _t => Assert.NotNull(_t.GetComponent<RandomItem>()));
		foreach (GameObject tile in tiles)
		{
			// Moving each tile 90 back along z takes it from 100 to 10 from the player.
			tile.transform.position = tile.transform.position - new Vector3(0, 0, 90);
		}
		Play.Frames(21);
		Assert.All(tiles, _t => Assert.Null(_t.GetComponent<RandomItem>()));
		Item[] items = tiles.Select(_t => _t.GetComponentInChildren<Item>()).Where(_i => _i != null).ToArray();
		Assert.InRange(items.Length, 1, 29);
		Assert.All(items, _i => Assert.Equal(1, _i.itemVariables.level));
	}

	[Fact]
	public void SomeFloorTilesGetARandomTexture()
	{
		Play.Start();
		// Samples a 9 by 9 grid around the room's centre: _i = 0 gives (-4, -4), _i = 40 gives the
		// centre, and _i = 80 gives (4, 4).
		GameObject[] floor = Enumerable.Range(0, 81).Select(_i => Play.At(Play.Centre + new Vector3(_i % 9 - 4, _i / 9 - 4, 0))).Where(_t => _t.tag == "Floor").ToArray();
		Assert.All(floor, _t => Assert.Null(_t.GetComponent<RandomTexture>()));
		// Between one tile and half the floor may be textured. Renderer.material is each
		// renderer's own copy, so a texture counts only for its own tile.
		Assert.InRange(floor.Count(_t => _t.GetComponent<Renderer>().material.mainTexture != null), 1, floor.Length / 2);
	}

	[Fact]
	public void WaterCyclesThroughItsFrames()
	{
		Play.Start();
		GameObject tile = Play.At(Play.Centre + new Vector3(3, 3, 0));
		Texture2D[] textures = tile.GetComponent<Water>().textures;
		Material material = tile.GetComponent<Renderer>().material;
		Texture last = material.mainTexture;
		int changes = 0;
		for (int i = 0; i < 60; i++)
		{
			Host.Frame();
			if (material.mainTexture != last)
			{
				// Each change must move to the next of the three textures, so a texture at index 2
				// must be followed by textures[0]. A first texture outside the array gives IndexOf
				// -1, so it too must be followed by textures[0].
				Assert.True(last == null || textures[(System.Array.IndexOf(textures, last) + 1) % 3] == material.mainTexture);
				last = material.mainTexture;
				changes++;
			}
		}
		// 60 frames must bring 4 to 6 changes, which keeps the cycle's speed within a range
		// without fixing it.
		Assert.InRange(changes, 4, 6);
	}
}
