/*
 * Controls the tutorial player: a rider animator, a horse animator on child "h", and a shield
 * child. Pause makes the body kinematic and stops it, while Jump, Flip and Run turn physics back
 * on through Restore.
 */
using UnityEngine;
public class GuidePlayer : MonoBehaviour {
	public Animator myAnim;
	public Animator myHorseAnim;
	public static GuidePlayer instance;
	public GameObject myShield;
	void Start () {
		instance=this;
		myShield=transform.FindChild("shield").gameObject;
		myAnim = GetComponent<Animator>();
		myHorseAnim = transform.FindChild("h").GetComponent<Animator>();
		myHorseAnim.Play("horserun");
	}

	void Update () {
	
	}
	public void Jump(){
		// Restore then lets gravity act on this upward velocity.
		rigidbody2D.velocity = new Vector2(0, 15);
		myHorseAnim.Play("horserun");
		Restore();
	}
	public void Flip(){
		Jump();
		myAnim.Play("flip");
		Restore();
	}
	public void Addshield(){
		myShield.SetActive(true);
	}
	public void LoseShield(){
		myShield.SetActive(false);
	}
	public void Run(){
		myHorseAnim.Play("horserun");
		Restore();
	}
	public void Pause(){
		myHorseAnim.Play("normal");
		rigidbody2D.isKinematic = true;
		rigidbody2D.velocity = Vector2.zero;
	}
	void Restore(){
		rigidbody2D.isKinematic = false;
	}
}
