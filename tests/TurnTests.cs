/*
 * Checks turn order and combat. Enemies are placed with Play.Enemy, and the player's turn ends
 * either with a step or with a direct call to GameManager.EndPlayerTurn. Positions are read
 * against Play.Centre, which stays fixed while the player is in its room.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Turns, enemy turns and combat.
/// </summary>
public class TurnTests
{
	/// <summary>
	/// Ends the turn without moving, so only the enemies act.
	/// </summary>
	private static void EndPlayerTurn()
	{
		GameObject.Find("Manager").GetComponent<GameManager>().EndPlayerTurn();
	}

	[Fact]
	public void EachEnemyActsInTurnBeforeThePlayersTurnComesBack()
	{
		Player player = Play.Start();
		Vector3 start = Play.Place(-2, 0);
		Play.UI.RightClick();
		Play.Frames(2);
		// With no enemies the turn comes back at once: one step a frame.
		Assert.Equal(start.x + 2, player.transform.position.x);
		GameObject a = Play.Enemy(0, -3, 3), b = Play.Enemy(0, 3, 3);
		Vector3 aStart = a.transform.position, bStart = b.transform.position;
		// With two enemies the pattern becomes: one frame where the player steps and both enemies
		// move, then one frame with no step, then the next step.
		Host.Frame();
		Assert.Equal(start.x + 3, player.transform.position.x);
		Assert.NotEqual(aStart, a.transform.position);
		Assert.NotEqual(bStart, b.transform.position);
		Host.Frame();
		Assert.Equal(start.x + 3, player.transform.position.x);
		Host.Frame();
		Assert.Equal(start.x + 4, player.transform.position.x);
	}

	[Fact]
	public void AnAdjacentEnemyHitsThePlayer()
	{
		Player player = Play.Start();
		Play.Place(0, 0);
		// Kind 2 one tile above the player is adjacent, so a single enemy turn gives a hit.
		Play.Enemy(2, 0, 1);
		EndPlayerTurn();
		Assert.Equal(92, player.health);
	}

	[Fact]
	public void ANearEnemyStepsAlongAShortestPathAroundAWallAndAFarOneWaits()
	{
		Play.Start();
		Play.Place(-4, -3);
		GameObject wall = new GameObject("Wall");
		wall.tag = "Wall";
		wall.AddComponent<BoxCollider>();
		// The wall sits between the player at (-4, -3) and the near enemy at (-4, -1), so the near
		// enemy's shortest first step is sideways to (-3, -1). The far enemy at (4, 4) stays put.
		wall.transform.position = Play.Centre + new Vector3(-4, -2, 0.6f);
		GameObject near = Play.Enemy(0, -4, -1), far = Play.Enemy(0, 4, 4);
		Vector3 farStart = far.transform.position;
		EndPlayerTurn();
		Play.Frames(2);
		Assert.Equal(Play.Centre.x - 3, near.transform.position.x);
		Assert.Equal(Play.Centre.y - 1, near.transform.position.y);
		Assert.Equal(farStart, far.transform.position);
		// Any Path-tagged objects used during the search must be gone afterwards.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Path"));

		// A dungeon of one room opens off the map: an enemy in its exit neither looks nor walks out.
		Play.Start(0, "1");
		Play.Place(0, 2);
		GameObject door = Play.Enemy(0, 0, 5);
		EndPlayerTurn();
		Play.Frames(2);
		// Placed at y + 5 in the exit, the enemy is expected one tile inward, at y + 4.
		Assert.Equal(Play.Centre.y + 4, door.transform.position.y);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Path"));
	}

	[Fact]
	public void AKilledEnemyLeavesTheTurnOrderAndBloodAndGivesItsXp()
	{
		Player player = Play.Start();
		player.xp = 70;
		Vector3 start = Play.Place(0, 0);
		GameObject zombie = Play.Enemy(0, 1, 0);
		// The first step attacks instead of moving, and the zombie hits back. The second step
		// kills it, taking xp from 70 to 110.
		Play.Right();
		Assert.Equal(97, player.health);
		Play.Right();
		Assert.Equal(110, player.xp);
		Assert.Equal(2, player.level);
		Assert.NotNull(GameObject.Find("Blood"));
		Assert.NotNull(GameObject.Find("ZombieText(Clone)"));
		Assert.True(zombie.GetComponent<AudioSource>().isPlaying);
		// After 20 frames the zombie and its text are destroyed. The player never left start, so
		// two frames of a held button move it two tiles.
		Play.Frames(20);
		Assert.True(zombie == null);
		Assert.Null(GameObject.Find("ZombieText(Clone)"));
		Play.UI.RightClick();
		Play.Frames(2);
		Assert.Equal(start.x + 2, player.transform.position.x);
		// 110 + 190 = 300 xp is expected to give level 4.
		player.AddXp(190);
		Assert.Equal(4, player.level);
	}

	[Fact]
	public void APlayerKilledByAnEnemyIsReplacedInANewDungeon()
	{
		Player player = Play.Start();
		player.health = 5;
		Play.Place(0, 0);
		Play.Enemy(2, 1, 0);
		GameObject stairs = GameObject.Find("Stairs Down");
		EndPlayerTurn();
		Assert.True(player.dead);
		// After one frame and a finished generation, the dead player and the old stairs are both
		// destroyed, and a fresh player stands in the new dungeon.
		Play.Frames(1);
		ExampleScene.RunUntilGenerated();
		Assert.True(player == null && stairs == null);
		Assert.NotNull(GameObject.Find("Stairs Down"));
		Assert.Equal(100, Play.Player.health);
		Assert.True(Play.Player.enabled && !Play.Player.dead);
	}
}
