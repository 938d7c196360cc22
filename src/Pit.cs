/*
 * Kills a Player that enters this trigger by calling ChangeToDeath, which may grant the one free
 * revive instead.
 */
using UnityEngine;
using RunProject;

public class Pit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Player player = other.GetComponent<Player>();
		if(player != null)
		{
			player.ChangeToDeath();
		}
	}
}
