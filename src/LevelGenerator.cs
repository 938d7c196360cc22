/*
 * Streams a scrolling level in three layers (props, clouds and a second layer), each spawned from
 * a SpawnPool named after the scene. Every layer keeps two slots: a Generate call moves slot 0
 * into slot 1 and spawns a new segment into slot 0, and a Sleep call despawns slot 1.
 * EdgeController calls these as triggers pass, and Update slides the live segments left. Start
 * must run first, because it sets Instance, the slots and the pools.
 */
using UnityEngine;
using PathologicalGames;
using RunProject;

public class LevelGenerator : MonoBehaviour {

	public static LevelGenerator Instance;

	SpawnPool propPool;
	SpawnPool cloudPool;
	SpawnPool SecondPool;

	public Transform [] curprops;
	public Transform [] curClouds;
	public Transform [] curSeconds;
	Player curPlayer;

	// Use this for initialization
	void Start () {
		Instance = this;
		curprops = new Transform[2];
		curClouds = new Transform[2];
		curSeconds = new Transform[2];
		propPool = PoolManager.Pools["Prop_"+PlayerController.scene];
		cloudPool = PoolManager.Pools["Cloud_"+PlayerController.scene];
		SecondPool = PoolManager.Pools["Second_"+PlayerController.scene];

		// Level index 0 swaps in the scene-0 pools whatever PlayerController.scene holds.
		if(Application.loadedLevel == 0)
		{
			propPool = PoolManager.Pools["Prop_"+0];
			cloudPool = PoolManager.Pools["Cloud_"+0];
			SecondPool = PoolManager.Pools["Second_"+0];
		}

		GenerateProp(0);
		GenerateCloud(0);
		GenerateSecond(0);

	}
	
	// Update is called once per frame
	void Update () {

		for(int i = 0; i < 2;i++)
		{
			if(PlayerController.Instance != null && Time.timeSinceLevelLoad > Macro.STARTTIME-0.4f)
			{
				// Layers scroll toward x = -1000 at fractions of the player's speed: with speed
				// 10, props move 10, the second layer 4 and clouds 1 unit per second. Nothing
				// moves before STARTTIME minus 0.4 seconds or while the player is dead.
				float speed = PlayerController.Instance.myPlayer.speed;
				if(PlayerController.Instance.myPlayer.MyStateName != StateName.DIE)
				{
					if(curprops[i] != null)
					curprops[i].localPosition = Vector3.MoveTowards(curprops[i].localPosition,new Vector3(-1000,curprops[i].localPosition.y,curprops[i].localPosition.z),
				                                             	Time.deltaTime*speed);
					
					if(curClouds[i] != null)
						curClouds[i].localPosition = Vector3.MoveTowards(curClouds[i].localPosition,new Vector3(-1000,curClouds[i].localPosition.y,curClouds[i].localPosition.z),
						                                                Time.deltaTime*speed*0.1f);

					if(curSeconds[i] != null)
						curSeconds[i].localPosition = Vector3.MoveTowards(curSeconds[i].localPosition,new Vector3(-1000,curSeconds[i].localPosition.y,curSeconds[i].localPosition.z),
						                                                Time.deltaTime*speed*0.4f);
				}
			}
		}

	}

	public void EndImage_A()
	{
		Debug.Log("EndImage_A"+curprops[1].GetChild(0).gameObject.name);
		iTween.ValueTo(curprops[1].GetChild(0).gameObject, iTween.Hash("from",0.6f,"to",0,"time",1,"onupdate","OnUpdateTween","onupdatetarget",gameObject));
	}

	public void StartImage_A()
	{
		Debug.Log("StartImage_A"+curprops[1].GetChild(0).gameObject.name);
		iTween.ValueTo(curprops[0].GetChild(1).gameObject, iTween.Hash("from",0,"to",0.6f,"time",2,"onupdate","OnUpdateTween","onupdatetarget",gameObject));
	}

	/// <summary>
	/// iTween calls this by name on each step; it keeps the color's RGB and writes the value as
	/// alpha on curprops[1]'s first child.
	/// </summary>
	void OnUpdateTween(float value)
	{
		SpriteRenderer pRender = curprops[1].GetChild(0).GetComponent<SpriteRenderer>();
		
		Debug.Log("pRender = "+pRender);
		pRender.color = new Color(pRender.color.r,pRender.color.g,pRender.color.b,value);
	}
	
