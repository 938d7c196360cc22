// Builds level 1, the menu, in code (its scene was never part of the project): the menu canvas is
// a placeholder layout, with what the scripts look up by index or start hidden built explicitly,
// and the first-start tutorial with its triggers, pickup, barrier and rider.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RunProject;

static class MenuLevel
{
	public static void Build()
	{
		GameObject loginObj = global::Build.Obj("Login");
		loginObj.AddComponent<AudioSource>();
		Login login = loginObj.AddComponent<Login>();
		login.myClips = new[] { new AudioClip("button"), new AudioClip("upgrade") };

		GameObject main = global::Build.Layout("MainLogin");
		main.AddComponent<AudioSource>().clip = new AudioClip("menu");
		login.MainLogin = main.transform;
		Transform m = main.transform;
		// Each panel is made inactive and under the placeholder canvas, so it starts hidden, and
		// Build.Obj marks it as a placeholder too because its parent is one.
		foreach (string panel in new[] { "RoleUI", "PetUI", "MountUI", "RoleUpgrade", "GiftUI", "Pethatch", "hatchSucceed",
			"Setting", "Store", "Loading", "AboutWind", "GotAchive", "RankUI", "CantHatch" })
			global::Build.Obj(panel, m, false);
		// MainUI and Goto are not built here; the placeholder layout supplies them when Find asks,
		// and ChooseProp and Add_t are built under them only so that they start hidden.
		Transform goto_t = m.Find("MainUI/Goto");
		global::Build.Obj("ChooseProp", goto_t, false);
		global::Build.Obj("Add_t", m.Find("MainUI"), false);
		// Each of the three character panels gets its own hidden YesOrNo with the same child
		// names, so a lookup must go through the panel, as in RoleUI/YesOrNo/Yes.
		foreach (string ui in new[] { "RoleUI", "PetUI", "MountUI" })
		{
			GameObject yesOrNo = global::Build.Obj("YesOrNo", m.Find(ui), false);
			global::Build.Obj("Yes", yesOrNo.transform).AddComponent<Button>();
			global::Build.Obj("Text", yesOrNo.transform).AddComponent<Text>();
			global::Build.Obj("No", yesOrNo.transform);
		}
		global::Build.Obj("YesOrNoegg", m.Find("PetUI"), false);
		global::Build.Obj("YesOrNoGegeda", m.Find("Pethatch"), false);
		global::Build.Obj("roleup", m.Find("RoleUpgrade"), false);
		global::Build.Obj("GetRewardGold", m.Find("GiftUI"), false);
		global::Build.Obj("GetRewardDiamond", m.Find("GiftUI"), false);
		// YesOrNoGold hangs straight off the canvas, not off a panel, and unlike the three panel
		// dialogs its No also carries a Button.
		GameObject gold = global::Build.Obj("YesOrNoGold", m, false);
		global::Build.Obj("Yes", gold.transform).AddComponent<Button>();
		global::Build.Obj("No", gold.transform).AddComponent<Button>();
		global::Build.Obj("Back", gold.transform);
		global::Build.Obj("Text", gold.transform).AddComponent<Text>();
		// The buttons that a player presses and the scripts never look up, by their panel.
		Buttons(m, "MainUI", "RoleBtn", "PetBtn", "MountBtn", "SetBtn", "Gift", "Share", "Rank", "About", "More", "Store", "Diamond", "AddDiamond", "Quit");
		Buttons(m, "MainUI/Goto/ChooseMap", "Ensure");
		Buttons(m, "MainUI/Goto/ChooseProp", "Back", "Go");
		foreach (string panel in new[] { "PetUI/YesOrNoegg", "Pethatch/YesOrNoGegeda" })
			Buttons(m, panel, "Yes", "No");
		foreach (string panel in new[] { "GiftUI", "RoleUpgrade", "Pethatch", "hatchSucceed", "RankUI" })
			Buttons(m, panel, "Back");
		Buttons(m, "Setting", "Ok", "Delete");
		Buttons(m, "Store", "Close");
		Buttons(m, "Store/Gold_w", "Buy_20", "Buy_40", "Buy_80", "Buy_160", "Buy_320", "Buy_640");
		Buttons(m, "Store/Diamond_w", "Buy_0", "Buy_1", "Buy_2");
		Buttons(m, "AboutWind", "Close");
		Buttons(m, "CantHatch", "Ok");
		// GiftUI already exists at this point, so the slider is created under the hidden panel
		// that was made above.
		Slider giftSlider = global::Build.Obj("giftSlider", m.Find("GiftUI")).AddComponent<Slider>();
		EngineHost.MarkPlaceholder(giftSlider.gameObject);
		giftSlider.maxValue = 100;
		// The listener ignores the new value v and calls OnGiftPointChange on every change,
		// whether the change comes from the UI or from a script.
		giftSlider.onValueChanged.AddListener(v => login.OnGiftPointChange());

		// The tutorial needs main because Guide keeps it as RealCanves.
		BuildTutorial(main);
	}

