/*
 * Shows tutorial prompts: when a GuidePlayer enters, the myJumptype set on this trigger picks the
 * Guide.instance method. Types 1 to 4 show the jump prompts, type 5 the prop prompt and type 6 the
 * end prompt, while a Player entering does nothing.
 */
using UnityEngine;

public class Tishi : MonoBehaviour {

	public JumpType myJumptype;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter2D(Collider2D other)
	{
		GuidePlayer player = other.GetComponent<GuidePlayer>();
		if(player != null)
		{
			switch(myJumptype)
			{
				case JumpType.type_1:
					Guide.instance.ShowJump1();
				break;
				case JumpType.type_2:
					Guide.instance.ShowJump2();
				break;
				case JumpType.type_3:
					Guide.instance.ShowJump3();
				break;
				case JumpType.type_4:
					Guide.instance.ShowJump4();
				break;
				case JumpType.type_5:
					Guide.instance.ShowProp();
				break;
				case JumpType.type_6:
					Guide.instance.ShowEnd();
				break;
			}
		}
	}

}
