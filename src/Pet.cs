/*
 * Moves a companion pet each frame by setting its local position, with the behavior picked by
 * myType; Jump lets PetAi triggers launch it through its Rigidbody2D.
 */
using UnityEngine;
using RunProject;

public class Pet : MonoBehaviour {
	public Rigidbody2D myrigdbody;
	public PetType myType;
	bool upfly = true;

	public enum PetType
	{
		PET_fly,
		PET_run
	}

	// Use this for initialization
	void Start () {
		myrigdbody = rigidbody2D;
	}
	
	// Update is called once per frame
	void Update () {


		switch(myType)
		{
		case PetType.PET_run:
			// A running pet starts moving at 3.5 seconds, at 9 units/s until 8.5 seconds and 0.3
			// after that, and is no longer moved once x reaches 16.
			if(transform.localPosition.x < 16)
			{
				float sp = 0;
				if(Time.timeSinceLevelLoad < 8.5f)
				{
					sp = 9f;
				}
				else
				{
					sp = 0.3f;
				}
				if(Time.timeSinceLevelLoad >= 3.5f)
				{
					transform.localPosition = Vector3.MoveTowards(transform.localPosition,new Vector3(18,transform.localPosition.y,0f),Time.deltaTime*sp);
				}
			}
			break;
		case PetType.PET_fly:
			// upfly turns on below y = 4 or left of x = 16 and off above y = 6, so the pet bobs
			// between targets 7 and 3.
			if(transform.localPosition.y < 4f || transform.localPosition.x < 16f)
			{
				upfly = true;
			}
			else if(transform.localPosition.y > 6f )
			{
				upfly = false;
			}

			if(upfly)
			transform.localPosition = Vector3.MoveTowards(transform.localPosition,new Vector3(16,7,0f),Time.deltaTime*3f);
			else 
				transform.localPosition = Vector3.MoveTowards(transform.localPosition,new Vector3(16,3,0f),Time.deltaTime*3f);
			break;
		}
		
	}

	public void Jump(int _y)
	{
		myrigdbody.velocity = new Vector2(0,_y);
	}
}
