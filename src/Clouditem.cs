using UnityEngine;
using RunProject;

public class Clouditem : MonoBehaviour {

	public BoxCollider2D myBoxc2D;
	public SpriteRenderer mySprite;

	// Use this for initialization
	void Start () {
		myBoxc2D = GetComponent<BoxCollider2D>();
		mySprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The Player touching the trigger turns on the box collider, which GenerateProp disables on
	/// each respawn.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other)
	{
		Player player = other.GetComponent<Player>();
		if(player != null)
		{
			myBoxc2D.enabled = true;
		}

	}
	
}
