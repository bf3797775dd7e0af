/*
 * Cycles the renderer's main texture through the textures array, advancing one entry each time
 * more than updateTime seconds have accumulated.
 */
using UnityEngine;

public class Water : MonoBehaviour
{
    public Texture2D[] textures;
    int index;
    public float updateTime;

    float tmpUpdateTime;
    // Update is called once per frame
    void Update()
    {
        if (tmpUpdateTime > updateTime)
        {
            index++;
            // Wraps back to the first texture after the last one.
            if (index == textures.Length)
                index = 0;
            GetComponent<Renderer>().material.mainTexture = textures[index];
            tmpUpdateTime = 0;
        }
        else
            tmpUpdateTime += 1 * Time.deltaTime;
    }
}
