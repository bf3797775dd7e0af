/*
 * Forwards on-screen press and release actions to the Player component on the object tagged
 * Player. Each public handler looks up the tagged object again and refreshes the cached fields
 * when one exists. It then calls the matching Player method. Right, left, up, down, inventory,
 * character and menu each have a press handler and a release handler ending in Up or up.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Cached tagged object and its Player component; each handler overwrites them on a successful
    /// lookup and reuses them when a later lookup finds nothing.
    /// </summary>
    GameObject playermove;
    Player playerScript;

	// Use this for initialization
	void Start ()
    {
	    
	}
	void Update ()
	{
	
	}

    public void player ()
    {
    }

    public void RightClick()
    {
        // UnityEngine.Object converts to true only when the reference is non-null and not
        // destroyed, so the cache is refreshed only while a tagged object exists; the lookup then
        // runs a second time inside the block.
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        // With no tagged object, this calls the component cached by an earlier handler; before any
        // successful lookup the field is null.
        playerScript.RightClick();
    }

    /// <summary>
    /// Release counterpart of RightClick, with the same lookup and cache rules.
    /// </summary>
    public void RightClickUp()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.RightClickup();
    }

    /// <summary>
    /// Left, up and down follow the same pattern: the press handler calls the Player's Click method
    /// and the release handler calls its Clickup method.
    /// </summary>
    public void LeftClick()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.LeftClick();
    }

    public void LeftClickUp()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.LeftClickup();
    }

    public void UpClick()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.UpClick();
    }

    public void UpClickUp()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.UpClickup();
    }

    public void DownClick()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.DownClick();
    }

    public void DownClickUp()
    {
        if (GameObject.FindGameObjectWithTag("Player") == true)
        {
            playermove = GameObject.FindGameObjectWithTag("Player");
            playerScript = playermove.GetComponent<Player>();
        }
        playerScript.DownClickup();
    }
	/// <summary>
	/// Inventory, character and menu handlers repeat the same lookup-then-forward steps, using the
	/// Player's matching lowercase method names.
	/// </summary>
	public void invenClick()
	{
		if (GameObject.FindGameObjectWithTag("Player") == true)
		{
			playermove = GameObject.FindGameObjectWithTag("Player");
			playerScript = playermove.GetComponent<Player>();
		}
		playerScript.invenClick();
	}

	public void invenClickup()
	{
		if (GameObject.FindGameObjectWithTag("Player") == true)
		{
			playermove = GameObject.FindGameObjectWithTag("Player");
			playerScript = playermove.GetComponent<Player>();
		}
		playerScript.invenClickup();
	}
	public void charClick()
	{
		if (GameObject.FindGameObjectWithTag("Player") == true)
		{
			playermove = GameObject.FindGameObjectWithTag("Player");
			playerScript = playermove.GetComponent<Player>();
		}
		playerScript.charClick();
	}

	public void charClickup()
	{
		if (GameObject.FindGameObjectWithTag("Player") == true)
		{
			playermove = GameObject.FindGameObjectWithTag("Player");
			playerScript = playermove.GetComponent<Player>();
		}
		playerScript.charClickup();
	}
	public void menuClick()
	{
		if (GameObject.FindGameObjectWithTag("Player") == true)
		{
			playermove = GameObject.FindGameObjectWithTag("Player");
			playerScript = playermove.GetComponent<Player>();
		}
		playerScript.menuClick();
	}

	public void menuClickup()
	{
		if (GameObject.FindGameObjectWithTag("Player") == true)
		{
			playermove = GameObject.FindGameObjectWithTag("Player");
			playerScript = playermove.GetComponent<Player>();
		}
		playerScript.menuClickup();
	}
}
