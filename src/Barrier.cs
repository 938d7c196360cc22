/*
 * Acts as a hazard. A GuidePlayer touching it loses its shield and bounces up, and a Player that
 * is not unbeatable takes a hit through Risk; either way the hazard or its parent group is
 * removed.
 */
using UnityEngine;
using RunProject;

public class Barrier : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Player player = other.GetComponent<Player>();

		GuidePlayer gplayer = other.GetComponent<GuidePlayer>();
		if(gplayer != null)
		{
			gplayer.LoseShield();
			gplayer.rigidbody2D.velocity = new Vector2(0f,5f);
			if(transform.parent != null)
			transform.parent.gameObject.SetActive(false);
			Destroy(gameObject);
		}

		if(player != null)
		{
			if(!player.IsunBeatable)
			{
				player.Risk();
				// A free-standing hazard is destroyed; one under a parent deactivates the whole
				// parent group instead.
				if(transform.parent == null)
				{
					Destroy(gameObject);
				}
				else
				transform.parent.gameObject.SetActive(false);
			}
		}

	}
}