	/// <summary>
	/// i == 0 picks variant 0 for the opening segment; otherwise Random.Range(1,11) picks 1 to 10,
	/// since the int upper bound is exclusive.
	/// </summary>
	public void GenerateProp(int i)
	{
		curPlayer = PlayerController.Instance.myPlayer;
		int rand;
		if(i == 0)
		{
			rand = 0;
		}
		else
		{
			rand = Random.Range(1,11);
		}

		// Warning variants: 6 in scene 0, 6 and 10 in scenes 1 and 3; other scenes post no
		// WARNNING.
		switch(PlayerController.scene)
		{
		case 0:
			if(rand == 6)
			{
				NotificationCenter.DefaultCenter().PostNotification(Instance,EventStr.WARNNING);
			}
			break;
		case 1:
		case 3:
			if(rand == 6 ||rand == 10)
			{
				NotificationCenter.DefaultCenter().PostNotification(Instance,EventStr.WARNNING);
			}
			break;
		}

			if(curprops[0]!= null)
			curprops[1] = curprops[0];

		// A pending Quike flag replaces the random variant with the scene's "_s" segment, posts
		// JISUMODE and is cleared.
		if(PlayerController.Quike)
		{
			curprops[0] = propPool.Spawn("Prop_"+PlayerController.scene+"_s");
			NotificationCenter.DefaultCenter().PostNotification(Instance,EventStr.JISUMODE);
			PlayerController.Quike = false;
		}
		else
		{

			curprops[0] = propPool.Spawn("Prop_"+PlayerController.scene+"_"+rand);

		}

		// Segments are placed in a chain: the first at local x = -16, each later one at -16 plus
		// the previous segment's BoxCollider width. For example, a width of 40 puts the new
		// segment at x = 24.
		if(curprops[1] == null)
		{
			curprops[0].localPosition = new Vector3(-16f,0,0);
		}
		else
		{
			float x = curprops[1].GetComponent<BoxCollider>().size.x;
		
			curprops[0].localPosition = new Vector3(-16f+x,0,0);
		}

		// A pooled instance can come back reused, so its sprites, stars, cloud colliders and
		// monsters are reset here.
		foreach(SpriteRenderer r in curprops[0].GetComponentsInChildren<SpriteRenderer>())
		{
			if(r != null)
			{
				r.enabled = true;
			}
		}
		Transform stars = curprops[0].FindChild("stars");
		if(stars != null)
		foreach(Transform star in stars)
		{
			Stars s = star.GetComponent<Stars>();
			s.transform.localPosition = s.startPos;
			s.GetComponent<SpriteRenderer>().enabled = true;
			s.IsUsed = false;
		}

		Transform clouds = curprops[0].FindChild("yuns");
		if(clouds != null)
		{
			// The first cloud child shows only while the player has HaveCloud. Clouditem colliders
			// start disabled, and each one is enabled by its own Clouditem when a Player enters
			// its trigger.
			clouds.GetChild(0).gameObject.SetActive(curPlayer.HaveCloud);
			
			foreach(Clouditem c in curprops[0].GetComponentsInChildren<Clouditem>())
			{
				if(c.GetComponent<BoxCollider2D>() != null)
				{
					c.GetComponent<BoxCollider2D>().enabled = false;
				}
			}
		}




		Transform mons = curprops[0].FindChild("monsters");
		if(mons != null)
		{
			foreach(Transform t in mons)
			{
				t.gameObject.SetActive(true);
			}
			PlayerController.Quike = false;
		}
	}
	
	public void SleepProp()
	{
		propPool.Despawn(curprops[1]);
	}
	

	/// <summary>
	/// Cloud variants 0 to 3 are picked at random; the first cloud starts at x = 15, later ones at
	/// x = 32, all at y = 5.3 and z = 60.
	/// </summary>
	public void GenerateCloud(int i)
	{	
		int rand = Random.Range(0,4);
		
		if(curClouds[0]!= null)
			curClouds[1] = curClouds[0];
		
		curClouds[0] = cloudPool.Spawn("Cloud_"+PlayerController.scene+"_"+rand);

		if(i == 0)
		{
			curClouds[0].localPosition = new Vector3(15f,5.3f,60);
		}
		else
		{
			curClouds[0].localPosition = new Vector3(32,5.3f,60);
		}
	}
	
	public void SleepCloud()
	{
		cloudPool.Despawn(curClouds[1]);
	}
	
	/// <summary>
	/// The second layer uses the same scheme: variants 0 to 3, the first at x = 7.7, later ones at
	/// x = 30.
	/// </summary>
	public void GenerateSecond(int i)
	{	
		int rand = Random.Range(0,4);
		
		if(curSeconds[0]!= null)
			curSeconds[1] = curSeconds[0];
		
		curSeconds[0] = SecondPool.Spawn("Second_"+PlayerController.scene+"_"+rand);

		if(i == 0)
		{
			curSeconds[0].localPosition = new Vector3(7.7f,4.1f,0);
		}
		else
		{
			curSeconds[0].localPosition = new Vector3(30f,4.1f,0);
		}
	}
	
	public void SleepSecond()
	{
		SecondPool.Despawn(curSeconds[1]);
	}
}
