// The run's events: props, hazards, death and revive, results, the map's lucky draw, pause and rating.
using System.Linq;
using RunProject;
using UnityEngine;
using Xunit;

public class RunEventsTests
{
	/// <summary>
	/// Seg0 is followed by a segment number and "(Clone)/", and PetGrid by a pet index, to form
	/// full object paths.
	/// </summary>
	const string Seg0 = "Prop_0/Prop_0_", PetGrid = "MainLogin/PetUI/PetGridBack/PetUIGrid/Pet_item_";
	/// <summary>
	/// Pit touches the first segment's pit, which every death scenario below uses to kill the
	/// player; Meter's text ends in "m".
	/// </summary>
	const string Meter = "Canvas/main/meter_t", Score = "Canvas/main/score_t", Pit = "hit Prop_0/Prop_0_0(Clone)/pit";
	/// <summary>
	/// BuyBox buys the box in the first prop slot; its prize depends on the seed, as the comments
	/// above the box scenarios record.
	/// </summary>
	const string Ensure = "click MainLogin/MainUI Login.Ensure", BuyBox = "click MainLogin/MainUI/Goto/ChooseProp/PropGridBack/PropUIGrid/Prop_item_0/BuyBtn Login.BuyBox";

	// Plays the tutorial, then the menu commands, then Go; returns once the run has started.
	static Play Run(int seed, params string[] menu)
	{
		// Menu plays the intro and the tutorial first, so the menu commands act on the menu a new
		// player sees.
		Play p = Play.Menu(seed);
		// The 5 s wait after Go lets the run get past its loading and start before the caller
		// acts.
		return p.Do(menu).Do("click MainLogin/MainUI/Goto/ChooseMap/Next Login.Go", "wait 5");
	}

	static string[] Pets(int upTo, int chosen)
	{
		// Every pet from 0 to upTo is bought and confirmed, not only the chosen one; Pets(0, 0)
		// gives five commands: open, buy 0, confirm 0, toggle 0, return.
		return Enumerable.Range(0, upTo + 1).SelectMany(i => new[] { $"click {PetGrid}{i}/BuyBtn_{i} Login.BuyPet", $"click MainLogin/PetUI/YesOrNo/Yes{i} Login.EnBuyPet" })
			.Prepend("click MainLogin/MainUI Login.ShowPet").Append($"toggle {PetGrid}{chosen}/Toggle_{chosen} Login.OnPetToggleC").Append("click MainLogin/MainUI Login.Return").ToArray();
	}

	// Streams new prop segments until one is segment k (and so has its prop type).
	static string Seg(Play p, int k)
	{
		// The first segment is always streamed, so a new one comes even when segment k is already
		// current.
		string seg = p.NextSegment();
		// After 40 further tries the loop gives up and returns the last segment, which may then
		// not be k.
		for (int i = 0; i < 40 && seg != Seg0 + k + "(Clone)/"; i++) seg = p.NextSegment();
		return seg;
	}

	/// <summary>
	/// Trailing "m"s are trimmed so one parser reads both the meter ("123m") and the plain score.
	/// </summary>
	static int Num(Play p, string path) { return int.Parse(p.Text(path).TrimEnd('m')); }

	[Fact]
	public void PickupsShowTheirButtonOrWorkAtOnceAndEndAfterTheirTime()
	{
		// No magnet has been picked up, so the shell reports the button inactive instead of
		// clicking it.
		Play p = Run(1).Do("click Canvas/Btns/magnet UIController.UseMagnet");
		Assert.Contains("Canvas/Btns/magnet is inactive", p.Out.ToString());
		// Segment 0's prop does not act by itself: it only shows the shield button, and using that
		// puts the shield on the player and hides the button.
		p.Do("hit " + Seg0 + "0(Clone)/prop");
		Assert.True(p.Shown("Canvas/Btns/shield"));
		p.Do("click Canvas/Btns/shield UIController.UseShield");
		Assert.True(p.Shown("Players/Player_0/shield"));
		Assert.False(p.Shown("Canvas/Btns/shield"));
		// The magnet ("citie") from segment 1 is expected to still be showing 6.3 s after use.
		p.Do("hit " + Seg(p, 1) + "prop", "click Canvas/Btns/magnet UIController.UseMagnet", "wait 6.3");
		Assert.True(p.Shown("Players/Player_0/citie"));
		p.Do("wait 0.3", "hit " + Seg(p, 4) + "prop");
		Assert.False(p.Shown("Players/Player_0/citie"));
		// Segment 4's prop works at once: flight ("feitian") shows without a button, and neither
		// the magnet nor the huge button is shown.
		Assert.True(p.Shown("Players/Player_0/feitian"));
		Assert.False(p.Shown("Canvas/Btns/magnet") || p.Shown("Canvas/Btns/huge"));
		// 6.6 s later the flight has ended.
		p.Do("wait 6.6");
		Assert.False(p.Shown("Players/Player_0/feitian"));
		// The host has recorded no errors during the whole scenario.
		Assert.Empty(EngineHost.Errors);
	}

