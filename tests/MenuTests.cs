// The menu's props, daily tasks, achievements, store, settings and extras, played through the host.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using RunProject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests start the menu with a seed for its random draws, drive it with command lines through Play
/// and read texts, stored keys and console output.
/// </summary>
public class MenuTests
{
	const string M = "click MainLogin/MainUI/";
	const string Prop = "MainLogin/MainUI/Goto/ChooseProp/PropGridBack/PropUIGrid/Prop_item_";
	const string Gift = "MainLogin/GiftUI/GiftGridBack/GiftUIGrid/Gift_item_";
	const string Box = "click MainLogin/GiftUI/giftSlider/Gotable_";
	const string Pets = "click MainLogin/PetUI/PetGridBack/PetUIGrid/";
	const string Achive = "MainLogin/GotAchive/";
	const string Go = M + "Goto/ChooseMap/Next Login.Go";
	/// <summary>
	/// Kills the runner on a pit in the first segment, closes the revive window to reach the
	/// results, returns to the menu and waits 6 seconds.
	/// </summary>
	static readonly string[] DieAndReturn = { "hit Prop_0/Prop_0_0(Clone)/pit", "click Canvas/Rivive/Close UIController.JieSuan",
		"click Canvas/Jiesuan/Return UIController.RetrunLogin", "wait 6" };

	static Play Menu(int seed = 1)
	{
		// Unlike the shop tests, the first-start achievement is left unclaimed, so money starts at
		// 3000 gold and 50 diamonds.
		return Play.Menu(seed).Do("wait 0.6");
	}

	static string Money(Play p) { return p.Text("MainLogin/MainUI/goldAndDia/Goldtext") + "/" + p.Text("MainLogin/MainUI/goldAndDia/Diamondtext"); }

	/// <summary>
	/// Single throws unless exactly one Player exists, so a call also checks that the run has one
	/// runner.
	/// </summary>
	static Player Runner() { return UnityEngine.Object.FindObjectsOfType<Player>().Single(); }

