/*
 * Exposes an integer size and a boolean type as component fields.
 */
using UnityEngine;
 
public class DungeonVariables : MonoBehaviour 
{
	public int size;
	public bool type;
}
