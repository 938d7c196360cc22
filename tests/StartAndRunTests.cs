// The intro, the first-start tutorial, choosing and going, and the run: its start, jumps, streaming and stars.
using System.IO;
using System.Linq;
using RunProject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartAndRunTests
{
	const string Roles = "MainLogin/RoleUI/RoleGridBack/RoleUIGrid/Role_item_";
	const string Maps = "MainLogin/MainUI/Goto/ChooseMap/MapGridBack/MapUIGrid/MapToggle_";
	const string Go = "click MainLogin/MainUI/Goto/ChooseMap/Next Login.Go";
	/// <summary>
	/// The segment the run begins with, before anything is streamed.
	/// </summary>
	const string First = "Prop_0/Prop_0_0(Clone)/";

	// Buys role 1 with gold in the shop and chooses it.
	static Play ChooseRole1(Play p)
	{
		// Role 1 is bought with gold and confirmed, chosen, then Ensure and Back return to the
		// main menu.
		return p.Do("click MainLogin/MainUI/RoleBtn Login.ShowRole", "click " + Roles + "1/BuyBtn_1 Login.BuyRole",
			"click MainLogin/RoleUI/YesOrNo/Yes1 Login.EnBuyRole", "toggle " + Roles + "1/Toggle_1 Login.OnPlayerToggleC",
			"click MainLogin/RoleUI/Ensure_btn Login.Ensure", "click MainLogin/MainUI/Goto/ChooseProp/Back Login.Return");
	}

	// A run just past its start, with role 0 or role 1.
	static Play Run(bool role1 = false, int seed = 1)
	{
		Play p = Play.Menu(seed);
		// The role is chosen in the menu before Go, so the run starts with it.
		if (role1) ChooseRole1(p);
		return p.Do(Go, "wait 5");
	}

	/// <summary>
	/// The player the controller drives, whether or not it rides a mount.
	/// </summary>
	static Player Player() { return PlayerController.Instance.myPlayer; }

	// The path of the layer's one active segment.
	static string Segment(Play p, string layer)
	{
		// Single throws unless exactly one child is active, so call it only between streaming
		// steps, not between a spawn and an end.
		return layer + "/" + p.Find(layer).transform.Cast<Transform>().Single(t => t.gameObject.activeSelf).name + "/";
	}

	// Touches stars of the streamed segments, three a segment, then spawns the next and lets the old one go.
	static void Stars(Play p, int count)
	{
		// n advances only inside the loop below; Stars(p, 4) touches star_0 to star_2 of one
		// segment and star_0 of the next, streaming twice.
		for (int n = 0; n < count; )
		{
			string seg = Segment(p, "Prop_0");
			for (int i = 0; i < 3 && n < count; i++, n++) p.Do("hit " + seg + "stars/star_" + i);
			p.NextSegment();
		}
	}

	static float Gauge(Play p) { return p.Find("Canvas/main/QuikeSlider").GetComponent<Slider>().value; }
	static int Score(Play p) { return int.Parse(p.Text("Canvas/main/score_t")); }

	[Fact]
	public void IntroPlaysItsVoiceAndNextOpensTheMenu()
	{
		// PlayVoice starts the intro's audio; Next loads level 1, with Login present and the
		// tutorial Guide showing.
		Play p = new Play().Do("click Intro Inscene.PlayVoice");
		Assert.True(p.Find("Intro").GetComponent<AudioSource>().isPlaying);
		p.Do("click Intro Inscene.Next");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(p.Find("Login"));
		Assert.True(p.Shown("Guide"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TutorialPromptsAreAnsweredTheShieldIsUsedAndEndStoresItAndBringsTheNewcomerAchievementOnce()
	{
		Play p = new Play().Do("click Intro Inscene.Next");
		Assert.False(p.Shown("MainLogin"));
		// type_1 and type_2 both bring jump_1; the fourth prompt, jump_3, needs a swipe.
		string[] prompts = { "jump_1", "jump_1", "jump_2", "jump_3" };
		string[] answers = { "tap", "tap", "tap", "swipe" };
		for (int i = 0; i < 4; i++)
		{
			p.Do("hit Prop/type_" + (i + 1));
			Assert.True(p.Shown("Guide/" + prompts[i]));
			// At jump_3 a tap leaves the prompt up; only the swipe on the next line clears it.
			if (i == 3) Assert.True(p.Do("tap").Shown("Guide/jump_3"));
			Assert.False(p.Do(answers[i]).Shown("Guide/" + prompts[i]));
		}
		Assert.True(p.Do("hit Prop/type_5").Shown("Guide/propWind"));
		// Picking up the shield hides it and shows the button; using it clears propWind and
		// shields the guide player.
		p.Do("hit Prop/Shield");
		Assert.True(p.Shown("Guide/Btn"));
		Assert.False(p.Shown("Prop/Shield"));
		p.Do("click Guide/Btn Guide.UseProp Guide/propWind");
		Assert.False(p.Shown("Guide/propWind"));
		Assert.True(p.Shown("GuidePlayer/shield"));
		// The barrier takes the shield and hides the barriers.
		p.Do("hit Prop/Barriers/Barrier");
		Assert.False(p.Shown("GuidePlayer/shield"));
		Assert.False(p.Shown("Prop/Barriers"));
		Assert.True(p.Do("hit Prop/type_6").Shown("Guide/End"));
		// StartGame shows the menu, hides every tutorial object, and sets key 1020 to "1".
		p.Do("click Guide/End Guide.StartGame");
		Assert.True(p.Shown("MainLogin"));
		Assert.False(p.Shown("Guide") || p.Shown("GuidePlayer") || p.Shown("Prop"));
		Assert.Equal("1", Play.Pref(1020));
		// Half a second later the newcomer achievement pops up and key 1700 reads "2".
		p.Do("wait 0.5");
		Assert.True(p.Shown("MainLogin/GotAchive"));
		Assert.Equal("第一次进入游戏", p.Text("MainLogin/GotAchive/des"));
		Assert.Equal("2", Play.Pref(1700));

		// The restart keeps the preferences, so with 1020 set the tutorial is skipped and the
		// achievement does not come again.
		p = Play.Restart().Do("click Intro Inscene.Next", "wait 1");
		Assert.True(p.Shown("MainLogin"));
		Assert.False(p.Shown("Guide"));
		Assert.False(p.Shown("MainLogin/GotAchive"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ChoosingMapRolePetAndMountThenGoStoresTheChoiceAndSoundAndRunsWithThem()
	{
		// The shell is expected to report map 1 as locked and the Next button as not pressable
		// here.
		Play p = Play.Menu().Do("toggle " + Maps + "1 Login.OnMapToggleChange", "toggle " + Maps + "0 Login.OnMapToggleChange", Go);
		Assert.Contains(Maps + "1 cannot be changed", p.Out.ToString());
		Assert.Contains("Next cannot be pressed", p.Out.ToString());
		ChooseRole1(p.Do("toggle " + Maps + "0 Login.OnMapToggleChange"));
		Assert.True(p.Shown("MainLogin/MainUI/Goto/Role_1") && p.Shown("MainLogin/MainUI/Goto/ChooseMap"));
		Assert.False(p.Shown("MainLogin/MainUI/Goto/Role_0"));
		// Ensure after choosing pet 0 closes the pet screen and returns to the prop choice.
		p.Do("click MainLogin/MainUI/PetBtn Login.ShowPet", "click MainLogin/PetUI/PetGridBack/PetUIGrid/Pet_item_0/BuyBtn_0 Login.BuyPet",
			"click MainLogin/PetUI/YesOrNo/Yes0 Login.EnBuyPet", "toggle MainLogin/PetUI/PetGridBack/PetUIGrid/Pet_item_0/Toggle_0 Login.OnPetToggleC",
			"click MainLogin/PetUI/Ensure_btn Login.Ensure");
		Assert.True(p.Shown("MainLogin/MainUI/Goto/ChooseProp") && p.Shown("MainLogin/MainUI/Goto/Pet_0"));
		Assert.False(p.Shown("MainLogin/PetUI"));
		p.Do("click MainLogin/MainUI/MountBtn Login.ShowMount", "click MainLogin/MountUI/MountGridBack/MountUIGrid/Mount_item_1/BuyBtn_1 Login.BuyMount",
			"click MainLogin/MountUI/YesOrNo/Yes1 Login.EnBuyMount", "toggle MainLogin/MountUI/MountGridBack/MountUIGrid/Mount_item_1/Toggle_1 Login.OnMountToggleC",
			"click MainLogin/MountUI/Ensure_btn Login.Ensure", "click MainLogin/MainUI/Goto/ChooseProp/Back Login.Return");
		// Mount 1 is bought and chosen, and the menu shows role 1 on Mount_1.
		Assert.True(p.Shown("MainLogin/MainUI/Goto/Mount_1/Role_1") && p.Shown("MainLogin/MainUI/Goto/ChooseMap"));
		p.Do("click MainLogin/MainUI/SetBtn Login.ShowSetting", "toggle MainLogin/Setting/set/Toggle_music Login.OnMusicToggle", Go);
		TransData chosen = GameBaseDataManager.GetData<TransData>(1005);
		// Go stores the choice under 1005 as role 1, map 0, pet 0, mount 1.
		Assert.Equal((1, 0, 0, 1), (chosen.playerId, chosen.mapId, chosen.petId, chosen.mountId));
		// The two settings keys read "1" and "0" after the music toggle; the purchases leave 0 of
		// the 3000 gold and 10 of the 50 diamonds.
		Assert.Equal(new[] { "1", "0", "0", "10" }, new[] { 1022, 1023, 1000, 1002 }.Select(Play.Pref));
		Assert.Equal(2, Application.loadedLevel);
		p.Do("wait 3");
		// Three seconds later role 1 rides Mount_1 and pet 0 follows; role 1 is not also present
		// unmounted.
		Assert.True(p.Shown("Mounts/Mount_1/Player_1") && p.Shown("Pets/pet_0") && p.Shown("PlayerController/map_0"));
		Assert.False(p.Shown("Mounts/Mount_1/Player_0") || p.Shown("Players/Player_1") || p.Shown("Pets/pet_1"));
		Assert.Same(p.Find("Mounts/Mount_1/Player_1").GetComponent<Player>(), Player());
		// Music was switched off, so the controller's audio is not playing.
		Assert.False(p.Find("PlayerController").GetComponent<AudioSource>().isPlaying);
		// Role 1 with pet and mount gives 2.1 + √0.4; role 0 alone gives 1 + √0.2 in the next
		// scenario. Both are compared to three decimals.
		Assert.Equal(2.1f + Mathf.Sqrt(0.4f), PlayerController.Instance.cdAdd, 3);
		Assert.Equal(1f, PlayerController.Instance.add_doubleTime);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RunStartFillsAndHidesTheLoadingBarShowsTheChoiceAndATipAndStartsTheMusic()
	{
		Play p = Play.Menu().Do(Go, "wait 1");
		AudioSource music = p.Find("PlayerController").GetComponent<AudioSource>();
		Slider bar = p.Find("Canvas/Login/Slider").GetComponent<Slider>();
		Assert.True(p.Shown("Canvas/Login"));
		// One second after Go the bar is part-filled (1 to 99), and the tip is a line of
		// TipConfig.txt that follows a tab.
		Assert.InRange(bar.value, 1f, 99f);
		string tip = p.Text("Canvas/Login/Tips");
		Assert.NotEmpty(tip);
		Assert.Contains("\t" + tip, File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "TipConfig.txt")));
		Assert.False(music.isPlaying);
		// The music starts between 1 and 2.5 s after Go, with the map_0 clip.
		p.Do("wait 1.5");
		Assert.True(music.isPlaying);
		Assert.Equal("map_0", music.clip.name);
		// By 4.5 s the loading screen is gone with the bar full, and role 0 runs with no mount or
		// pet.
		p.Do("wait 2");
		Assert.False(p.Shown("Canvas/Login"));
		Assert.True(bar.value >= 100);
		Assert.True(p.Shown("Players/Player_0") && p.Shown("PlayerController/map_0"));
		Assert.False(p.Shown("PlayerController/map_1") || p.Shown("Mounts/Mount_0") || p.Shown("Pets/pet_0"));
		Assert.Equal(1 + Mathf.Sqrt(0.2f), PlayerController.Instance.cdAdd, 3);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RunningRaisesMeterAndScoreAfterTheStartRampsTheSpeedAndEasesThePlayerForward()
	{
		// 3.4 s after Go the player stands at x = 4 and the meter text is still empty.
		Play p = Play.Menu().Do(Go, "wait 3.4");
		Assert.Equal(4f, Player().transform.localPosition.x);
		Assert.Equal("", p.Text("Canvas/main/meter_t"));
		p.Do("wait 0.4");
		// 0.4 s later it is between 4.5 and 7.5, and by 1.2 s more it has reached x = 8.
		Assert.InRange(Player().transform.localPosition.x, 4.5f, 7.5f);
		p.Do("wait 1.2");
		Assert.Equal(8f, Player().transform.localPosition.x);
		int meter = int.Parse(p.Text("Canvas/main/meter_t").TrimEnd('m'));
		Assert.True(meter > 0 && int.Parse(p.Text("Canvas/main/score_t")) > 0);
		// Well into the run the speed reaches 10, and 2.5 s later it is above 10.
		p.Do("wait 8.5");
		Assert.Equal(10f, Player().speed);
		p.Do("wait 2.5");
		Assert.InRange(Player().speed, 10.1f, 11f);
		Assert.True(int.Parse(p.Text("Canvas/main/meter_t").TrimEnd('m')) > meter + 100);
	}

	[Fact]
	public void TapJumpsASecondTapFlipsASwipeThenSprintsAThirdDoesNothingAndTheFloorGivesTheJumpsBack()
	{
		// With role 1, the first tap gives jump1 and leaves one jump.
		Play p = Run(role1: true).Do("tap");
		Animator anim = Player().GetComponent<Animator>();
		Assert.Equal((1, "jump1"), (Player().MyJumpNum, anim.lastPlayed));
		// The second tap flips and uses the last jump; the swipe then sprints at speed 30 and
		// shows flight.
		p.Do("wait 0.3", "tap");
		Assert.Equal((0, "flip"), (Player().MyJumpNum, anim.lastPlayed));
		p.Do("wait 0.3", "swipe");
		Assert.Equal(30f, Player().speed);
		Assert.True(p.Shown("Players/Player_1/feitian"));
		// With no jumps left, neither a tap nor Space changes anything.
		p.Do("wait 0.3", "tap", "key Space");
		Assert.Equal((0, "flip"), (Player().MyJumpNum, anim.lastPlayed));
		// Touching the floor gives back both jumps and the run animation.
		p.Do("hit " + First + "floor");
		Assert.Equal((2, "run"), (Player().MyJumpNum, anim.lastPlayed));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpaceKeyNowMakesThePlayerJumpAndFlip()
	{
		// Space acts as a tap: a jump, then a flip.
		Play p = Run().Do("key Space");
		Assert.Equal((1, "jump1"), (Player().MyJumpNum, Player().GetComponent<Animator>().lastPlayed));
		p.Do("key Space");
		Assert.Equal((0, "flip"), (Player().MyJumpNum, Player().GetComponent<Animator>().lastPlayed));
	}

	[Fact]
	public void SprintButtonNowSprintsOncePerOneAndAHalfSeconds()
	{
		const string Sprint = "click Canvas/main/Chongci UIController.Chongci";
		// Like the swipe, the sprint button works only after both jumps are spent.
		Play p = Run(role1: true).Do("tap", "wait 0.3", "tap", Sprint);
		Assert.Equal(30f, Player().speed);
		// 0.3 s later the speed is back at 10 and a second click gives no sprint; 1.5 s after the
		// first click it works again.
		p.Do("wait 0.3", Sprint);
		Assert.Equal(10f, Player().speed);
		p.Do("wait 1.2", Sprint);
		Assert.Equal(30f, Player().speed);
	}

	[Fact]
	public void SprintRestoresSpeedTenInTheFirstTenSecondsAndTheRampsTopLater()
	{
		// Early in the run the sprint ends back at speed 10, with flight hidden.
		Play p = Run(role1: true).Do("tap", "wait 0.3", "tap", "wait 0.3", "swipe", "wait 0.3");
		Assert.Equal(10f, Player().speed);
		Assert.False(p.Shown("Players/Player_1/feitian"));
		// After 60 s more the sprint ends at the ramp's 12.
		p.Do("wait 60", "swipe", "wait 0.3");
		Assert.Equal(12f, Player().speed);
	}

	[Fact]
	public void SprintNeedsARoleAboveZeroAndNoJumpsLeftAndComesOncePerOneAndAHalfSeconds()
	{
		// Role 0 cannot sprint, even with no jumps left.
		Play p = Run().Do("tap", "wait 0.3", "tap", "wait 0.3", "swipe");
		Assert.Equal((0, 10f), (Player().MyJumpNum, Player().speed));
		Assert.False(p.Shown("Players/Player_0/feitian"));
		// Role 1 cannot sprint while it still has both jumps.
		p = Run(role1: true).Do("swipe", "wait 0.3");
		Assert.Equal((2, 10f), (Player().MyJumpNum, Player().speed));
		// After spending the jumps the swipe sprints; 0.3 s later a second swipe is refused and
		// the speed is back at 10.
		p.Do("tap", "wait 0.3", "tap", "wait 1.5", "swipe");
		Assert.Equal((0, 30f), (Player().MyJumpNum, Player().speed));
		p.Do("wait 0.3", "swipe");
		Assert.Equal(10f, Player().speed);
	}

	[Fact]
	public void SegmentsStreamFromThePoolsAndSegmentSixBringsAWarningThenABarrier()
	{
		// Seed 8: the first segment spawned is Prop_0_6, which brings the warning on map 0.
		Play p = Run(seed: 8).Do("hit Edge " + First + "SpawnTriggerer");
		// The spawned segment is placed at a local x between 23.5 and 24.
		GameObject first = p.Find(First.TrimEnd('/')), next = p.Find("Prop_0/Prop_0_6(Clone)");
		Assert.True(next.activeSelf);
		Assert.InRange(next.transform.localPosition.x, 23.5f, 24f);
		// Segment 6's warning (barrierUI) appears at spawn; 2 s later it is replaced by Barrier_0,
		// which is gone after 1 s more.
		Assert.NotNull(p.Find("barrierUI(Clone)"));
		p.Do("hit Edge " + First + "EndTriggerer");
		// The old segment is deactivated, not destroyed, so the pool can hand it out again.
		Assert.False(first.activeSelf);
		p.Do("wait 2");
		Assert.Null(p.Find("barrierUI(Clone)"));
		Assert.NotNull(p.Find("Barrier_0(Clone)"));
		p.Do("wait 1");
		Assert.Null(p.Find("Barrier_0(Clone)"));
		// The cloud and second layers stream the same way: a spawn makes two segments active, and
		// the old one's end leaves one.
		foreach (string layer in new[] { "Cloud_0", "Second_0" })
		{
			string old = Segment(p, layer);
			GameObject oldSeg = p.Find(old.TrimEnd('/'));
			p.Do("hit Edge " + old + "SpawnTriggerer");
			Assert.Equal(2, p.Find(layer).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
			p.Do("hit Edge " + old + "EndTriggerer");
			Assert.False(oldSeg.activeSelf);
			Assert.Equal(1, p.Find(layer).transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
		}
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void StarsAddScoreAndFillTheGaugeAndAFullGaugeStartsTheBoostWithItsAchievement()
	{
		Play p = Run();
		int before = Score(p);
		p.Do("hit " + First + "stars/star_0");
		// A star adds 10 points (plus at most 1 of running score), fills the gauge by 1, and plays
		// the canvas sound.
		Assert.InRange(Score(p) - before, 10, 11);
		Assert.Equal(1f, Gauge(p));
		Assert.True(p.Find("Canvas").GetComponent<AudioSource>().isPlaying);
		before = Score(p);
		// Touching the same star again adds nothing to the score or the gauge.
		p.Do("hit " + First + "stars/star_0");
		Assert.InRange(Score(p) - before, 0, 1);
		Assert.Equal(1f, Gauge(p));
		// With star_1 set to STARS_1 and starScore replaced, the expected 30 shows that a star's
		// points come from starScore at its level.
		p.Find(First + "stars/star_1").GetComponent<global::Stars>().myScore = StarScore.STARS_1;
		PlayerController.Instance.starScore = new[] { 10, 30 };
		before = Score(p);
		p.Do("hit " + First + "stars/star_1");
		Assert.InRange(Score(p) - before, 30, 31);
		// The first segment is streamed away so Stars starts from a fresh one.
		p.Do("hit Edge " + First + "SpawnTriggerer", "hit Edge " + First + "EndTriggerer");
		Stars(p, 597);
		// 2 counted stars + 597 = 599; the 600th empties the gauge and sets 1710 to "1" while 1711
		// stays "0".
		Assert.Equal(599f, Gauge(p));
		Assert.Equal("0", Play.Pref(1710));
		Stars(p, 1);
		Assert.Equal(0f, Gauge(p));
		Assert.Equal(new[] { "1", "0" }, new[] { 1710, 1711 }.Select(Play.Pref));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheBoostSegmentComesOnceAfterTheSixHundredthStarAndNowCountsTheBoostTaskThatTheResultsStore()
	{
		Play p = Run();
		Stars(p, 599);
		// 599 stars do not yet bring the boost segment; the 600th does.
		Assert.NotEqual("Prop_0_s(Clone)", LevelGenerator.Instance.curprops[0].name);
		Stars(p, 1);
		Assert.True(p.Shown("Prop_0/Prop_0_s(Clone)"));
		p.Do("hit Edge Prop_0/Prop_0_s(Clone)/SpawnTriggerer");
		// Once the boost segment has spawned the next, that next one is not another boost segment.
		Assert.NotEqual("Prop_0_s(Clone)", LevelGenerator.Instance.curprops[0].name);
		// Dying in the boost segment and settling at once records the boost task: key 1508 reads
		// "1".
		p.Do("hit Prop_0/Prop_0_s(Clone)/pit", "click Canvas/Rivive/Close UIController.JieSuan");
		Assert.True(p.Shown("Canvas/Jiesuan"));
		Assert.Equal("1", Play.Pref(1508));
		Assert.Empty(EngineHost.Errors);
	}
}
