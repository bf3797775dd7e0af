using UnityEngine;

/// <summary>
/// Starts the game on the engine stand-in: generates a dungeon, prints a map around the player and
/// the GUI text, then plays typed commands through the UIManager.
/// </summary>
public static class Program
{
	private const string help = "w a s d: step up, left, down, right; i c m: inventory, character, menu; q: quit";

	public static void Main(string[] _args)
	{
		ExampleScene.Load(_args);
		ExampleScene.RunUntilGenerated();
		Print();
		string line;
		while ((line = System.Console.ReadLine()) != null && line.Trim() != "q")
		{
			UIManager ui = GameObject.Find("Canvas").GetComponent<UIManager>();
			switch (line.Trim())
			{
				case "w": ui.UpClick(); Host.Frame(); ui.UpClickUp(); break;
				case "a": ui.LeftClick(); Host.Frame(); ui.LeftClickUp(); break;
				case "s": ui.DownClick(); Host.Frame(); ui.DownClickUp(); break;
				case "d": ui.RightClick(); Host.Frame(); ui.RightClickUp(); break;
				case "i": ui.invenClick(); ui.invenClickup(); break;
				case "c": ui.charClick(); ui.charClickup(); break;
				case "m": ui.menuClick(); ui.menuClickup(); break;
				default: System.Console.WriteLine(help); continue;
			}
			// One second of frames, so the enemies take their turns and spawners near the player roll.
			for (int i = 0; i < 20; i++)
			{
				Host.Frame();
			}
			ExampleScene.RunUntilGenerated();
			Print();
		}
	}

	/// <summary>
	/// The tiles around the player, one character a tile from a ray along +z, then the GUI text.
	/// </summary>
	private static void Print()
	{
		Vector3 p = GameObject.Find("Player").transform.position;
		for (int y = 7; y >= -7; y--)
		{
			string row = "";
			for (int x = -7; x <= 7; x++)
			{
				RaycastHit hit;
				string tag = Physics.Raycast(new Vector3(p.x + x, p.y + y, -1), Vector3.forward, out hit) ? hit.transform.gameObject.tag : "";
				int k = System.Array.IndexOf(new[] { "", "Player", "Enemy", "Wall", "Floor", "Water", "Stairs" }, tag);
				row += tag == "Floor" && hit.transform.gameObject.GetComponentInChildren<Item>() != null ? '!' : " @E#.~>"[System.Math.Max(k, 0)];
			}
			System.Console.WriteLine(row);
		}
		System.Console.WriteLine(string.Join("\n", Host.gui));
	}
}
