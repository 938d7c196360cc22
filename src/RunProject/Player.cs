/*
 * Runs the player character: a StateMachine holds its movement states, switched through the
 * ChangeTo methods, and each of these skips a switch to the state already current. Update advances
 * the machine, reads touches for jumps and sprints, pulls stars while net is set, and kills the
 * player once pushed too far left. Hazards and pickups act on it through Risk, Shock and
 * ChangeToDeath, and timed effects end through Invoke callbacks such as FinishedStartfly,
 * EndbyDeath and SpeedRestore.
 */
using UnityEngine;

namespace RunProject
{
	public class Player : MonoBehaviour {


		public JumpState myJump;
		public JumpState2 myJump2;
		public RunState myRun;
		public FlipState myFlip;
		public DeathState myDeath;
		public FlyState myFly;
		public Rigidbody2D myRigidbody;
		public Vector2 myVelocity;
		public Animator myAnim;

		public StateMachine myMachine;
		/// <summary>
		/// Jumps left, read by PlayerJump: 2 starts a jump, 1 a flip and any other value does
		/// nothing; ToSprint needs 0, and TouchFloor resets it to 2.
		/// </summary>
		public int MyJumpNum = 2;
		public float speed = 10f;
		public bool IsMagnet;
		public bool net;
		public bool IsFlying;
		public int shieldNum;
		public bool HaveCloud;
		public bool IsunBeatable;
		public bool IsHuge;

		public StateName MyStateName = StateName.RUN;

		public int playerLevel = 1;


		public GameObject shield;
		public GameObject feitian_g;
		public GameObject magnet_g;
		public int playerId;

		public bool upfly = true;

		private bool canRivive = true;
		float curTime;
		float curSprintTime;
		// Use this for initialization
		void Start () {
			myVelocity = new Vector2(0,15);
			MyJumpNum = 2;
			// The shield must be the first child, and children named "citie" and "feitian" must
			// exist, or these lines throw.
			shield = transform.GetChild(0).gameObject;
			magnet_g = transform.FindChild("citie").gameObject;
			feitian_g = transform.FindChild("feitian").gameObject;

			shieldNum = PlayerController.shieldnum;
			if(shieldNum > 0)
			{
				shield.SetActive(true);
			}

			myMachine.ChangeState(myRun);

			if(shield.activeSelf)
				SetShield(shieldNum);

			NotificationCenter.DefaultCenter().AddObserver(this,EventStr.PLAYERJUMP);
			NotificationCenter.DefaultCenter().AddObserver(this,EventStr.TOSPRINT);
			NotificationCenter.DefaultCenter().AddObserver(this,EventStr.DIEFLY);
		}
		
		// Update is called once per frame
		void Update () {

			myMachine.Update();

			// While net is set, every unused star between world x = -8 and 5 is pulled toward the
			// player at 50 units/s once 3.5 seconds have passed.
			if(net)
			{
				foreach(Stars s in FindObjectsOfType<Stars>())
				{
					if(!s.IsUsed)
					{
						if(s.transform.position.x < 5)
						{
							if(s.transform.position.x >-8 && Time.timeSinceLevelLoad >= 3.5f)
							{
								s.transform.position = Vector3.MoveTowards(s.transform.position,transform.position,50*Time.deltaTime);
							}
						}
					}

				}
			}

			if(Time.timeSinceLevelLoad > Macro.STARTTIME)
			{
				if(myRigidbody.velocity.y < -0.2f  && MyStateName != StateName.DIE)
				{
					
				
				ChangeToJump2();
				
				}
			}
			
			// Left of x = 8, the player is walked back toward 8 from 3.5 seconds on: at 5 units/s
			// before 8.5 seconds and 0.3 after.
			if(transform.localPosition.x < 8)
			{
				float sp = 0;
				if(Time.timeSinceLevelLoad < 8.5f)
				{
					sp = 5f;
				}
				else
				{
					sp = 0.3f;
				}
				if(Time.timeSinceLevelLoad >= 3.5f)
				{
					transform.localPosition = Vector3.MoveTowards(transform.localPosition,new Vector3(8f,transform.localPosition.y,0f),Time.deltaTime*sp);
				}
			}

			// Being pushed behind x = 3.6 after STARTTIME calls Shock each frame, which kills
			// unless flying, and speed drops by 7 per second while positive.
			if(Time.timeSinceLevelLoad > Macro.STARTTIME)
			{
				if(transform.localPosition.x < 3.6f)
				{
					Shock();
					
					if(speed > 0)
						speed = speed - Time.deltaTime*7f;
				}
			}


			// A rightward swipe of more than 5 pixels in one frame sprints at most once per 1.5
			// seconds. It also stamps curTime so the same touch is not taken as a jump for 0.2
			// seconds.
			if (Input.touchCount > 0)
			{ 
				if(Input.GetTouch(0).phase == TouchPhase.Moved && Time.time - curSprintTime > 1.5f)
				{ 
					Vector2 touchdelta = Input.GetTouch(0).deltaPosition; 
					if(touchdelta.x > 5f)
					{ 
						ToSprint();
						curTime = Time.time;
						curSprintTime = Time.time;
					} 
				} 
			} 


			// Any held or new touch requests a jump every 0.2 seconds; PlayerJump then decides
			// from MyJumpNum whether anything happens.
			if (Input.touchCount > 0 && Time.time - curTime > 0.2f)
			{ 

				PlayerJump();
				curTime = Time.time;

			}

		}

