/*
 * Launches any Pet entering this trigger by calling Jump with the configurable upward velocity, 15
 * by default.
 */
using UnityEngine;
using RunProject;

public class PetAi : MonoBehaviour {
	public int velocity = 15;
	// Use this for initialization
	void Start () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Pet p = other.GetComponent<Pet>();

		if(p != null)
		{
			p.Jump(velocity);
		}
	}
	
}
