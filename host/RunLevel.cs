// Builds level 2, the run, in code: its scene was never part of the project, so every object,
// component and inspector value that the run's scripts look up is made here, in creation order.
using System.Collections.Generic;
using PathologicalGames;
using RunProject;
using UnityEngine;
using UnityEngine.UI;

static class RunLevel
{
	const int Maps = 5;
	const int PlayerNum = Macro.PLAYERNUM;

	// What each prop segment's pickup gives, by segment index 0..10; the boost segment "_s" gives Fly.
	static readonly PropType[] SegmentProps = {
		PropType.PROP_Shield, PropType.PROP_Magnet, PropType.PROP_Huge, PropType.PROP_Cloud,
		PropType.PROP_Fly, PropType.PROP_BigStar, PropType.PROP_Double, PropType.PROP_Shield,
		PropType.PROP_Magnet, PropType.PROP_Huge, PropType.PROP_Cloud };

	public static void Build()
	{
		Transform prefabs = global::Build.Prefabs();

		// Roots that PlayerController.Awake finds, before it.
		Transform players = Obj("Players").transform;
		for (int i = 0; i < PlayerNum; i++) Rider(i, players, false);
		Transform pets = Obj("Pets").transform;
		for (int i = 0; i < Macro.PETNUM; i++)
		{
			GameObject pet = Obj("pet_" + i, pets, new Vector3(12, 2, 0));
			pet.AddComponent<Rigidbody2D>();
			pet.AddComponent<BoxCollider2D>();
			pet.AddComponent<Pet>().myType = i % 2 == 0 ? Pet.PetType.PET_run : Pet.PetType.PET_fly;
			pet.SetActive(false);
		}
		// Beside Pets, not in it: PlayerController counts Pets' children as pets.
		Trigger(Obj("PetAi", null, new Vector3(14, 0, 0))).AddComponent<PetAi>();
		Transform mounts = Obj("Mounts").transform;
		for (int m = 0; m < Macro.MOUNTNUM; m++)
		{
			Transform mount = Obj("Mount_" + m, mounts, false).transform;
			for (int i = 0; i < PlayerNum; i++) Rider(i, mount, m == 2);
		}

		BuildPlayerController(prefabs);
		BuildCanvas();
		Obj("LevelGenerator").AddComponent<LevelGenerator>();
		Trigger(Obj("Edge", null, new Vector3(-12, 0, 0))).AddComponent<EdgeController>();

		for (int s = 0; s < Maps; s++)
		{
			List<Transform> props = new List<Transform>();
			for (int i = 0; i <= SegmentProps.Length; i++)
			{
				bool boost = i == SegmentProps.Length;
				props.Add(PropSegment("Prop_" + s + "_" + (boost ? "s" : i.ToString()), prefabs, boost ? PropType.PROP_Fly : SegmentProps[i]));
			}
			Pool("Prop_" + s, props);
			Pool("Cloud_" + s, Layers("Cloud_" + s, "Cloud", prefabs));
			Pool("Second_" + s, Layers("Second_" + s, "Second", prefabs));
		}
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true) { return global::Build.Obj(name, parent, active); }
	static GameObject Obj(string name, Transform parent, Vector3 at) { return global::Build.Obj(name, parent, at); }
	static GameObject Layout(string name, Transform parent, bool active = true) { return global::Build.Layout(name, parent, active); }

	// A trigger collider that the host's "hit" can hand to the other side.
	static GameObject Trigger(GameObject g)
	{
		g.AddComponent<BoxCollider2D>().isTrigger = true;
		return g;
	}

	// A player, or a rider of a mount: children shield, citie, feitian (and h, the horse, on mount 2).
	static void Rider(int id, Transform parent, bool horse)
	{
		GameObject p = Obj("Player_" + id, parent, new Vector3(4, 1.8f, 0));
		p.AddComponent<Player>().playerId = id;
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<Animator>();
		p.AddComponent<BoxCollider2D>();
		Obj("shield", p.transform, false).AddComponent<SpriteRenderer>();
		Obj("citie", p.transform, false);
		Obj("feitian", p.transform, false);
		if (horse) Obj("h", p.transform).AddComponent<Animator>();
		p.SetActive(false);
	}

