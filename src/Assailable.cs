/*
 * Makes a stompable enemy: when a Player touches it, the player gets one jump back and bounces up
 * at 5 units/s unless flying, an effect plays and DIEBARRIER is posted. A random entry of
 * PlayerController's flyStars is then spawned one unit below, and the enemy deactivates itself.
 */
using UnityEngine;
using RunProject;

public class Assailable : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Player player = other.GetComponent<Player>();
		if(player != null)
		{
			// With one jump left, the next tap in PlayerJump does a flip instead of a fresh jump.
			player.MyJumpNum = 1;
			Rigidbody2D rig = player.GetComponent<Rigidbody2D>();
			if(player.MyStateName != StateName.FLY )
			rig.velocity = new Vector2(0,5f);
			player.CaiguaiTexiao();

			NotificationCenter.DefaultCenter().PostNotification(this,EventStr.DIEBARRIER);

			int fly = Random.Range(0,100);

			if(fly >= 0)
			{
				int starIndex = Random.Range(0,PlayerController.Instance.flyStars.Count);
				if(PlayerController.Instance.flyStars[starIndex] != null)
				Instantiate(PlayerController.Instance.flyStars[starIndex],transform.position+new Vector3(0f,-1f,0f),Quaternion.identity);
			}
			gameObject.SetActive(false);
		}
	}
}
