/*
 * Extends Player with a UI Text field for a level display.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : Player
{
	public Text LvText;

	private void Start()
	{
		
	}

	private void Update()
	{
	}
}
