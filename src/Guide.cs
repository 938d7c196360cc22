/*
 * Runs a scripted tutorial run that scrolls three background layers toward a fixed end point at
 * rates tied to speed. The Show methods freeze the scroll and the player through
 * GuidePlayer.instance and show a prompt. The next touch hides the active prompt and resumes
 * motion with a jump, flip or dash. If the first-in record already exists, Start skips the
 * tutorial setup and calls StartGame instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Guide : MonoBehaviour {
	public Transform map_t;
	public Transform sec_t;
	public Transform clo_t;
	public Vector3 pos= Vector3.zero;
	public static Guide instance;
	public GameObject jump_1_g;
	public GameObject jump_2_g;
	public GameObject jump_3_g;
	public GameObject propWindow_g;
	public GameObject hua_g;
	public GameObject[] tishis;
	public GameObject btn_g;
	public GameObject end_g;
	public GameObject RealCanves;
	public List<GameObject> hides;
	public GameObject jump3Btn;
	public int speed=15;
	/// <summary>
	/// Set on the first dash and never cleared here, so only the first qualifying swipe triggers
	/// RealJump_3.
	/// </summary>
	bool chongci;
	void Start () {
		instance=this;
		if(GameBaseDataManager.IsExistData((int)RunProject.WorldData.DATA_FirstIn))
		{
			StartGame();
		}
		else
		{
			map_t=GameObject.Find("Prop").transform;
			sec_t=GameObject.Find("Second").transform;	
			clo_t=GameObject.Find("Cloud").transform;
			jump_1_g=transform.FindChild("jump_1").gameObject;
			jump_2_g=transform.FindChild("jump_2").gameObject;
			jump_3_g=transform.FindChild("jump_3").gameObject;
			propWindow_g=transform.FindChild("propWind").gameObject;
			hua_g=jump_3_g.transform.FindChild("hua").gameObject;
			btn_g=transform.FindChild("Btn").gameObject;
			end_g=transform.FindChild("End").gameObject;
		}
	}
	
	void Update () {
		// The three layers move at 1, 0.4 and 0.1 times speed toward x = -149, giving parallax; at
		// speed 15 that is 15, 6 and 1.5 units per second, and speed 0 freezes them all.
		map_t.position=Vector3.MoveTowards(map_t.position,new Vector3(-149,-0.6f,-10),Time.deltaTime*speed);
		sec_t.position=Vector3.MoveTowards(sec_t.position,new Vector3(-149,1.6f,-10),Time.deltaTime*speed*0.4f);
		clo_t.position=Vector3.MoveTowards(clo_t.position,new Vector3(-149,3.1f,-10),Time.deltaTime*speed*0.1f);
		// Prompts are checked in order jump_1, jump_2, jump_3; jump_3 needs a drag moving more
		// than 5 pixels right in one frame.
		if(Input.touchCount>0){
			if(jump_1_g.activeSelf)
			{
				RealJump_1(jump_1_g);
			}
			else if(jump_2_g.activeSelf)
			{
				RealJump_2(jump_2_g);
			}
			else if(jump_3_g.activeSelf && Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				Vector2 t=Input.GetTouch(0).deltaPosition;
				if(t.x>5f)
				{
					RealJump_3(jump_3_g);
				}
			}
		}
	}
	void FixedUpdate(){
		pos = Input.mousePosition;
	}
	public void Jump1(GameObject tog){
	}
	public void Jump2(GameObject tog){

	}
	public void Jump3(GameObject tog){

	}
	/// <summary>
	/// Resumes scrolling and running, adds the shield, then hides the given prop window.
	/// </summary>
	public void UseProp(GameObject tog){
		speed=15;
		GuidePlayer.instance.Run();
		GuidePlayer.instance.Addshield();
		tog.SetActive(false);
	}
	/// <summary>
	/// Invoked 0.1 s after a dash to drop speed from 60 back to 15.
	/// </summary>
	void ChongciEnd(){
		speed=15;
	}

	/// <summary>
	/// Each Show method pauses the player, stops the scroll with speed 0 and hides the hint at that
	/// index in tishis.
	/// </summary>
	public void ShowJump1(){
		GuidePlayer.instance.Pause();
		speed=0;
		jump_1_g.SetActive(true);
		tishis[0].SetActive(false);
	}
	public void ShowJump2(){
		GuidePlayer.instance.Pause();
		speed=0;
		jump_1_g.SetActive(true);
		tishis[1].SetActive(false);
	}
	public void ShowJump3(){
		GuidePlayer.instance.Pause();
		speed=0;
		jump_2_g.SetActive(true);
		tishis[2].SetActive(false);
	}
	public void ShowJump4(){
		GuidePlayer.instance.Pause();
		speed=0;
		jump_3_g.SetActive(true);
		tishis[3].SetActive(false);
		Invoke("Hidehua",1);
	}
	public void ShowProp(){
		GuidePlayer.instance.Pause();
		speed=0;
		propWindow_g.SetActive(true);
	}
	public void ShowPropBtn(){
		btn_g.SetActive(true);
	}
	void Hidehua(){
		hua_g.SetActive(false);
	}
	public void ShowEnd(){
		end_g.SetActive(true);
	}
	public void StartGame(){
		// Stored states other than 2 or 3 are set to 1, announced, and the first-in record is
		// written so later Starts skip the tutorial.
		int newbieState=int.Parse(GameBaseDataManager.GetData((int)RunProject.AchiveGot.ACHGOT_0));
		if(newbieState!=2 && newbieState!=3)
		{
			GameBaseDataManager.SetData((int)RunProject.AchiveGot.ACHGOT_0,1);
			NotificationCenter.DefaultCenter().PostNotification(this,"Chulaizhadao");
			GameBaseDataManager.SetData((int)RunProject.WorldData.DATA_FirstIn,1);
		}
		RealCanves.SetActive(true);
		foreach(GameObject hide in hides)
		{
			hide.SetActive(false);
		}
	}
	void RealJump_1(GameObject tog){
		tog.SetActive(false);
		speed = 15;
		GuidePlayer.instance.Jump();
	}
	void RealJump_2(GameObject tog){
		tog.SetActive(false);
		speed = 15;
		GuidePlayer.instance.Flip();
	}
	void RealJump_3(GameObject tog){
		if(!chongci)
		{
			chongci = true;
			speed = 60;
			Invoke("ChongciEnd", 0.1f);
			GuidePlayer.instance.Run();
			tog.gameObject.SetActive(false);
		}
	}
}