	/// <summary>
	/// Each name becomes a bare object with no Button component, so the shell's click finds no
	/// Button on it and skips the interactable check.
	/// </summary>
	static void Buttons(Transform m, string panel, params string[] names)
	{
		foreach (string name in names) global::Build.Obj(name, m.Find(panel));
	}

	static void BuildTutorial(GameObject main)
	{
		GameObject guideObj = global::Build.Layout("Guide");
		Guide guide = guideObj.AddComponent<Guide>();
		// The six prompts start hidden, and hua exists only under jump_3.
		foreach (string prompt in new[] { "jump_1", "jump_2", "jump_3", "propWind", "Btn", "End" })
			global::Build.Obj(prompt, guideObj.transform, false);
		global::Build.Obj("hua", guideObj.transform.Find("jump_3"));
		guide.RealCanves = main;

		// Prop, Second and Cloud are scene roots at z -10; only Prop gets children here.
		GameObject prop = global::Build.Obj("Prop", null, new Vector3(0, -0.6f, -10));
		GameObject second = global::Build.Obj("Second", null, new Vector3(0, 1.6f, -10));
		GameObject cloud = global::Build.Obj("Cloud", null, new Vector3(0, 3.1f, -10));
		List<GameObject> tishis = new List<GameObject>();
		// The triggers sit at x 20, 35, 50, 65, 80 and 95 with jump types 0 to 5; only type_1 to
		// type_4 (i below 4) go into guide.tishis, while type_5 and type_6 stay in the scene
		// outside the array.
		for (int i = 0; i < 6; i++)
		{
			GameObject t = global::Build.Obj("type_" + (i + 1), prop.transform, new Vector3(20 + 15 * i, 0, 0));
			t.AddComponent<BoxCollider2D>().isTrigger = true;
			t.AddComponent<Tishi>().myJumptype = (JumpType)i;
			if (i < 4) tishis.Add(t);
		}
		guide.tishis = tishis.ToArray();
		GameObject pickup = global::Build.Obj("Shield", prop.transform, new Vector3(80, 1, 0));
		pickup.AddComponent<BoxCollider2D>().isTrigger = true;
		pickup.AddComponent<SpriteRenderer>();
		pickup.AddComponent<PropController>().pPropData = new PropData { ePropType = PropType.PROP_Shield, ColdTime = 5f };
		GameObject barriers = global::Build.Obj("Barriers", prop.transform, new Vector3(90, 1, 0));
		global::Build.Obj("Barrier", barriers.transform).AddComponent<BoxCollider2D>();
		// The Barrier component goes on the child, which also holds the non-trigger collider; the
		// Barriers parent has no collider of its own.
		barriers.transform.GetChild(0).gameObject.AddComponent<Barrier>();

		// The tutorial rider copies a run rider of mount 2, with a hidden shield and the h horse
		// Animator, but it has no citie or feitian children.
		GameObject rider = global::Build.Obj("GuidePlayer", null, new Vector3(8, 1.8f, 0));
		rider.AddComponent<Rigidbody2D>();
		rider.AddComponent<Animator>();
		rider.AddComponent<BoxCollider2D>();
		rider.AddComponent<GuidePlayer>();
		global::Build.Obj("shield", rider.transform, false).AddComponent<SpriteRenderer>();
		global::Build.Obj("h", rider.transform).AddComponent<Animator>();

		// guide.hides holds the Guide object itself and the four scene roots built in this method.
		guide.hides = new List<GameObject> { guideObj, prop, second, cloud, rider };
	}
}