	static void BuildPlayerController(Transform prefabs)
	{
		GameObject g = Obj("PlayerController");
		PlayerController pc = g.AddComponent<PlayerController>();
		g.AddComponent<AudioSource>();
		pc.myClips = new AudioClip[Maps];
		for (int s = 0; s < Maps; s++) pc.myClips[s] = new AudioClip("map_" + s);
		pc.MapMeters = new[] { 1000, 1500, 2000, 2500, 3000 };
		pc.starScore = new[] { 10 };
		pc.barriers = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			pc.barriers[i] = Obj("Barrier_" + i, prefabs, new Vector3(8, 0, 0));
			pc.barriers[i].AddComponent<Barrier>();
			pc.barriers[i].AddComponent<BoxCollider2D>();
		}
		pc.barrierUI = Obj("barrierUI", prefabs, new Vector3(8, 0, 0));
		pc.flyStars = new List<GameObject>();
		for (int i = 0; i < 2; i++)
		{
			GameObject star = Trigger(Obj("flyStar_" + i, prefabs));
			star.AddComponent<FlyStar>();
			star.AddComponent<Animator>();
			pc.flyStars.Add(star);
		}
		// The maps, each with its curtain animation as child 0 (shown by PlaySceneAnim); map 4 is water.
		for (int s = 0; s < Maps; s++)
		{
			Transform map = Obj("map_" + s, g.transform).transform;
			Obj("anim", map, false).AddComponent<Animator>();
			if (s == 4) Obj("Plane", map).AddComponent<Animator>();
		}
	}

	static Button Btn(string name, Transform parent, bool active = true)
	{
		return Obj(name, parent, active).AddComponent<Button>();
	}

	// The run canvas: a placeholder layout; what is looked up by index, tested or must start hidden is built.
	static void BuildCanvas()
	{
		GameObject canvas = Layout("Canvas", null);
		UIController ui = canvas.AddComponent<UIController>();
		canvas.AddComponent<AudioSource>();
		Transform c = canvas.transform;

		Transform login = Layout("Login", c).transform;
		Slider loading = Layout("Slider", login).AddComponent<Slider>();
		loading.maxValue = 100;
		loading.onValueChanged.AddListener(v => ui.OnSliderChange());
		ui.petImage = new List<GameObject>();
		ui.mapImage = new List<GameObject>();
		for (int i = 0; i < 5; i++)
		{
			ui.petImage.Add(Obj("petImage_" + i, login));
			ui.mapImage.Add(Obj("mapImage_" + i, login));
		}

		Transform main = Layout("main", c).transform;
		Btn("PauseBtn", main);		// Pause
		Btn("Jump", main);			// Jump
		Btn("Chongci", main);		// Chongci (sprint)
		Transform btns = Obj("Btns", c).transform;
		ui.Btns_g = new GameObject[3];
		string[] held = { "shield", "magnet", "huge" };	// UseShield, UseMagnet, UseHuge
		for (int i = 0; i < 3; i++) ui.Btns_g[i] = Btn(held[i], btns, false).gameObject;

		Transform pause = Layout("Pause", c, false).transform;
		Btn("Continue", pause);		// Continue
		Btn("Restart", pause);			// ReStart
		Btn("Return", pause);			// RetrnLogin_p

		Transform rivive = Layout("Rivive", c, false).transform;
		Obj("RiviveSlider", rivive).AddComponent<Slider>().maxValue = 100;
		Btn("Diamond", rivive);		// DiamondRivive
		Btn("Close", rivive);			// JieSuan

		Transform jiesuan = Layout("Jiesuan", c, false).transform;
		Layout("NewRecord", jiesuan, false);
		Btn("Restart", jiesuan);		// ReStart
		Btn("Return", jiesuan);		// RetrunLogin
		Btn("Comment", jiesuan);		// CommentAddDiamond

		Layout("Piao", c, false);
		Layout("Luck_0", c, false);
		Layout("Luck_1", c, false);
		Transform luck2 = Layout("Luck_2", c, false).transform;
		for (int i = 0; i < 3; i++)
		{
			Button box = Btn("box_" + i, luck2);	// Pointluck with its Animator
			box.gameObject.AddComponent<Animator>();
			EngineHost.MarkPlaceholder(box.gameObject);
		}
		Btn("Ok", Layout("page", luck2, false).transform);	// Eusureluck
	}

	// A prefab pool; its Awake registers it under its name.
	static void Pool(string name, List<Transform> prefabs)
	{
		SpawnPool pool = Obj(name).AddComponent<SpawnPool>();
		pool.poolName = name;
		pool.prefabs = prefabs;
	}

	// A segment prefab: its BoxCollider's width places the next one; the triggerers, tagged with the
	// layer's name, tell the Edge to spawn the next segment and to despawn the previous one.
	static Transform Segment(string name, Transform prefabs)
	{
		GameObject seg = Obj(name, prefabs);
		seg.AddComponent<BoxCollider>().size = new Vector3(40, 1, 1);
		return seg.transform;
	}

	static void Triggerers(Transform seg, string tag)
	{
		Trigger(Obj("SpawnTriggerer", seg, new Vector3(20, 0, 0))).tag = tag;
		Trigger(Obj("EndTriggerer", seg, new Vector3(30, 0, 0))).tag = tag;
	}

	static List<Transform> Layers(string name, string tag, Transform prefabs)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < 4; i++)
		{
			Transform seg = Segment(name + "_" + i, prefabs);
			Triggerers(seg, tag);
			list.Add(seg);
		}
		return list;
	}

	static Transform PropSegment(string name, Transform prefabs, PropType prop)
	{
		Transform seg = Segment(name, prefabs);
		Obj("image_0", seg).AddComponent<SpriteRenderer>();
		Obj("image_1", seg).AddComponent<SpriteRenderer>();
		Triggerers(seg, "Prop");
		Trigger(Obj("Start", seg));
		Trigger(Obj("End", seg, new Vector3(40, 0, 0)));
		GameObject floor = Obj("floor", seg, new Vector3(20, -1, 0));
		floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);
		floor.layer = LayerMask.NameToLayer("Floor");

		Transform stars = Obj("stars", seg).transform;
		for (int i = 0; i < 3; i++)
		{
			GameObject star = Trigger(Obj("star_" + i, stars, new Vector3(10 + 2 * i, 2, 0)));
			star.AddComponent<Stars>();
			star.AddComponent<SpriteRenderer>();
		}
		Transform monsters = Obj("monsters", seg).transform;
		Trigger(Obj("monster_0", monsters, new Vector3(16, 0, 0))).AddComponent<Assailable>();

		// Clouds: yuns is what UseProp finds by tag (while active); its child 0, the cloud group,
		// shows only with the Cloud prop; each cloud turns its solid box on when the player lands.
		GameObject yuns = Obj("yuns", seg);
		yuns.tag = "yun";
		Transform group = Obj("yun", yuns.transform, false).transform;
		GameObject cloud = Obj("cloud_0", group, new Vector3(22, 3, 0));
		cloud.AddComponent<Clouditem>();
		cloud.AddComponent<BoxCollider2D>().enabled = false;
		cloud.AddComponent<SpriteRenderer>();
		cloud.AddComponent<Collider2D>().isTrigger = true;

		GameObject pickup = Trigger(Obj("prop", seg, new Vector3(24, 2, 0)));
		pickup.AddComponent<PropController>().pPropData = new PropData { ePropType = prop, ColdTime = 5f };
		pickup.AddComponent<SpriteRenderer>();
		Trigger(Obj("Barrier", Obj("barrier", seg, new Vector3(28, 1, 0)).transform)).AddComponent<Barrier>();
		Trigger(Obj("pit", seg, new Vector3(34, -1, 0))).AddComponent<Pit>();
		return seg;
	}
}
