/*
 * Drives the player through the UIManager's press and release handlers. It checks position,
 * inventory, the GUI text recorded in Host.gui, and that the same player is kept after the stairs.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The player through the UIManager's buttons.
/// </summary>
public class PlayerTests
{
	[Fact]
	public void AWallStopsThePlayerWithoutSpendingTheTurn()
	{
		Player player = Play.Start();
		// The tile to the right of (4, 1) from the centre is expected to be a wall. The enemy at
		// (-2, -3) shows whether a turn passed.
		Vector3 start = Play.Place(4, 1);
		GameObject enemy = Play.Enemy(0, -2, -3);
		Vector3 enemyStart = enemy.transform.position;
		Play.Right();
		Assert.Equal(start, player.transform.position);
		Assert.Equal(enemyStart, enemy.transform.position);
		Play.Step(Play.UI.LeftClick, Play.UI.LeftClickUp);
		Assert.Equal(start.x - 1, player.transform.position.x);
		Assert.NotEqual(enemyStart, enemy.transform.position);
	}

	[Fact]
	public void PicksUpItemsAndOpensThePanelsAndTheMenuPauses()
	{
		Player player = Play.Start();
		Vector3 start = Play.Place(0, 0);
		ItemManager items = GameObject.Find("Manager").GetComponent<ItemManager>();
		// The item is placed half a unit nearer than the tile and parented to it. Kind 2 is the
		// entry the inventory panel later lists.
		Transform tile = Play.At(start + new Vector3(1, 0, 0)).transform;
		GameObject item = (GameObject)Object.Instantiate(items.itemPrefab, tile.position - new Vector3(0, 0, 0.5f), Quaternion.identity);
		item.transform.parent = tile;
		item.GetComponent<Item>().itemVariables = items.items[2];
		Play.Right();
		Assert.Equal(new[] { items.items[2] }, player.inventory);
		Assert.True(item == null);

		Play.UI.invenClick();
		Play.UI.invenClickup();
		Play.UI.charClick();
		Play.UI.charClickup();
		Play.UI.menuClick();
		Play.UI.menuClickup();
		// The first step took the player to start.x + 1. While the menu is paused this step is
		// ignored, so x stays there. After both panels are toggled off, the next step reaches
		// start.x + 2.
		Play.Right();
		Assert.Equal(new[] { "Inventory", "Iron Shield", "Character", "Level: 1  Xp: 0  Health: 100  Damage: 10", "Menu: paused" }, Host.gui);
		Assert.Equal(start.x + 1, player.transform.position.x);

		Play.UI.invenClick();
		Play.UI.invenClickup();
		Play.UI.menuClick();
		Play.UI.menuClickup();
		Play.Right();
		Assert.DoesNotContain("Inventory", Host.gui);
		Assert.Equal(start.x + 2, player.transform.position.x);
	}

	[Fact]
	public void TheStairsLeadToANewDungeonWithLevelAndItemsKept()
	{
		Player player = Play.Start();
		player.level = 3;
		player.inventory.Add(GameObject.Find("Manager").GetComponent<ItemManager>().items[0]);
		GameObject stairs = GameObject.Find("Stairs Down");
		// One tile left of the stairs and one nearer along z, so a step right lands on them.
		player.transform.position = stairs.transform.position + new Vector3(-1, 0, -1);
		Play.Right();
		ExampleScene.RunUntilGenerated();
		Assert.True(stairs == null);
		Assert.NotNull(GameObject.Find("Stairs Down"));
		Assert.Same(player, Play.Player);
		Assert.True(player.enabled);
		Assert.Equal(3, player.level);
		Assert.Single(player.inventory);
	}
}
