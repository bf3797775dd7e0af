/*
 * With a 19% chance, gives the object a random texture from its list, then removes itself.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour 
{
	public Texture2D[] textures;
	
	private void Start() 
	{
		// Random.Range(0,100) yields 0 to 99, so only 81 to 99 pass: 19 in 100.
		if (Random.Range(0,100) > 80)
		{
			int i = Random.Range(0,textures.Length);
			GetComponent<Renderer>().material.mainTexture = textures[i];	
		}
		
		Destroy(GetComponent<RandomTexture>());
	}
}
