/*
 * Plays the flystar animation on a pickup that destroys itself after 2.5 seconds, or at once when
 * a Player touches it, after posting GETFLYSTAR.
 */
using UnityEngine;
using RunProject;

public class FlyStar : MonoBehaviour {

	Animator myAnim;

	// Use this for initialization
	void Start () {
		myAnim = GetComponent<Animator>();
		myAnim.Play("flystar");

		Destroy(gameObject,2.5f);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Player player = other.GetComponent<Player>();
		if(player != null)
		{
			NotificationCenter.DefaultCenter().PostNotification(this,EventStr.GETFLYSTAR);
			Destroy(gameObject);
		}
	}
}