		public void ShowCloud()
		{
			PropData p = new PropData();
			p.ColdTime = 5f;
			p.ePropType = PropType.PROP_Cloud;
			NotificationCenter.DefaultCenter().PostNotification(this,EventStr.USEPROP,p);
		}

		void OnCollisionEnter2D(Collision2D collision)
		{
			if(MyStateName == StateName.FLY)
				return;
			if(collision.gameObject.layer ==  LayerMask.NameToLayer("Floor"))
			{
				TouchFloor();
			}
		}

		/// <summary>
		/// Landing restores both jumps and the run animation: on the player's own Animator when
		/// there is no mount (-1), on the horse animator for mount 2, and none for other mounts.
		/// </summary>
		void TouchFloor()
		{
			MyJumpNum = 2;

			if(PlayerController.Instance.myData.mountId == -1)
			{
				GetComponent<Animator>().Play("run");
			}
			else if(PlayerController.Instance.myData.mountId == 2)
			{
				PlayerController.Instance.horseAnim.Play("horserun");
			}
			ChangeToRun();
		}


		public void PlayerJump()
		{
			if(MyStateName == StateName.FLY || MyStateName == StateName.DIE)
				return;
			switch(MyJumpNum)
			{
			case 2:
				ChangeToJump();
				break;
			case 1:
				ChangeToFlip();
				break;
			}
		}

		public void ToBeHuge()
		{
			transform.localScale = new Vector3(1.2f,1.2f,1.2f);
			print("bianda");
			IsHuge = true;
			IsunBeatable = true;
		}

		public void LoseHuge()
		{
			transform.localScale = new Vector3(0.8f,0.8f,0.8f);
			IsHuge = false;
			IsunBeatable = MyStateName == StateName.FLY;
		}

		/// <summary>
		/// Damage order: hits are ignored while unbeatable, otherwise a shield charge is spent, and
		/// only with no charges left does the hit become Shock. For example, with 2 charges a hit
		/// leaves 1 and retints the shield, and the next hit hides it.
		/// </summary>
		public void Risk()
		{
			if(IsunBeatable)
			{
				return;
			}
			if(shieldNum > 0)
			{
				shieldNum --;

				NotificationCenter.DefaultCenter().PostNotification(this,EventStr.USESHIELD);

				if(shieldNum == 0)
				{
					shield.SetActive(false);
				}
				else
				{
					SetShield(shieldNum);
				}
			}
			else
			{
				Shock();
			}
		}

		public void ChangeToFlip()
		{
			if(myMachine.GetCurrentState() != myFlip)
			{
				myMachine.ChangeState(myFlip);
			}
		}
		
		public void ChangeToRun()
		{
			if(myMachine.GetCurrentState() != myRun && myMachine.GetCurrentState() != myFly )
			{
				myMachine.ChangeState(myRun);
			}
		}
		
		public void ChangeToJump()
		{
			if(myMachine.GetCurrentState() != myJump)
			{
				myMachine.ChangeState(myJump);
			}
		}

		public void ChangeToJump2()
		{
			if(myMachine.GetCurrentState() != myJump2)
			{
				myMachine.ChangeState(myJump2);
			}
		}

		public void ChangeToFly()
		{
			if(myMachine.GetCurrentState() != myFly)
			{
				myMachine.ChangeState(myFly);
			}
		}
		
