/*
 * Sits on a spawn point and decides once whether to drop an item. It rechecks every second until
 * the player is within 20 units. Then, with a 20% chance, it picks an item whose level is at most
 * the player's and spawns the item prefab carrying that item's icon and data. It removes itself in
 * either case.
 */
using UnityEngine;
using System.Collections;

public class RandomItem : MonoBehaviour 
{
	private GameObject player;
	public ItemVariables[] items;
	[HideInInspector] public ItemVariables[] tmpItems;
	[HideInInspector] public ItemVariables item;
	private GameObject itemPrefab;
	private bool first;
	
	private void Start()
	{
		player = GameObject.Find("Player");
		SpawnItem();
	}
	
	private IEnumerator TimeUpdate() 
    {
        yield return new WaitForSeconds(1.0f);
        SpawnItem();
    }
	
	private void SpawnItem()
	{
		if (Vector3.Distance(player.transform.position, this.transform.position) < 20)
		{
			items = GameObject.Find("Manager").GetComponent<ItemManager>().items;
			itemPrefab = GameObject.Find("Manager").GetComponent<ItemManager>().itemPrefab;
			
			// Random.Range(0,100) yields 0 to 99, so 0 to 19 spawn: 20 in 100.
			if (Random.Range(0,100) < 20)
			{
				GetRandomItem();	
			}

			Destroy(GetComponent<RandomItem>());
		}	
		
		StartCoroutine("TimeUpdate");	
	}
	
	private void GetRandomItem()
	{
		tmpItems = new ItemVariables[1];
		
		int pL = player.GetComponent<Player>().level;
		
		for (int i = 0; i < items.Length; i++)
		{
			if (items[i].level <= pL)
			{
				if (first)
				{
					tmpItems[0] = items[i];
					first = false;
				}
				else
				{
					ItemVariables[] tmp1 = tmpItems;

    				tmpItems = new ItemVariables[tmp1.Length + 1];

					for (int x = 0; x < tmp1.Length; x++)
		 			{
						tmpItems[x] = tmp1[x];
		 			}

		 			tmpItems[tmp1.Length] = items[i];
				}
			}
		}
		
		// Slot 0 is never filled, so with no candidate nothing spawns.
		if (tmpItems.Length == 1) return;

		// The upper bound is exclusive, so the index runs from 1 to Length - 1, skipping the empty
		// slot 0.
		item = tmpItems[Random.Range(1,tmpItems.Length)];

		GameObject GO = Instantiate(itemPrefab,transform.position - new Vector3(0, 0, 0.5f),Quaternion.identity) as GameObject;
		GO.transform.parent = transform;
		GO.transform.eulerAngles = new Vector3(0, 180, 0);
		// The prefab shows the chosen item's icon, and its Item component holds the item's data.
		GO.GetComponent<Renderer>().material.mainTexture = item.icon;
		GO.GetComponent<Item>().itemVariables = item;
	}
}
