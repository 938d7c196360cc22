// The menu and its shop (roles, upgrades, pets, hatching, mounts), played through the host.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts the game through Play, drives it with command lines of the form "click
/// &lt;path&gt; &lt;Component.Method&gt;", sometimes with one more argument, and checks texts,
/// shown objects and the stored keys read through Play.Pref; most end by asserting that
/// EngineHost.Errors is empty.
/// </summary>
public class MenuShopTests
{
	const string Roles = "MainLogin/RoleUI/RoleGridBack/RoleUIGrid";
	const string Pets = "MainLogin/PetUI/PetGridBack/PetUIGrid";
	const string Mounts = "MainLogin/MountUI/MountGridBack/MountUIGrid";
	const string Egg = Pets + "/Pet_egg";
	const string Gold = "MainLogin/MainUI/goldAndDia/Goldtext";
	const string Diamonds = "MainLogin/MainUI/goldAndDia/Diamondtext";
	/// <summary>
	/// The confirmation dialogs of the role, pet and mount pages; their Yes buttons carry the item
	/// index, as Yes1 or Yes2, while No is shared.
	/// </summary>
	const string RY = "MainLogin/RoleUI/YesOrNo", PY = "MainLogin/PetUI/YesOrNo", MY = "MainLogin/MountUI/YesOrNo";
	const string Ach = "MainLogin/GotAchive/";
	/// <summary>
	/// Complete commands that open the role, pet and mount pages, ready to pass to Do.
	/// </summary>
	const string ShowRole = "click MainLogin/MainUI/RoleBtn Login.ShowRole", ShowPet = "click MainLogin/MainUI/PetBtn Login.ShowPet";
	const string ShowMount = "click MainLogin/MainUI/MountBtn Login.ShowMount", Hatch = "MainLogin/Pethatch";

	// A new player: the intro, the tutorial, then the newcomer achievement (200 gold) claimed or left open.
	static Play Menu(bool claim = true)
	{
		Play p = Play.Menu().Do("wait 0.6");
		// Claiming Btn_0 adds 200 gold, so tests that claim it start from 3200 gold and 50
		// diamonds rather than 3000 and 50.
		if (claim) p.Do($"click {Ach}Btn_0 Login.PointAchive");
		return p;
	}

	/// <summary>
	/// Reads the button's interactable flag directly, so a test can check a lock without a click
	/// that would be refused and written to p.Out.
	/// </summary>
	static bool Pressable(Play p, string path) { return p.Find(path).GetComponent<Button>().interactable; }