	// What the phone's activity is asked (the stand-in prints each call).
	static string Printed(Play p, params string[] lines)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		// Output is redirected only for these lines; finally puts the old writer back even when a
		// step throws.
		Console.SetOut(w);
		try { p.Do(lines); }
		finally { Console.SetOut(old); }
		return w.ToString();
	}

	// Seed 3: the box gives a gold bonus.
	[Fact]
	public void PropsBoughtBeforeARunComeWithIt()
	{
		Play p = Menu(3).Do(M + "Goto/ChooseMap/Ensure Login.Ensure", "click " + Prop + "0/BuyBtn Login.BuyBox");
		// Four shield presses against a limit of three: the fourth is refused.
		for (int i = 0; i < 4; i++) p.Do("click " + Prop + "1/BuyBtn Login.BuyShield");
		// Fly6 cannot be pressed and stays 0/1, while the other props are bought.
		p.Do("click " + Prop + "2/BuyBtn Login.BuyFly3", "click " + Prop + "3/BuyBtn Login.BuyFly6", "click " + Prop + "4/BuyBtn Login.BuyDiefly");
		Assert.Equal("本局金币加成20%", p.Text("MainLogin/MainUI/Add_t"));
		Assert.Equal(new[] { "3/3", "1/1", "0/1", "1/1" }, new[] { 1, 2, 3, 4 }.Select(i => p.Text(Prop + i + "/Num/Num_Text")));
		Assert.Contains("Prop_item_1/BuyBtn cannot be pressed", p.Out.ToString());
		Assert.Contains("Prop_item_3/BuyBtn cannot be pressed", p.Out.ToString());
		// 3000 less the 500 box and three 300 shields leaves 1600, and the two other props bring
		// it to 200; diamonds stay 50.
		Assert.Equal("200/50", Money(p));
		p.Do(M + "Goto/ChooseProp/Go Login.Go", "wait 4");
		// The run starts with the shield shown, three charges and the runner flying.
		Assert.True(p.Shown("Players/Player_0/shield"));
		Assert.Equal(3, Runner().shieldNum);
		Assert.Equal(StateName.FLY, Runner().MyStateName);
		// Falling into a pit opens the revive window; 4.2 s later it has closed by itself and the
		// runner flies on without reaching the results.
		p.Do("wait 3", "hit Prop_0/Prop_0_0(Clone)/pit");
		Assert.True(p.Shown("Canvas/Rivive"));
		p.Do("wait 4.2");
		Assert.False(p.Shown("Canvas/Rivive"));
		Assert.Equal(StateName.FLY, Runner().MyStateName);
		Assert.False(p.Shown("Canvas/Jiesuan"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SharingFinishesATaskWhosePointsOpenTheFirstGiftBox()
	{
		Play p = Menu().Do(M + "Share Login.Share", M + "Gift Login.ShowGift");
		Assert.True(p.Shown("MainLogin/GiftUI"));
		Assert.Equal("分享游戏", p.Text(Gift + "0/contentText"));
		// The six other tasks shown are all non-empty and all different.
		Assert.Equal(6, Enumerable.Range(1, 6).Select(i => p.Text(Gift + i + "/contentText")).Where(t => t != "").Distinct().Count());
		// GetGift takes the item's path as argument; at 30 points box 1 is refused and box 0
		// opens.
		p.Do("click " + Gift + "0/Getpoint Login.GetGift " + Gift + "0", Box + "1 Login.GetReward", Box + "0 Login.GetReward");
		Assert.Contains("Gotable_1 cannot be pressed", p.Out.ToString());
		Assert.True(p.Shown(Gift + "0/got"));
		Assert.Equal(30f, p.Find("MainLogin/GiftUI/giftSlider").GetComponent<Slider>().value);
		Assert.True(p.Shown("MainLogin/GiftUI/giftSlider/Kaibox_0"));
		// Box 0 pays 300 gold: 3000 + 300 = 3300.
		Assert.Equal(" 获得300", p.Text("MainLogin/GiftUI/GetRewardGold/Num"));
		Assert.Equal("3300/50", Money(p));
		// The reward popup hides after about two seconds.
		p.Do("wait 2.1");
		Assert.False(p.Shown("MainLogin/GiftUI/GetRewardGold"));
	}

	[Fact]
	public void AchievementPopupPaysItsRewardAndShowsTheNextEarnedOne()
	{
		Play p = Menu();
		Assert.Equal("第一次进入游戏", p.Text(Achive + "des"));
		Assert.Equal("获得200金币。", p.Text(Achive + "get"));
		// Clicks on an absent achievement button and an absent object are reported, not fatal;
		// Btn_0 then pays its 200 gold.
		p.Do("click " + Achive + "Btn_10 Login.PointAchive", "show MainLogin/Btn_0", "click " + Achive + "Btn_0 Login.PointAchive");
		Assert.Contains("Btn_10 is missing", p.Out.ToString());
		Assert.Contains("MainLogin/Btn_0 is missing", p.Out.ToString());
		Assert.False(p.Shown("MainLogin/GotAchive"));
		Assert.Equal("3200/50", Money(p));
		// AddDiamond gives 103200 gold and 1050 diamonds; the 100-diamond role leaves 950 and
		// earns two achievements at once.
		p.Do(M + "AddDiamond Login.AddDiamond", M + "RoleBtn Login.ShowRole",
			"click MainLogin/RoleUI/RoleGridBack/RoleUIGrid/Role_item_2/BuyBtn_2 Login.BuyRole", "click MainLogin/RoleUI/YesOrNo/Yes2 Login.EnBuyRole");
		Assert.Equal("获得30钻石。", p.Text(Achive + "get"));
		Assert.Equal("950", Play.Pref(1002));
		// Btn_24 pays 30 diamonds, 950 to 980, and the popup moves on to the next earned one.
		p.Do("click " + Achive + "Btn_24 Login.PointAchive");
		Assert.Equal("购买一个角色", p.Text(Achive + "des"));
		Assert.Equal("980", Play.Pref(1002));
		p.Do("click " + Achive + "Btn_23 Login.PointAchive");
		// Btn_23 pays 500 gold, 103200 to 103700, and none remain, so the popup closes.
		Assert.Equal("103700/980", Money(p));
		Assert.False(p.Shown("MainLogin/GotAchive"));
	}

	[Fact]
	public void StoreTradesDiamondsForGoldAndPaymentsAddDiamonds()
	{
		// Pack 20 offers 2500 gold for 20 diamonds.
		Play p = Menu().Do(M + "Store Login.ToStoreBuy_G", "click MainLogin/Store/Gold_w/Buy_20 Login.BuyGold 20");
		Assert.Equal("是否购买2500金币？", p.Text("MainLogin/YesOrNoGold/Text"));
		p.Do("click MainLogin/YesOrNoGold/Yes_20 Login.EnBuyGold");
		// 3000 + 2500 gold and 50 - 20 diamonds.
		Assert.Equal("5500/30", Money(p));
		// With 30 diamonds the 40 pack is not bought; the store turns to its diamond page instead.
		p.Do("click MainLogin/Store/Gold_w/Buy_40 Login.BuyGold 40", "click MainLogin/YesOrNoGold/Yes_40 Login.EnBuyGold");
		Assert.True(p.Shown("MainLogin/Store/Diamond_w"));
		Assert.Equal("5500/30", Money(p));
		// A diamond pack button calls into the phone's activity, seen only as printed text.
		Assert.Contains("currentActivity.button2()", Printed(p, "click MainLogin/Store/Diamond_w/Buy_1 Login.BuyItem 1", "wait 1"));
		// Clicks naming these payment handlers change nothing: GotDiamond is refused and the
		// UseGold line cannot be read, so money stays 5500/30.
		p.Do("click MainLogin/Store Login.BuyDiamond 120", "click MainLogin/Store Login.GotDiamond 100", "click MainLogin/Store Login.UseGold 5");
		Assert.Contains("Login.GotDiamond comes only from a payment", p.Out.ToString());
		Assert.Contains("cannot read 'click MainLogin/Store Login.UseGold 5'", p.Out.ToString());
		Assert.Equal("5500/30", Money(p));
		// Sent as a message or notification they do count: 120 + 60 + 100 = 280 diamonds, 30 to
		// 310.
		p.Find("Login").SendMessage("BuyDiamond", "120");
		NotificationCenter.DefaultCenter().PostNotification(null, "Buy60Diamond");
		NotificationCenter.DefaultCenter().PostNotification(null, "GotDiamond", "100");
		Assert.Equal("5500/310", Money(p));
		p.Do("click MainLogin/Store/Close Login.CloseStore");
		Assert.False(p.Shown("MainLogin/Store"));
		// No on the gold dialog closes the dialog and the store together, spending nothing.
		p.Do(M + "Diamond Login.ToStoreBuy_D", M + "Store Login.ToStoreBuy_G", "click MainLogin/Store/Gold_w/Buy_80 Login.BuyGold 80", "click MainLogin/YesOrNoGold/No Login.DongtBuyGold");
		Assert.False(p.Shown("MainLogin/YesOrNoGold"));
		Assert.False(p.Shown("MainLogin/Store"));
		Assert.Equal("5500/310", Money(p));
	}

	[Fact]
	public void SoundSettingsAreKeptForTheNextStart()
	{
		const string Set = "MainLogin/Setting/set/";
		Play p = Menu().Do(M + "SetBtn Login.ShowSetting");
		Assert.True(p.Shown("MainLogin/Setting"));
		Assert.True(p.Find(Set + "Toggle_music").GetComponent<Toggle>().isOn);
		// Both sound toggles are switched off and the settings confirmed.
		p.Do("toggle " + Set + "Toggle_music Login.OnMusicToggle", "toggle " + Set + "Toggle_voice Login.OnVoiceToggle", "click MainLogin/Setting/Ok Login.EnsureSetting");
		Assert.False(p.Shown("MainLogin/Setting"));
		p.Do(Go, "wait 2.1");
		// Keys 1022 and 1023 keep music and voice off, and the run plays no music.
		Assert.Equal(("0", "0"), (Play.Pref(1022), Play.Pref(1023)));
		Assert.False(p.Find("PlayerController").GetComponent<AudioSource>().isPlaying);
		// After the restart the toggles come back off; switching music on starts the menu's audio.
		p = Play.Restart().Do("click Intro Inscene.Next");
		Assert.True(p.Shown("MainLogin"));
		Assert.False(p.Find(Set + "Toggle_music").GetComponent<Toggle>().isOn);
		Assert.False(p.Find(Set + "Toggle_voice").GetComponent<Toggle>().isOn);
		p.Do(M + "SetBtn Login.ShowSetting", "toggle " + Set + "Toggle_music Login.OnMusicToggle");
		Assert.True(p.Find("MainLogin").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void MenuExtrasShareAboutPetPagesPhoneCallsExtraMoneyAndReset()
	{
		Play p = Menu().Do(M + "Share Login.Share", M + "About Login.ShowAbout");
		// Sharing sets key 1511, one of the counters zeroed each day, to 1.
		Assert.Equal("1", Play.Pref(1511));
		Assert.True(p.Shown("MainLogin/AboutWind"));
		p.Do("click MainLogin/AboutWind/Close Login.HideAbout", M + "PetBtn Login.ShowPet", "click MainLogin/PetUI/PetGridBack Login.OnPetScrollC");
		Assert.False(p.Shown("MainLogin/AboutWind"));
		// After scrolling the pet grid the first page marker is shown and the second is not.
		Assert.True(p.Shown("MainLogin/PetUI/Page_0"));
		Assert.False(p.Shown("MainLogin/PetUI/Page_1"));
		// More Games and Quit show up only as printed calls on the activity.
		string printed = Printed(p, M + "More Login.MoreGame", M + "Quit Login.QuitGame");
		Assert.Contains("currentActivity.MoreGame()", printed);
		Assert.Contains("currentActivity.Exit()", printed);
		p.Do(M + "AddDiamond Login.AddDiamond");
		// AddDiamond adds 100000 gold and 1000 diamonds to the unclaimed 3000 and 50.
		Assert.Equal(("103000", "1050"), (Play.Pref(1000), Play.Pref(1002)));
		p.Do(M + "SetBtn Login.ShowSetting", "click MainLogin/Setting/Delete Login.DeleteAll");
		// Delete All clears the stored keys, 1020 among them; after the restart the intro no
		// longer leads to the menu and money is back at 3000 and 50.
		Assert.Null(Play.Pref(1020));
		p = Play.Restart().Do("click Intro Inscene.Next");
		Assert.False(p.Shown("MainLogin"));
		Assert.Equal("3000/50", Money(p));
	}

	[Fact]
	public void RankShowsTheStoredHighScore()
	{
		Play p = Menu().Do(M + "Rank Login.ShowRank");
		// No run yet, so the best score is 0.
		Assert.Equal("0", p.Text("MainLogin/RankUI/Rank_item_Me/scoreText"));
		p.Do("click MainLogin/RankUI/Back Login.Return", Go, "wait 5").Do(DieAndReturn).Do(M + "Rank Login.ShowRank");
		Assert.True(p.Shown("MainLogin/RankUI"));
		// Key 1006 holds the best score after the run, and the rank page shows it.
		Assert.True(int.Parse(Play.Pref(1006)) > 0);
		Assert.Equal(Play.Pref(1006), p.Text("MainLogin/RankUI/Rank_item_Me/scoreText"));
		Assert.Empty(EngineHost.Errors);
	}

	// Key 1021 holds the day of the last draw (yyyyMMdd): a later day draws six distinct tasks of 0..10 and zeroes the counters.
	[Fact]
	public void ANewDayDrawsSixDistinctTasksAndResetsTheCountersTheSameDayKeepsThem()
	{
		string today = DateTime.Now.ToString("yyyyMMdd");
		// Ten seeds, each on its own start: every draw is six distinct tasks within 0 to TASKNUM -
		// 1, dated today.
		for (int seed = 1; seed <= 10; seed++)
		{
			new Play(seed).Do("click Intro Inscene.Next");
			Assert.Equal(6, GameBaseDataManager.GetData<TaskData>(1011)._index_s.Distinct().Count(t => t >= 0 && t < Macro.TASKNUM));
			Assert.Equal(today, Play.Pref(1021));
		}
		// Seed 5 draws the tasks; sharing and claiming task 0 gives 30 points.
		Play p = Menu(5).Do(M + "Share Login.Share", M + "Gift Login.ShowGift", "click " + Gift + "0/Getpoint Login.GetGift " + Gift + "0");
		string drawn = Play.Pref(1011);
		string[] texts = Enumerable.Range(1, 6).Select(i => p.Text(Gift + i + "/contentText")).ToArray();
		// A restart on the same day with another seed keeps the drawn tasks, their texts, keys
		// 1511 and 1611 and the 30 points in key 1012.
		p = Play.Restart(6).Do("click Intro Inscene.Next", M + "Gift Login.ShowGift");
		Assert.Equal(drawn, Play.Pref(1011));
		Assert.Equal(texts, Enumerable.Range(1, 6).Select(i => p.Text(Gift + i + "/contentText")));
		Assert.Equal(("1", "1", "30"), (Play.Pref(1511), Play.Pref(1611), Play.Pref(1012)));
		Assert.True(p.Shown(Gift + "0/got"));
		// Dating the last draw one day back makes the next start draw again.
		GameBaseDataManager.SetData(1021, int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
		p = Play.Restart(6).Do("click Intro Inscene.Next", M + "Gift Login.ShowGift");
		Assert.Equal(today, Play.Pref(1021));
		Assert.NotEqual(drawn, Play.Pref(1011));
		// Counters 1500 to 1512 and 1600 to 1612 and keys 1012 to 1016 go back to 0, so task 0's
		// claim button shows again but disabled and the slider is empty.
		Assert.All(Enumerable.Range(0, 13), i => Assert.Equal(("0", "0"), (Play.Pref(1500 + i), Play.Pref(1600 + i))));
		Assert.All(Enumerable.Range(1012, 5), k => Assert.Equal("0", Play.Pref(k)));
		Assert.True(p.Shown(Gift + "0/Getpoint"));
		Assert.False(p.Find(Gift + "0/Getpoint").GetComponent<Button>().interactable);
		Assert.Equal(0f, p.Find("MainLogin/GiftUI/giftSlider").GetComponent<Slider>().value);
	}

	// Starts the host program in a new folder, types the lines and returns what it printed.
	static string Host(params string[] lines)
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		// The built program runs under dotnet in a new temporary working folder, so files it
		// writes stay apart from the test's own.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Shell).Assembly.Location) { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
		using Process host = Process.Start(start);
		// All lines are written at once and input is closed, so the host meets end of input and
		// exits.
		host.StandardInput.Write(string.Join("\n", lines) + "\n");
		host.StandardInput.Close();
		// Output is read to the end before waiting for exit, so a full output pipe cannot stall
		// the child.
		string printed = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		Directory.Delete(dir, true);
		return printed;
	}

	[Fact]
	public void EachStartOfTheHostDrawsItsOwnDailyTasks()
	{
		// Intro, the tutorial steps, then the gift page, whose contents the show line prints.
		string[] lines = Play.Tutorial.Prepend("click Intro Inscene.Next").Concat(new[] { M + "Gift Login.ShowGift", "show MainLogin/GiftUI/GiftGridBack" }).ToArray();
		string first = Host(lines);
		Assert.Contains("Gift_item_6", first);
		// Two separate starts print different output, so the task draw differs between starts.
		Assert.NotEqual(first, Host(lines));
	}

	// Seed 19 draws tasks 7,3,0,6,9,1: sharing, a 6 s flight, a prop, a hatch and a 500 m run make 100 points.
	[Fact]
	public void TasksFinishedInTheShopAndARunOpenAllFourBoxesOnceTheLastWithDiamonds()
	{
		Play p = Menu(19).Do(M + "Share Login.Share", M + "Goto/ChooseMap/Ensure Login.Ensure", "click " + Prop + "3/BuyBtn Login.BuyFly6",
			M + "PetBtn Login.ShowPet", Pets + "Pet_item_0/BuyBtn_0 Login.BuyPet", "click MainLogin/PetUI/YesOrNo/Yes0 Login.EnBuyPet",
			Pets + "Pet_egg/BuyeggBtn Login.BuyEgg", "click MainLogin/PetUI/YesOrNoegg/Yes Login.EnBuyEgg", Pets + "Pet_egg/Hatch Login.ShowPetHatch",
			"click MainLogin/Pethatch/Gegeda/BuyBtn Login.BuyGegeda", "click MainLogin/Pethatch/YesOrNoGegeda/Yes Login.EnBuyGegeda",
			"click MainLogin/Pethatch/Start_btn Login.StartHatch MainLogin/CantHatch", "click MainLogin/hatchSucceed/Back Login.Return",
			Go, "wait 42").Do(DieAndReturn).Do(M + "Gift Login.ShowGift");
		// Tasks 0 and 3 to 6 are claimed, bringing key 1012 to 100 points.
		foreach (int i in new[] { 0, 3, 4, 5, 6 }) p.Do("click " + Gift + i + "/Getpoint Login.GetGift " + Gift + i);
		Assert.Equal("100", Play.Pref(1012));
		int gold = int.Parse(Play.Pref(1000)), diamonds = int.Parse(Play.Pref(1002));
		// All four boxes open in turn; together they pay 3800 gold and 5 diamonds, the last gold
		// popup showing 2000.
		for (int i = 0; i < 4; i++) p.Do(Box + i + " Login.GetReward");
		Assert.Equal("获得2000", p.Text("MainLogin/GiftUI/GetRewardGold/Num"));
		Assert.Equal((gold + 3800) + "/" + (diamonds + 5), Money(p));
		// When the gold popup hides the diamond popup follows, with the money already counted.
		p.Do("wait 2.1");
		Assert.True(p.Shown("MainLogin/GiftUI/GetRewardDiamond"));
		Assert.Equal((gold + 3800) + "/" + (diamonds + 5), Money(p));
		// An opened box is inactive, so a second click on box 0 is reported.
		p.Do(Box + "0 Login.GetReward");
		Assert.Contains("Gotable_0 is inactive", p.Out.ToString());
		Assert.Empty(EngineHost.Errors);
	}

	// 1700+id: 0 none, 1 earned, 2 shown; an earned one shows at the next menu start, a shown one never again.
	[Fact]
	public void EarnedAchievementsShowAtTheNextMenuStartAndNeverAgainOnceShown()
	{
		// Key 1700, for Btn_0, is 2 once claimed; 1733 starts at 0.
		Play p = Menu().Do("click " + Achive + "Btn_0 Login.PointAchive", Go, "wait 4.5");
		Assert.Equal(("2", "0"), (Play.Pref(1700), Play.Pref(1733)));
		// Twenty props picked up on successive segments earn achievement 33, stored as 1.
		for (int i = 0; i < 20; i++) p.Do("hit " + p.NextSegment() + "prop");
		Assert.Equal("1", Play.Pref(1733));
		// The pit is hit here, so the first step of DieAndReturn is skipped.
		p.Do("hit " + p.NextSegment() + "pit").Do(DieAndReturn.Skip(1).ToArray());
		Assert.Equal("累计拾取20个道具", p.Text(Achive + "des"));
		// Shown at the menu start, 1733 becomes 2; claiming it then pays 300 gold.
		Assert.Equal("2", Play.Pref(1733));
		int gold = int.Parse(Play.Pref(1000));
		p.Do("click " + Achive + "Btn_33 Login.PointAchive");
		Assert.Equal(gold + 300 + "/50", Money(p));
		// After the restart nothing waits to be shown.
		p = Play.Restart().Do("click Intro Inscene.Next", "wait 0.6");
		Assert.False(p.Shown("MainLogin/GotAchive"));
		p.Do(M + "PetBtn Login.ShowPet", Pets + "Pet_item_0/BuyBtn_0 Login.BuyPet", "click MainLogin/PetUI/YesOrNo/Yes0 Login.EnBuyPet");
		Assert.Equal("购买1只宠物", p.Text(Achive + "des"));
		// Buying a second pet stores key 501 but brings no popup.
		p.Do("click " + Achive + "Btn_18 Login.PointAchive", Pets + "Pet_item_1/BuyBtn_1 Login.BuyPet", "click MainLogin/PetUI/YesOrNo/Yes1 Login.EnBuyPet");
		Assert.NotNull(Play.Pref(501));
		Assert.False(p.Shown("MainLogin/GotAchive"));
	}

	// The six gold packs: exactly enough diamonds buys one, too few opens the diamond page and changes nothing.
	[Fact]
	public void GoldPacksAreBoughtWithEnoughDiamondsOnly()
	{
		Play p = Menu().Do(M + "AddDiamond Login.AddDiamond", M + "Store Login.ToStoreBuy_G");
		// Diamonds 1050 + 210 = 1260, exactly the sum of all six packs.
		NotificationCenter.DefaultCenter().PostNotification(null, "GotDiamond", "210");
		int gold = 103000, diamonds = 1260;
		foreach ((int d, int g) in new[] { (640, 50000), (320, 36000), (160, 25000), (80, 11000), (40, 5200), (20, 2500) })
		{
			p.Do("click MainLogin/Store/Gold_w/Buy_" + d + " Login.BuyGold " + d);
			Assert.Equal("是否购买" + g + "金币？", p.Text("MainLogin/YesOrNoGold/Text"));
			p.Do("click MainLogin/YesOrNoGold/Yes_" + d + " Login.EnBuyGold");
			// Gold and diamonds move by exactly each pack's amounts, and the gold page stays open.
			Assert.Equal((gold += g) + "/" + (diamonds -= d), Money(p));
			Assert.True(p.Shown("MainLogin/Store/Gold_w"));
		}
		// With 0 diamonds the 20 pack switches to the diamond page, and the stored 232700 gold and
		// 0 diamonds stay.
		p.Do("click MainLogin/Store/Gold_w/Buy_20 Login.BuyGold 20", "click MainLogin/YesOrNoGold/Yes_20 Login.EnBuyGold");
		Assert.True(p.Shown("MainLogin/Store/Diamond_w"));
		Assert.Equal((gold.ToString(), "0"), (Play.Pref(1000), Play.Pref(1002)));
	}
}
