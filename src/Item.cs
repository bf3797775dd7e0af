/*
 * Attaches an item definition to a spawned item object.
 */
using UnityEngine;

public class Item : MonoBehaviour 
{
	public  ItemVariables itemVariables;
}