	[Fact]
	public void MenuShowsFirstStartMoneyAndTheTablesRolesPetsMountsMapsAndProps()
	{
		// Left unclaimed, so the gold shown is the first-start 3000.
		Play p = Menu(false);
		Assert.True(p.Shown("MainLogin/MainUI"));
		Assert.Equal(("3000", "50"), (p.Text(Gold), p.Text(Diamonds)));
		Assert.Equal("Lv1    小飞侠", p.Text(Roles + "/Role_item_0/describe"));
		Assert.Equal(("火焰骑士", "2000"), (p.Text(Roles + "/Role_item_1/describe"), p.Text(Roles + "/Role_item_1/BuyBtn_1/price")));
		Assert.Equal(("冰雪公主", "100"), (p.Text(Roles + "/Role_item_2/describe"), p.Text(Roles + "/Role_item_2/BuyBtn_2/price")));
		Assert.Equal(("小萌猫", "1000"), (p.Text(Pets + "/Pet_item_0/describe"), p.Text(Pets + "/Pet_item_0/BuyBtn_0/price")));
		Assert.Equal(("守护凤凰", "90"), (p.Text(Pets + "/Pet_item_4/describe"), p.Text(Pets + "/Pet_item_4/BuyBtn_4/price")));
		Assert.Equal(("疾风滑板", "2000"), (p.Text(Mounts + "/Mount_item_0/describe"), p.Text(Mounts + "/Mount_item_0/BuyBtn_0/price")));
		Assert.Equal(("黄金战车", "80"), (p.Text(Mounts + "/Mount_item_2/describe"), p.Text(Mounts + "/Mount_item_2/BuyBtn_2/price")));
		// Of the five maps only the first can be chosen at the start.
		for (int i = 0; i < 5; i++)
			Assert.Equal(i == 0, p.Find("MainLogin/MainUI/Goto/ChooseMap/MapGridBack/MapUIGrid/MapToggle_" + i).GetComponent<Toggle>().interactable);
		string props = "MainLogin/MainUI/Goto/ChooseProp/PropGridBack/PropUIGrid/Prop_item_";
		Assert.Equal(("神秘宝箱", "500"), (p.Text(props + "0/Prop_name"), p.Text(props + "0/price/Text")));
		Assert.Equal(("护盾", "300", "0/3"), (p.Text(props + "1/Prop_name"), p.Text(props + "1/price/Text"), p.Text(props + "1/Num/Num_Text")));
		Assert.Equal("开局飞行6秒", p.Text(props + "3/Describe"));
		// Prop 3's price carries the diamond icon.
		Assert.True(p.Find(props + "3/price/Diamond").activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BuyRoleOnePaysGoldRoleTwoDiamondsAndYesIsLockedWhileTooFewDiamonds()
	{
		Play p = Menu();
		p.Do(ShowRole, $"click {Roles}/Role_item_1/BuyBtn_1 Login.BuyRole");
		Assert.Equal("是否购买火焰骑士", p.Text(RY + "/Text"));
		p.Do($"click {RY}/No Login.DontBuyRole");
		Assert.False(p.Shown(RY));
		// Closing with No spends nothing: the 3200 from the claimed achievement stays.
		Assert.Equal("3200", p.Text(Gold));
		p.Do($"click {Roles}/Role_item_1/BuyBtn_1 Login.BuyRole", $"click {RY}/Yes1 Login.EnBuyRole");
		// 3200 - 2000 leaves 1200, both on screen and under key 1000; keys 201 and 301 are written
		// for role 1, the latter holding its level 1.
		Assert.Equal(("1200", "1200", "0", "1"), (p.Text(Gold), Play.Pref(1000), Play.Pref(201), Play.Pref(301)));
		Assert.Equal("Lv1    火焰骑士", p.Text(Roles + "/Role_item_1/describe"));
		Assert.True(p.Shown(Roles + "/Role_item_1/Toggle_1"));
		Assert.True(p.Shown(Ach + "Btn_23"));
		p.Do($"click {Ach}Btn_23 Login.PointAchive",
			$"click {Roles}/Role_item_2/BuyBtn_2 Login.BuyRole", $"click {RY}/Yes2 Login.EnBuyRole");
		// With 50 diamonds the 100-diamond role is refused, and no key 202 is written.
		Assert.Contains(RY + "/Yes2 cannot be pressed", p.Out.ToString());
		Assert.Null(Play.Pref(202));
		// AddDiamond raises diamonds from 50 to 1050, so the second purchase goes through: 1050 -
		// 100 = 950, stored under key 1002.
		p.Do($"click {RY}/No Login.DontBuyRole", "click MainLogin/MainUI/AddDiamond Login.AddDiamond",
			$"click {Roles}/Role_item_2/BuyBtn_2 Login.BuyRole", $"click {RY}/Yes2 Login.EnBuyRole");
		Assert.Equal(("950", "950", "0"), (p.Text(Diamonds), Play.Pref(1002), Play.Pref(202)));
		Assert.Equal("Lv1    冰雪公主", p.Text(Roles + "/Role_item_2/describe"));
		Assert.True(p.Shown(Ach + "Btn_24"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RoleUpgradeShowsLevelPriceAndBonusesPaysAndRaisesTheLevelButNotWithTooLittleGold()
	{
		Play p = Menu();
		string up = "MainLogin/RoleUpgrade";
		p.Do(ShowRole, $"click {Roles}/Role_item_0/UpgradeBtn_0 Login.ShowRoleUpgrade");
		Assert.True(p.Shown(up));
		Assert.Equal(("Lv1    小飞侠", "1000"), (p.Text(up + "/Role_item/describe"), p.Text(up + "/Upgrade_btn_0/price")));
		Assert.Equal(("得分 +0 %", "金币 +0 %"), (p.Text(up + "/score/scoreAdd"), p.Text(up + "/score/goldAdd")));
		Assert.Equal(("得分 +2 %", "金币 + 1 %"), (p.Text(up + "/back/next_gold"), p.Text(up + "/back/next_score")));
		// One upgrade costs 1000: 3200 - 1000 = 2200 gold, key 300 holds the new level 2 and the
		// next price becomes 1300.
		p.Do($"click {up}/Upgrade_btn_0 Login.RoleUpgrade");
		Assert.Equal(("Lv2    小飞侠", "1300", "2200", "2"), (p.Text(up + "/Role_item/describe"), p.Text(up + "/Upgrade_btn_0/price"), p.Text(Gold), Play.Pref(300)));
		Assert.Equal(("得分 +2 %", "金币 +1 %"), (p.Text(up + "/score/scoreAdd"), p.Text(up + "/score/goldAdd")));
		// The slider value follows the level.
		Assert.Equal(2f, p.Find(up + "/LevelSlider").GetComponent<Slider>().value);
		Assert.True(p.Shown(Ach + "Btn_25"));
		// Role 1 is bought for 2000, leaving 200 gold, less than its own 2000 upgrade price.
		p.Do(ShowRole, $"click {Roles}/Role_item_1/BuyBtn_1 Login.BuyRole",
			$"click {RY}/Yes1 Login.EnBuyRole", $"click {Roles}/Role_item_1/UpgradeBtn_1 Login.ShowRoleUpgrade",
			$"click {up}/Upgrade_btn_1 Login.RoleUpgrade");
		Assert.Equal(("Lv1    火焰骑士", "2000", "得分 +10 %"), (p.Text(up + "/Role_item/describe"), p.Text(up + "/Upgrade_btn_1/price"), p.Text(up + "/score/scoreAdd")));
		// The refused upgrade leaves gold at 200 and role 1's level key 301 at 1.
		Assert.Contains(up + "/Upgrade_btn_1 cannot be pressed", p.Out.ToString());
		Assert.Equal(("200", "1"), (p.Text(Gold), Play.Pref(301)));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BuyPetPaysAndStoresItDontBuyClosesAndANotYetOpenedPetCannotBeBought()
	{
		Play p = Menu();
		// Pet 1 is locked until pet 0 is owned, so no dialog opens.
		p.Do(ShowPet, $"click {Pets}/Pet_item_1/BuyBtn_1 Login.BuyPet");
		Assert.Contains(Pets + "/Pet_item_1/BuyBtn_1 cannot be pressed", p.Out.ToString());
		Assert.False(p.Shown(PY));
		p.Do($"click {Pets}/Pet_item_0/BuyBtn_0 Login.BuyPet");
		Assert.Equal("是否购买小萌猫", p.Text(PY + "/Text"));
		p.Do($"click {PY}/No Login.DontBuyPet");
		Assert.False(p.Shown(PY));
		// Closing with No writes no key 500 for pet 0.
		Assert.Null(Play.Pref(500));
		p.Do($"click {Pets}/Pet_item_0/BuyBtn_0 Login.BuyPet", $"click {PY}/Yes0 Login.EnBuyPet");
		// 3200 - 1000 = 2200 gold; key 500 marks pet 0 as bought and key 400 holds its level 1.
		Assert.Equal(("2200", "0", "1"), (p.Text(Gold), Play.Pref(500), Play.Pref(400)));
		Assert.Equal("Lv1    小萌猫", p.Text(Pets + "/Pet_item_0/describe"));
		Assert.True(p.Shown(Ach + "Btn_18"));
		p.Do($"click {Ach}Btn_18 Login.PointAchive",
			$"click {Pets}/Pet_item_1/BuyBtn_1 Login.BuyPet", $"click {PY}/Yes1 Login.EnBuyPet");
		// Gold ends at 1200 after the Btn_18 reward and pet 1's price, and key 501 marks pet 1.
		Assert.Equal(("1200", "0", "Lv1    磁力兔"), (p.Text(Gold), Play.Pref(501), p.Text(Pets + "/Pet_item_1/describe")));
		Assert.Empty(EngineHost.Errors);
	}

	// Ends with a progress reset that keeps the egg and hatch button in hand but no longer pet 0.
	// Pet 0 at level 4 of 5, two eggs and two Gegedas: one hatch leaves no pet to raise.
	[Fact]
	public void HatchLocksOnceEveryOwnedPetIsAtTheTopLevel()
	{
		Menu();
		// The values go straight into the store before the restart, so the menu reloads them: key
		// 500 owns pet 0, 400 is its level, 1003 counts eggs and 1004 Gegedas.
		foreach ((int key, int value) in new[] { (500, 0), (400, 4), (1003, 2), (1004, 2) }) GameBaseDataManager.SetData(key, value);
		// Restart reloads the stored state and clicking past the intro reaches the menu; the hatch
		// lifts pet 0 from 4 to 5, after which a second visit finds the hatch button locked
		// although one egg and one Gegeda remain.
		Play p = Play.Restart().Do("click Intro Inscene.Next", ShowPet, $"click {Egg}/Hatch Login.ShowPetHatch",
			$"click {Hatch}/Start_btn Login.StartHatch MainLogin/CantHatch", "click MainLogin/hatchSucceed/Back Login.Return", ShowPet, $"click {Egg}/Hatch Login.ShowPetHatch");
		Assert.Equal("5", Play.Pref(400));
		Assert.Contains(Egg + "/Hatch cannot be pressed", p.Out.ToString());
	}

	[Fact]
	public void HatchBuysEggAndGegedaRaisesPetZeroAndWithoutPetZeroShowsTheCantHatchWindow()
	{
		Play p = Menu();
		p.Do(ShowPet, $"click {Egg}/Hatch Login.ShowPetHatch");
		// Without any pet the hatch page cannot be opened.
		Assert.Contains(Egg + "/Hatch cannot be pressed", p.Out.ToString());
		p.Do($"click {Pets}/Pet_item_0/BuyBtn_0 Login.BuyPet", $"click {PY}/Yes0 Login.EnBuyPet",
			$"click {Ach}Btn_18 Login.PointAchive", $"click {Egg}/BuyeggBtn Login.BuyEgg");
		// Buying the egg asks through a second pet dialog whose path is PY followed by egg.
		Assert.True(p.Shown(PY + "egg"));
		p.Do($"click {PY}egg/Yes Login.EnBuyEgg");
		// One egg is counted on screen and under key 1003, and the egg button then hides.
		Assert.Equal(("1700", "数量 :  1", "1"), (p.Text(Gold), p.Text(Egg + "/eggNum"), Play.Pref(1003)));
		Assert.False(p.Shown(Egg + "/BuyeggBtn"));
		p.Do($"click {Egg}/Hatch Login.ShowPetHatch");
		Assert.True(p.Shown(Hatch));
		Assert.Equal("数量 ：1", p.Text(Hatch + "/Pet_eggs/Num"));
		// Start stays locked while no Gegeda is held.
		Assert.False(Pressable(p, Hatch + "/Start_btn"));
		p.Do($"click {Hatch}/Gegeda/BuyBtn Login.BuyGegeda", $"click {Hatch}/YesOrNoGegeda/Yes Login.EnBuyGegeda");
		// The Gegeda takes diamonds from 50 to 40, and key 1004 counts it.
		Assert.Equal(("40", "数量 ：1", "1"), (p.Text(Diamonds), p.Text(Hatch + "/Gegeda/GegedaNum"), Play.Pref(1004)));
		p.Do($"click {Hatch}/Start_btn Login.StartHatch MainLogin/CantHatch");
		Assert.True(p.Shown("MainLogin/hatchSucceed"));
		Assert.Equal("Lv  2   小萌猫", p.Text("MainLogin/hatchSucceed/Pet_item/describe"));
		// The hatch raises pet 0 to level 2, uses up the egg and the Gegeda, and sets key 1509,
		// one of the counters zeroed each day, to 1.
		Assert.Equal(("2", "0", "0", "1"), (Play.Pref(400), Play.Pref(1003), Play.Pref(1004), Play.Pref(1509)));
		Assert.True(p.Shown(Ach + "Btn_21"));
		// Delete All in the settings wipes the stored progress while the pet page stays in place,
		// so the next hatch finds no pet 0 and opens the CantHatch window.
		p.Do($"click {Ach}Btn_21 Login.PointAchive", ShowPet,
			$"click {Egg}/BuyeggBtn Login.BuyEgg", $"click {PY}egg/Yes Login.EnBuyEgg",
			"click MainLogin/MainUI/SetBtn Login.ShowSetting", "click MainLogin/Setting/Delete Login.DeleteAll", $"click {Egg}/Hatch Login.ShowPetHatch",
			$"click {Hatch}/Gegeda/BuyBtn Login.BuyGegeda", $"click {Hatch}/YesOrNoGegeda/Yes Login.EnBuyGegeda",
			$"click {Hatch}/Start_btn Login.StartHatch MainLogin/CantHatch");
		Assert.True(p.Shown("MainLogin/CantHatch"));
		// Ok closes the window and leaves the pet page showing.
		p.Do("click MainLogin/CantHatch/Ok Login.CantHatch MainLogin/CantHatch");
		Assert.False(p.Shown("MainLogin/CantHatch"));
		Assert.True(p.Shown("MainLogin/PetUI"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BuyMountsWithGoldAndDiamondsAndYesIsLockedWhileTooFewDiamonds()
	{
		Play p = Menu();
		// Mount 2 costs 80 diamonds; with 50 the dialog still opens but its Yes button is refused.
		p.Do(ShowMount, $"click {Mounts}/Mount_item_2/BuyBtn_2 Login.BuyMount",
			$"click {MY}/Yes2 Login.EnBuyMount");
		Assert.Contains(MY + "/Yes2 cannot be pressed", p.Out.ToString());
		Assert.Equal("是否购买黄金战车", p.Text(MY + "/Text"));
		p.Do($"click {MY}/No Login.DontBuyMount");
		Assert.False(p.Shown(MY));
		p.Do($"click {Mounts}/Mount_item_0/BuyBtn_0 Login.BuyMount", $"click {MY}/Yes0 Login.EnBuyMount");
		// Mount 0 costs 2000 gold: 3200 - 2000 = 1200, and key 600 marks it bought.
		Assert.Equal(("1200", "1200", "0"), (p.Text(Gold), Play.Pref(1000), Play.Pref(600)));
		Assert.True(p.Shown(Mounts + "/Mount_item_0/Toggle_0"));
		Assert.True(p.Shown(Ach + "Btn_15"));
		p.Do($"click {Ach}Btn_15 Login.PointAchive",
			$"click {Mounts}/Mount_item_1/BuyBtn_1 Login.BuyMount", $"click {MY}/Yes1 Login.EnBuyMount");
		// After the Btn_15 reward and mount 1, gold rises from 1200 to 1700 and diamonds fall from
		// 50 to 10, matching key 1002; key 601 marks mount 1.
		Assert.Equal(("1700", "10", "10", "0"), (p.Text(Gold), p.Text(Diamonds), Play.Pref(1002), Play.Pref(601)));
		Assert.True(p.Shown(Mounts + "/Mount_item_1/Toggle_1"));
		Assert.True(p.Shown(Ach + "Btn_16"));
		Assert.Empty(EngineHost.Errors);
	}

	// The Yes button weighs each item's own currency and allows the exact price.
	[Fact]
	public void YesButtonChecksTheItemsOwnCurrencyAndAllowsTheExactPrice()
	{
		// Left unclaimed, so 3000 gold; pet 0 at 1000 leaves exactly 2000, the price of role 1 and
		// of mount 0.
		Play p = Menu(false);
		p.Do(ShowPet, $"click {Pets}/Pet_item_0/BuyBtn_0 Login.BuyPet",
			$"click {PY}/Yes0 Login.EnBuyPet", ShowRole);
		Assert.Equal("2000", p.Text(Gold));
		p.Do($"click {Roles}/Role_item_1/BuyBtn_1 Login.BuyRole");
		Assert.True(Pressable(p, RY + "/Yes1"));
		p.Do($"click {Roles}/Role_item_2/BuyBtn_2 Login.BuyRole");
		// Role 2 needs 100 diamonds and only 50 are held, however much gold there is.
		Assert.False(Pressable(p, RY + "/Yes2"));
		p.Do(ShowMount, $"click {Mounts}/Mount_item_1/BuyBtn_1 Login.BuyMount");
		Assert.True(Pressable(p, MY + "/Yes1"));
		p.Do($"click {Mounts}/Mount_item_2/BuyBtn_2 Login.BuyMount");
		// Mount 2's 80 diamonds are out of reach, while mount 1 passes on the 50 held.
		Assert.False(Pressable(p, MY + "/Yes2"));
		p.Do($"click {Mounts}/Mount_item_0/BuyBtn_0 Login.BuyMount");
		Assert.True(Pressable(p, MY + "/Yes0"));
		// Paying 2000 for mount 0 empties the gold, after which pet 1 and role 1 are refused.
		p.Do($"click {MY}/Yes0 Login.EnBuyMount", ShowPet,
			$"click {Pets}/Pet_item_1/BuyBtn_1 Login.BuyPet");
		Assert.Equal("0", p.Text(Gold));
		Assert.False(Pressable(p, PY + "/Yes1"));
		p.Do(ShowRole, $"click {Roles}/Role_item_1/BuyBtn_1 Login.BuyRole");
		Assert.False(Pressable(p, RY + "/Yes1"));
		Assert.Empty(EngineHost.Errors);
	}

	// Role 0 upgrades for 1000, 1300, 1600, 1900 gold up to level 5; a press at level 5 changes nothing.
	[Fact]
	public void UpgradePriceRisesWithEachLevelAndStopsAtTheMaximumLevel()
	{
		Play p = Menu();
		string up = "MainLogin/RoleUpgrade";
		// AddDiamond adds 100000 gold here, so 103200 covers all four upgrades: 1000 + 1300 + 1600
		// + 1900 = 5800, leaving 97400.
		p.Do("click MainLogin/MainUI/AddDiamond Login.AddDiamond", ShowRole,
			$"click {Roles}/Role_item_0/UpgradeBtn_0 Login.ShowRoleUpgrade");
		for (int level = 1; level < 5; level++)
		{
			// The price is 1000 plus 300 for each level above 1, so level 3 shows 1600.
			Assert.Equal((1000 + 300 * (level - 1)).ToString(), p.Text(up + "/Upgrade_btn_0/price"));
			p.Do($"click {up}/Upgrade_btn_0 Login.RoleUpgrade");
			Assert.Equal("Lv" + (level + 1) + "    小飞侠", p.Text(up + "/Role_item/describe"));
		}
		Assert.Equal(("5", "97400"), (Play.Pref(300), p.Text(Gold)));
		// The score bonus climbs 2 % per level above 1, reaching 8 % at level 5.
		Assert.Equal("得分 +8 %", p.Text(up + "/score/scoreAdd"));
		Assert.True(p.Shown(Ach + "Btn_26"));
		// At level 5 the press is accepted but changes no level, gold or text.
		p.Do($"click {up}/Upgrade_btn_0 Login.RoleUpgrade");
		Assert.Equal(("5", "97400", "Lv5    小飞侠"), (Play.Pref(300), p.Text(Gold), p.Text(up + "/Role_item/describe")));
		p.Do(ShowRole, $"click {Roles}/Role_item_0/UpgradeBtn_0 Login.ShowRoleUpgrade");
		// Back on the role page the upgrade button itself is locked at the top level.
		Assert.Contains(Roles + "/Role_item_0/UpgradeBtn_0 cannot be pressed", p.Out.ToString());
		Assert.Empty(EngineHost.Errors);
	}

	// Only the pet after the last one owned can be bought, through all five, gold then diamonds.
	[Fact]
	public void EachPetOpensOnlyTheNextOne()
	{
		Play p = Menu();
		// AddDiamond first, so every price, in gold or diamonds, can be met.
		p.Do("click MainLogin/MainUI/AddDiamond Login.AddDiamond", ShowPet);
		for (int i = 0; i < 5; i++)
		{
			// Of the pets not yet bought, only pet i can be pressed.
			for (int j = i; j < 5; j++)
				Assert.Equal(j == i, Pressable(p, $"{Pets}/Pet_item_{j}/BuyBtn_{j}"));
			p.Do($"click {Pets}/Pet_item_{i}/BuyBtn_{i} Login.BuyPet", $"click {PY}/Yes{i} Login.EnBuyPet");
			Assert.Equal("0", Play.Pref(500 + i));
		}
		// From 103200 gold and 1050 diamonds, the five pets took 2500 gold and 180 diamonds.
		Assert.Equal(("100700", "870"), (p.Text(Gold), p.Text(Diamonds)));
		Assert.Equal("Lv1    守护凤凰", p.Text(Pets + "/Pet_item_4/describe"));
		Assert.Empty(EngineHost.Errors);
	}

	// The Gegeda is priced in diamonds: ten diamonds left and plenty of gold does not buy one.
	[Fact]
	public void GegedaIsLockedWithTooFewDiamondsWhateverTheGold()
	{
		Play p = Menu();
		p.Do(ShowPet, $"click {Pets}/Pet_item_0/BuyBtn_0 Login.BuyPet", $"click {PY}/Yes0 Login.EnBuyPet",
			$"click {Egg}/BuyeggBtn Login.BuyEgg", $"click {PY}egg/Yes Login.EnBuyEgg",
			ShowMount, $"click {Mounts}/Mount_item_1/BuyBtn_1 Login.BuyMount", $"click {MY}/Yes1 Login.EnBuyMount",
			ShowPet, $"click {Egg}/Hatch Login.ShowPetHatch");
		// After pet 0, the egg and mount 1, 1200 gold and 10 diamonds remain.
		Assert.Equal(("1200", "10"), (p.Text(Gold), p.Text(Diamonds)));
		Assert.False(Pressable(p, Hatch + "/Gegeda/BuyBtn"));
	}

	// Counters of what the shop sold are kept when the game quits or the run starts, so achievements count across visits.
	[Fact]
	public void QuitAndGoKeepTheShopsAchievementCounters()
	{
		Play p = Menu();
		p.Do(ShowPet, $"click {Pets}/Pet_item_0/BuyBtn_0 Login.BuyPet", $"click {PY}/Yes0 Login.EnBuyPet");
		// Quitting stores the counter: key 6 reads 1 after the first pet.
		EngineHost.Quit();
		Assert.Equal("1", Play.Pref(6));
		// A second pet, then Ensure and Go, stores the count again, now 2.
		p.Do($"click {Pets}/Pet_item_1/BuyBtn_1 Login.BuyPet", $"click {PY}/Yes1 Login.EnBuyPet",
			"click MainLogin/PetUI/Ensure_btn Login.Ensure", "click MainLogin/MainUI/Goto/ChooseProp/Go Login.Go");
		Assert.Equal("2", Play.Pref(6));
	}
}