		/// <summary>
		/// The free revive applies only when the data's playerId is 2 and petId is 4, and only once
		/// per Player instance; otherwise the death state is entered once and SHOWRIVIVE is posted.
		/// </summary>
		public void ChangeToDeath()
		{
			if(canRivive && PlayerController.Instance.myData.playerId == 2 && PlayerController.Instance.myData.petId == 4)
			{
				Rivive();
				canRivive = false;
				return;
			}
			if(myMachine.GetCurrentState() != myDeath)
			{
				myMachine.ChangeState(myDeath);
				NotificationCenter.DefaultCenter().PostNotification(this,EventStr.SHOWRIVIVE);
			}
		}

		/// <summary>
		/// Sets timeScale back to 1, restores physics and the collider at x = 8, y = 1.8, and flies
		/// for 1.5 seconds before FinishedStartfly drops to the second jump.
		/// </summary>
		public void Rivive()
		{
			Time.timeScale = 1f;
			transform.localPosition = new Vector3(8f,1.8f,0f);
			rigidbody2D.isKinematic = false;
			GetComponent<Collider2D>().enabled = true;
			ChangeToFly();

			Invoke("FinishedStartfly",1.5f);
		}

		public void DieFly()
		{
			Time.timeScale = 1f;
			transform.localPosition = new Vector3(4f,1.8f,0f);
			rigidbody2D.isKinematic = false;
			GetComponent<Collider2D>().enabled = true;
			ChangeToFly();

			Invoke("EndbyDeath",PlayerController.diefly);
		}

		private void EndbyDeath()
		{
			myMachine.ChangeState(myDeath);
		}

		void GravityScaleRestore()
		{
			rigidbody2D.gravityScale = 5;

			if(PlayerController.Instance.myData.mountId == -1)
			{
				myAnim.Play("jump2");
			}
		}

		/// <summary>
		/// The fly state is immune; otherwise Shock goes straight to ChangeToDeath, skipping
		/// shields.
		/// </summary>
		public void Shock()
		{
			if(MyStateName == StateName.FLY )
				return;
			ChangeToDeath();
		}

		void Nantaoyisi()
		{

			rigidbody2D.gravityScale = 0;
			rigidbody2D.isKinematic = true;

			ChangeToDeath();

			if(PlayerController.Instance.myData.mountId == -1)
			{
				myAnim.Play("fly");
			}
		}

		/// <summary>
		/// Tints the shield by count: 3 and any count above it share one color, and 2 and 1 each
		/// have their own; zero or less leaves it unchanged.
		/// </summary>
		public void SetShield(int _shieldnum)
		{
			if(_shieldnum <= 0) return;

			SpriteRenderer sprite = shield.GetComponent<SpriteRenderer>();

			switch(_shieldnum)
			{
			case 3:
			default:
				sprite.color = new Color(175/255f,1,219/255f);
				break;
			case 2:
				sprite.color = new Color(249/255f,226/255f,134/255f);
				break;
			case 1:
				sprite.color = new Color(1,141/255f,165/255f);
				break;
			}
		}

		public void StartFly()
		{
			ChangeToFly();

			Invoke("FinishedStartfly",5f);
		}

		public void FinishedStartfly()
		{
			ChangeToJump2();
		}

		/// <summary>
		/// A sprint needs playerId above 0 and no jumps left. Restarting the invoke means repeated
		/// sprints extend the 0.2 second burst at speed 30 instead of stacking restores.
		/// </summary>
		public void ToSprint()
		{
			if( PlayerController.Instance.myData.playerId > 0 && MyJumpNum == 0)
			{
				feitian_g.SetActive(true);
				speed = 30f;
				CancelInvoke("SpeedRestore");
				Invoke("SpeedRestore",0.2f);
			}


		}

		void SpeedRestore()
		{
			feitian_g.SetActive(false);
			// Speed goes back to 10 plus Macro.ACC for each second beyond STARTTIME plus 10, up to
			// 12; earlier on, it is 10, as in FlyState.Exit.
			if(Time.timeSinceLevelLoad < Macro.STARTTIME+10f)
			{
				speed = 10f;
			}
			else
			{
				speed = Mathf.Min(10f+ ((Time.timeSinceLevelLoad-Macro.STARTTIME-10f)*Macro.ACC), 12f);
			}
		}

		public void CaiguaiTexiao()
		{
			GameObject go = (GameObject)Instantiate(Resources.Load<GameObject>("caisiguaiwu"),transform.position,Quaternion.identity);
			Destroy(go,0.33f);
		}

	}

}