	// Seed 1: the stomped monster drops flyStar_1.
	[Fact]
	public void BarrierTakesTheShieldOrKillsMonsterDropsAFlyStarCloudTurnsSolidPetAiLiftsThePet()
	{
		// Pet 0 is bought and chosen before the run; the shield then meets the barrier, which is
		// expected to take the shield and hide the barrier without opening the revive window.
		Play p = Run(1, Pets(0, 0)).Do("hit " + Seg0 + "0(Clone)/prop", "click Canvas/Btns/shield UIController.UseShield", "hit " + Seg0 + "0(Clone)/barrier/Barrier");
		Assert.False(p.Shown("Players/Player_0/shield"));
		Assert.False(p.Shown(Seg0 + "0(Clone)/barrier"));
		Assert.False(p.Shown("Canvas/Rivive"));
		// Touching the monster hides it and sets the player's velocity straight up to 5.
		p.Do("hit " + Seg0 + "0(Clone)/monsters/monster_0");
		Assert.False(p.Shown(Seg0 + "0(Clone)/monsters/monster_0"));
		Assert.Equal(new Vector2(0, 5), p.Find("Players/Player_0").GetComponent<Rigidbody2D>().velocity);
		int score = Num(p, Score);
		p.Do("hit flyStar_1(Clone)");
		// The range allows one point more than FLYSTARSCORE, for score the run may add in the same
		// step.
		Assert.InRange(Num(p, Score), score + Macro.FLYSTARSCORE, score + Macro.FLYSTARSCORE + 1);
		Assert.False(p.Shown("flyStar_1(Clone)"));
		string cloud = Seg(p, 3);
		p.Do("hit " + cloud + "prop", "hit " + cloud + "yuns/yun/cloud_0");
		// After segment 3's prop, touching the cloud turns its box collider on, so it becomes
		// solid.
		Assert.True(p.Find(cloud + "yuns/yun/cloud_0").GetComponent<BoxCollider2D>().enabled);
		p.Do("hit PetAi Pets/pet_0");
		// The PetAi hit sets the pet's velocity straight up to 15.
		Assert.Equal(new Vector2(0, 15), p.Find("Pets/pet_0").GetComponent<Rigidbody2D>().velocity);
		// With the shield already spent, this barrier kills, and the revive window opens.
		p.Do("hit " + cloud + "barrier/Barrier");
		Assert.True(p.Shown("Canvas/Rivive"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PitKillsAndTheReviveWindowCountsDownUntilTenDiamondsBuyAFlightOn()
	{
		// One second after the pit kills, the revive window is open and its slider is expected
		// between 70 and 80.
		Play p = Run(1).Do(Pit, "wait 1");
		int meter = Num(p, Meter);
		Assert.True(p.Shown("Canvas/Rivive"));
		Assert.InRange(p.Find("Canvas/Rivive/RiviveSlider").GetComponent<UnityEngine.UI.Slider>().value, 70, 80);
		// Reviving with diamonds takes 10 of the new player's 50, leaving 40 at 1002, and flight
		// follows: the meter gains 20 to 26 in the next second.
		p.Do("click Canvas/Rivive/Diamond UIController.DiamondRivive", "wait 1");
		Assert.False(p.Shown("Canvas/Rivive"));
		Assert.Equal("40", Play.Pref(1002));
		Assert.InRange(Num(p, Meter), meter + 20, meter + 26);
		// Five seconds later the run is still going, with no results screen.
		p.Do("wait 5");
		Assert.False(p.Shown("Canvas/Jiesuan"));
	}

	[Fact]
	public void BoughtDieFlyFliesOnAfterTheCountBeforeTheResults()
	{
		// The die-fly item (prop slot 4) is bought before the run; 4.1 s after the pit neither the
		// revive window nor the results show.
		Play p = Run(1, Ensure, "click MainLogin/MainUI/Goto/ChooseProp/PropGridBack/PropUIGrid/Prop_item_4/BuyBtn Login.BuyDiefly",
			"click MainLogin/MainUI Login.Return").Do(Pit, "wait 4.1");
		int meter = Num(p, Meter);
		Assert.False(p.Shown("Canvas/Rivive") || p.Shown("Canvas/Jiesuan"));
		// After 5.5 s more the meter has gained over 100 and the results are still hidden; they
		// appear 0.6 s later.
		p.Do("wait 5.5");
		Assert.True(Num(p, Meter) > meter + 100);
		Assert.False(p.Shown("Canvas/Jiesuan"));
		p.Do("wait 0.6");
		Assert.True(p.Shown("Canvas/Jiesuan"));
	}

	[Fact]
	public void Role2WithPet4RevivesOnceByItself()
	{
		const string role = "MainLogin/RoleUI/RoleGridBack/RoleUIGrid/Role_item_2/";
		// Needs role 2 and pet 4 together: the first pit is survived with no revive window, and
		// only the second one opens it.
		Play p = Run(1, new[] { "click MainLogin/MainUI Login.AddDiamond", "click MainLogin/MainUI Login.ShowRole", $"click {role}BuyBtn_2 Login.BuyRole",
			"click MainLogin/RoleUI/YesOrNo/Yes2 Login.EnBuyRole", $"toggle {role}Toggle_2 Login.OnPlayerToggleC" }.Concat(Pets(4, 4)).ToArray());
		Assert.True(p.Shown("Players/Player_2") && p.Shown("Pets/pet_4"));
		p.Do(Pit, "wait 2");
		Assert.False(p.Shown("Canvas/Rivive"));
		p.Do(Pit);
		Assert.True(p.Shown("Canvas/Rivive"));
	}

	// The final score: the run's score times the role's (role 0, level 1: 0 + 20 per mille) and other bonuses, plus 10 a meter.
	static int Final(float pet, float box) { return (int)(PlayerController.score * (1 + 0 / 1000f + 20 * 1 / 1000f + pet + box) + PlayerController.meter * 10f); }

	[Fact]
	public void ResultsShowScoreAndCoinsWithTheRoleBonusAndKeepHighScoreCoinsTasksAndAchievements()
	{
		// The 4.5 s after the pit let the revive countdown run out, which brings the results.
		Play p = Run(1).Do("wait 5", Pit, "wait 4.5");
		// Coins are the final score times the gold bonus (role 0 at level 1 gives 10 per mille),
		// over 100, truncated; a score of 1000 gives (int)(1000 × 1.01 / 100) = 10.
		int score = Final(0, 0), coins = (int)(score * (1 + 0 / 1000f + 10 * 1 / 1000f) / 100f);
		Assert.True(p.Shown("Canvas/Jiesuan") && p.Shown("Canvas/Jiesuan/NewRecord"));
		Assert.Equal(score.ToString(), p.Text("Canvas/Jiesuan/score_t"));
		Assert.Equal("+" + coins, p.Text("Canvas/Jiesuan/coin_t"));
		Assert.Equal("最高纪录:" + score, p.Text("Canvas/Jiesuan/highscore_t"));
		Assert.Equal(score.ToString(), Play.Pref(1006));
		// Key 1006 holds the new high score, and key 1000 the starting 3000 gold plus the run's
		// coins.
		Assert.Equal((3000 + coins).ToString(), Play.Pref(1000));
		string meter = ((int)PlayerController.meter).ToString();
		// The run's whole meters are stored both under the one-run task key and under key 1.
		Assert.Equal(meter, Play.Pref(1500 + Macro.TASKOneRun));
		Assert.Equal(meter, Play.Pref(1));
	}

	[Fact]
	public void HighScoreIsKeptOnlyWhenBeaten()
	{
		// This first run has 5 + 3 s after Go; each restarted run below begins its own start
		// inside its wait.
		Play p = Run(1).Do("wait 3", Pit, "wait 4.5");
		string high = Play.Pref(1006);
		// After ReStart only 5 s pass before the pit, so this run falls short of the first and the
		// high score and its text stay the same.
		p.Do("click Canvas/Jiesuan/Restart UIController.ReStart", "wait 5", Pit, "wait 4.5");
		Assert.False(p.Shown("Canvas/Jiesuan/NewRecord"));
		Assert.Equal(high, Play.Pref(1006));
		Assert.Equal("最高纪录:" + high, p.Text("Canvas/Jiesuan/highscore_t"));
		// The 9 s wait makes the third run longer than the first, so it sets a new record.
		p.Do("click Canvas/Jiesuan/Restart UIController.ReStart", "wait 9", Pit, "wait 4.5");
		Assert.True(p.Shown("Canvas/Jiesuan/NewRecord"));
		Assert.True(int.Parse(Play.Pref(1006)) > int.Parse(high));
	}

	[Fact]
	public void SettlingByCloseThenTheCountReachingZeroAddsTheCoinsOnce()
	{
		// Close settles at once, so the coins are already above 3000 while the results show.
		Play p = Run(1).Do(Pit, "click Canvas/Rivive/Close UIController.JieSuan");
		string coins = Play.Pref(1000);
		Assert.True(p.Shown("Canvas/Jiesuan") && int.Parse(coins) > 3000);
		p.Do("wait 4.5");
		// When the revive count later reaches zero the coins are not added a second time, and the
		// coin text shows just the one gain.
		Assert.Equal(coins, Play.Pref(1000));
		Assert.Equal("+" + (int.Parse(coins) - 3000), p.Text("Canvas/Jiesuan/coin_t"));
	}

	[Fact]
	public void TenDiamondsStillReviveButFewerGoStraightToResults()
	{
		// Buying gold costs 40 of the 50 starting diamonds, leaving exactly 10.
		Play p = Run(1, "click MainLogin/MainUI Login.BuyGold 40", "click MainLogin/YesOrNoGold/Yes_40 Login.EnBuyGold", "click MainLogin/MainUI Login.Return");
		Assert.Equal("10", Play.Pref(1002));
		p.Do(Pit, "click Canvas/Rivive/Diamond UIController.DiamondRivive", "wait 2");
		Assert.Equal("0", Play.Pref(1002));
		// With 0 diamonds left, the next death skips the revive window and goes straight to the
		// results.
		p.Do(Pit);
		Assert.False(p.Shown("Canvas/Rivive"));
		Assert.True(p.Shown("Canvas/Jiesuan"));
	}

	[Fact]
	public void PauseStopsTheRunContinueGoesOnRestartRunsAgainDieAndReturnGoBackToTheMenu()
	{
		// While paused the meter stays unchanged for 2 s; after Continue it gains more than 5 in
		// one second.
		Play p = Run(1).Do("click Canvas/main/PauseBtn UIController.Pause");
		int meter = Num(p, Meter);
		p.Do("wait 2");
		Assert.True(p.Shown("Canvas/Pause"));
		Assert.Equal(meter, Num(p, Meter));
		p.Do("click Canvas/Pause/Continue UIController.Continue", "wait 1");
		Assert.False(p.Shown("Canvas/Pause"));
		Assert.True(Num(p, Meter) > meter + 5);
		// ReStart from the pause menu brings back the loading screen ("Canvas/Login").
		p.Do("click Canvas/main/PauseBtn UIController.Pause", "click Canvas/Pause/Restart UIController.ReStart");
		Assert.True(p.Shown("Canvas/Login"));
		// Die, the 4.5 s countdown, then the results; returning from them shows loading first and
		// the main menu 4 s later.
		p.Do("wait 5", "click Canvas/main/PauseBtn UIController.Die", "wait 4.5");
		Assert.True(p.Shown("Canvas/Jiesuan"));
		p.Do("click Canvas/Jiesuan/Return UIController.RetrunLogin");
		Assert.True(p.Shown("Canvas/Login"));
		p.Do("wait 4");
		Assert.True(p.Shown("MainLogin/MainUI"));
		// The pause menu's Return also reaches the main menu after 4 s.
		p.Do("click MainLogin/MainUI/Goto/ChooseMap/Next Login.Go", "wait 5", "click Canvas/main/PauseBtn UIController.Pause", "click Canvas/Pause/Return UIController.RetrnLogin_p", "wait 4");
		Assert.True(p.Shown("MainLogin/MainUI"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CommentOnTheResultsAddsTwentyDiamonds()
	{
		Play p = Run(1).Do("click Canvas/main/PauseBtn UIController.Die", "click Canvas/Rivive/Close UIController.JieSuan", "click Canvas/Jiesuan/Comment UIController.CommentAddDiamond");
		// Diamonds go from the new player's 50 to 50 + COMMENTDIAMOND.
		Assert.Equal((50 + Macro.COMMENTDIAMOND).ToString(), Play.Pref(1002));
	}

	// Flies (the fly prop, speed 25) to map 0's end, 1000 m, and waits for the draw's boxes.
	static Play ClearMap0(Play p)
	{
		// Each fly prop from segment 4 is followed by 6 s of flight; after the sixth, 3 s in, the
		// banner ("Piao") shows.
		for (int i = 0; i < 5; i++) p.Do("hit " + Seg(p, 4) + "prop", "wait 6");
		p.Do("hit " + Seg(p, 4) + "prop", "wait 3");
		Assert.True(p.Shown("Canvas/Piao"));
		p.Do("wait 3", "hit " + Seg(p, 4) + "prop");
		// Waits up to 40 × 0.1 s for the draw's first panel to show.
		for (int i = 0; i < 40 && !p.Shown("Canvas/Luck_0"); i++) p.Do("wait 0.1");
		Assert.True(p.Shown("Canvas/Luck_0"));
		return p.Do("wait 3.8");
	}

	// Seed 1, drawn 1.2 s after the boxes show: the 5000-gold band (item_6).
	[Fact]
	public void ClearingTheMapBringsBannerAndLuckyDrawAndOpensTheNextMap()
	{
		// The 1.2 s delay before picking sets which band is drawn; the 5000 gold band takes gold
		// from 3000 to 8000.
		Play p = ClearMap0(Run(1)).Do("wait 1.2", "click Canvas/Luck_2/box_0 UIController.Pointluck", "wait 1.6");
		Assert.Equal("8000", Play.Pref(1000));
		Assert.True(p.Shown("Canvas/Luck_2/page/Image_0/item_6"));
		p.Do("click Canvas/Luck_2/page/Ok UIController.Eusureluck", "click Canvas/main/PauseBtn UIController.Pause", "click Canvas/Pause/Return UIController.RetrnLogin_p", "wait 4");
		Assert.False(p.Shown("Canvas/Luck_2"));
		const string maps = "toggle MainLogin/MainUI/Goto/ChooseMap/MapGridBack/MapUIGrid/MapToggle_";
		// After the clear, map 1's toggle is accepted while map 2 is still locked.
		p.Do(maps + "2 Login.OnMapToggleChange", maps + "1 Login.OnMapToggleChange");
		Assert.Contains("MapToggle_2 cannot be changed", p.Out.ToString());
		Assert.DoesNotContain("MapToggle_1 cannot", p.Out.ToString());
		Assert.Empty(EngineHost.Errors);
	}

	// Seed 1, drawn 3 s after the boxes show: the 20-diamond band (item_0).
	[Fact]
	public void LuckyDrawDiamondBandStoresTwentyDiamondsAndAClearedMapDrawsNoMore()
	{
		Play p = ClearMap0(Run(1)).Do("wait 3", "click Canvas/Luck_2/box_1 UIController.Pointluck", "wait 1.6");
		// The diamond band raises the 50 starting diamonds to 70.
		Assert.Equal("70", Play.Pref(1002));
		Assert.True(p.Shown("Canvas/Luck_2/page/Image_0/item_0"));
		p.Do("click Canvas/Luck_2/page/Ok UIController.Eusureluck", "wait 3");
		// After Ok and 3 s more, neither draw panel comes back.
		Assert.False(p.Shown("Canvas/Luck_0") || p.Shown("Canvas/Luck_2"));
	}

	// Seed 5: the box gives 50% more score (本局得分加成50%).
	[Fact]
	public void FinalScoreCountsThePerMilleRoleAndPetBonusesAndTheBoxPercent()
	{
		Play p = Run(5, Pets(0, 0).Concat(new[] { Ensure, BuyBox,
			"click MainLogin/MainUI Login.Return" }).ToArray());
		p.Do("wait 5", Pit, "wait 4.5");
		// The pet terms (20 + 10 × 1 per mille) and the box's 50 % are added inside the score
		// multiplier, next to the role's bonus.
		Assert.Equal(Final(20 / 1000f + 10 * 1 / 1000f, 50 / 100f).ToString(), p.Text("Canvas/Jiesuan/score_t"));
	}

	// Seed 3: the box gives 20% more coins (本局金币加成20%).
	[Fact]
	public void CoinsCountTheBoxPercentInsideTheGoldBonus()
	{
		Play p = Run(3, Ensure, BuyBox,
			"click MainLogin/MainUI Login.Return").Do("wait 5", Pit, "wait 4.5");
		// The box's 20 % is added inside the gold multiplier, not to the score.
		Assert.Equal("+" + (int)(Final(0, 0) * (1 + 10 * 1 / 1000f + 20 / 100f) / 100f), p.Text("Canvas/Jiesuan/coin_t"));
	}

	// Seed 13's boxes: trials of pet 2 and of role 2, neither owned.
	[Fact]
	public void BoxTrialsOfAnUnownedRoleAndPetRunToTheResultsAndAreNotKeptOnQuit()
	{
		Play p = Play.Menu(13).Do(Ensure);
		// Seed 13's three boxes give trials of role 2 and pet 2.
		for (int i = 0; i < 3; i++) p.Do(BuyBox);
		// After Quit, the stored choice (key 1005) still has role 0 and no pet (-1), so the trials
		// were not kept.
		EngineHost.Quit();
		TransData kept = GameBaseDataManager.GetData<TransData>(1005);
		Assert.Equal((0, -1), (kept.playerId, kept.petId));
		// The run still uses the trial role and pet and reaches the results with them.
		p.Do("click MainLogin/MainUI/Goto/ChooseProp/Go Login.Go", "wait 5", Pit, "wait 4.5");
		Assert.True(p.Shown("Players/Player_2") && p.Shown("Pets/pet_2") && p.Shown("Canvas/Jiesuan"));
		Assert.Empty(EngineHost.Errors);
	}

	// Seed 6's box: a trial of role 2, shown on the chosen mount back in the menu and in the run.
	[Fact]
	public void ABoxsRoleTrialRidesTheChosenMount()
	{
		const string M = "MainLogin/MountUI/MountGridBack/MountUIGrid/Mount_item_0/";
		// Mount 0 is bought and chosen before the box's role 2 trial; the menu then shows Role_2
		// on Mount_0, and the run puts Player_2 under the mount.
		Play p = Play.Menu(6).Do("click MainLogin/MainUI/MountBtn Login.ShowMount", $"click {M}BuyBtn_0 Login.BuyMount",
			"click MainLogin/MountUI/YesOrNo/Yes0 Login.EnBuyMount", $"toggle {M}Toggle_0 Login.OnMountToggleC", "click MainLogin/MountUI/Ensure_btn Login.Ensure",
			BuyBox, "click MainLogin/MainUI/Goto/ChooseProp/Back Login.Return");
		Assert.True(p.Shown("MainLogin/MainUI/Goto/Mount_0/Role_2"));
		p.Do("click MainLogin/MainUI/Goto/ChooseMap/Next Login.Go", "wait 3");
		Assert.True(p.Shown("Mounts/Mount_0/Player_2"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FlightLateInTheRunEndsAtTheRampsTopSpeed()
	{
		// After 45 s of running, the flight's end leaves the speed at 12.
		Play p = Run(1).Do("wait 45");
		p.Do("hit " + Seg(p, 4) + "prop", "wait 7");
		Assert.Equal(12f, PlayerController.Instance.myPlayer.speed);
	}

	[Fact]
	public void FlightFromTheFlyPropLastsASecondLongerWithPet3()
	{
		Play p = Run(1, new[] { "click MainLogin/MainUI Login.AddDiamond" }.Concat(Pets(3, 3)).ToArray());
		// With pet 3 the flight is still on at 7.2 s and over by 7.6 s; the pickups scenario above
		// has it over by 6.6 s.
		p.Do("hit " + Seg(p, 4) + "prop", "wait 7.2");
		Assert.True(p.Shown("Players/Player_0/feitian"));
		p.Do("wait 0.4");
		Assert.False(p.Shown("Players/Player_0/feitian"));
	}

	[Fact]
	public void TwentyPickupsInARunEarnTheirAchievement()
	{
		Play p = Run(1);
		// Each pass streams a new segment and touches its prop; after 19 pickups key 1733 is still
		// "0", and the twentieth sets it to "1".
		for (int i = 0; i < 19; i++) p.Do("hit " + p.NextSegment() + "prop");
		Assert.Equal("0", Play.Pref(1733));
		p.Do("hit " + p.NextSegment() + "prop");
		Assert.Equal("1", Play.Pref(1733));
	}

	// Seed 1 and this wait land in the 3 s flight band: a new player's first one is counted.
	[Fact]
	public void LuckyDrawPropBandCountsItsRewardForANewPlayer()
	{
		// The 1.5 s delay lands in the flight band, and a new player's first prize of it sets key
		// 1007 to "1".
		Play p = ClearMap0(Run(1)).Do("wait 1.5", "click Canvas/Luck_2/box_0 UIController.Pointluck", "wait 1.6");
		Assert.Equal("1", Play.Pref(1007));
		Assert.True(p.Shown("Canvas/Luck_2/page"));
		Assert.Empty(EngineHost.Errors);
	}
}
