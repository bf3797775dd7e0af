/*
 * Holds the item prefab and the item definitions RandomItem picks from.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {

	public GameObject itemPrefab;
	public ItemVariables[] items;	
}
