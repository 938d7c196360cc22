/*
 * Runs the pre-game menu. Start loads tab-separated config tables from Resources, binds UI objects
 * by hierarchy path, reads saved currency and progress through GameBaseDataManager, then fills the
 * role, pet, mount, map, prop and daily-task panels. Most purchases take two steps: a Buy method
 * opens a confirm panel, stores the cost in the shared price field and renames the Yes button with
 * the item index, then the EnBuy method parses that index back and charges through UseMoney.
 * gold_n, diamond_n, egg_n, geGeDa_n, achiveNums and myData mirror saved values and are written
 * back on purchase, in Go and on quit. GetAchive raises achievement popups, and ShowLastAchive
 * feeds them from a queue one at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RunProject;
using UnityEngine.UI;
using System;
using System.Xml.Serialization;

public class Login : MonoBehaviour {
	public Transform MainLogin;
	public Transform mainUItrans;
	public Transform mapGrid_t;
	public Transform roleGrid_t;
	public Transform petGrid_t;
	public Transform mountGrid_t;

	public GameObject RoleUI_g;
	public GameObject Mount_g;
	public GameObject Pet_g;
	public GameObject Goto_g;
	public GameObject Map_g;
	public GameObject Prop_g;
	public GameObject RoleUp_g;
	public GameObject GiftUI_g;
	public GameObject PetHatchUI_g;
	public GameObject HatchSucceed_g;
	public GameObject petPage_g_0;
	public GameObject petPage_g_1;
	public GameObject roleUp_Btn;
	public GameObject RoleYesOrNo_g;
	public GameObject PetYesOrNo_g;
	public GameObject MountYesOrNo_g;
	public GameObject BuyEggBtn_g;
	public GameObject BuyGeGeDaBtn_g;
	public GameObject YesOrNoegg_g;
	public GameObject YesOrNoGegeda_g;
	public GameObject Setting_g;
	public GameObject GotAchive_g;
	public GameObject AboutWind_g;

	public Transform giftSlider_t;
	public Transform propGrid_t;
	public Transform rank_t;
	public Transform rankGrid_t;
	public Transform giftGrid_t;
	public GameObject achive_Btn;
	public Image role_s;
	public Text achive_des;
	public Text achive_get;
	public GameObject YesOrNoGold;
	public GameObject Store_W_g;
	public GameObject Store_G_g;
	public GameObject Store_D_g;

	public Text Gold_t;
	public Text Diamond_t;
	public Text roleskill_t;
	public	Text roledescribe_t;
	public	Text upGradeprice_t;
	public	Text curScoreAdd_t;
	public	Text curGoldAdd_t;
	public	Text nextScoreAdd_t;
	public	Text nextGoldAdd_t;
	public	Text EggNum_t;
	public	Text EggNum1_t;
	public	Text GegedaNum_t;
	public	Text Succeed_skill_t;
	public	Text Succeed_des_t;
	public	Slider RolelevelSlider;
	public	Slider GiftSlider;
	public Text addtext_t;
	public Text myRankName_t;
	public Text myRankScore_t;
	public Text myRanknum_t;
	public Button HatchBtn;
	public Button StartHatchBtn;
	public Button Go_btn_b;
	public Button EnsureRole_b;
	public Button EnsurePet_b;
	public Button EnsureMount_b;
	public GameObject rewardGold_g;
	public GameObject rewardDiamond_g;
	public Text rewardGoldNum_t;
	public GameObject diamond_g;
	public GameObject gold_g;
	public GameObject roleUpteXiao_g;
	public List<GameObject> rankNum_g;
	public GameObject loading_g;
	public Toggle voice_To;
	public Toggle music_To;

	/// <summary>
	/// Config tables indexed [row][column], one row per line of the text asset in file order.
	/// Column meaning comes only from the indices used below; for roles, 1 is the name, 3 the
	/// price, 5 the max level and 9 the skill text.
	/// </summary>
	string[][] RolesArray;
	string[][] PetsArray;
	string[][] MountsArray;
	string[][] TaskArray;
	string[][] PropArray;
	string[][] BoxArray;
	string[][] AchiveArray;

	/// <summary>
	/// Cost stored by the last Buy*, BuyEgg, BuyGegeda or ShowRoleUpgrade call and charged by the
	/// matching confirm method. Opening another price-setting panel before confirming replaces it.
	/// </summary>
	int price;
	/// <summary>
	/// In-memory counts that UseMoney and the egg/gegeda handlers keep in step with their saved
	/// keys; labels and button states are computed from these, not from the save.
	/// </summary>
	int gold_n;
	int diamond_n;
	int egg_n;
	int geGeDa_n;
	/// <summary>
	/// Daily task points; every 25 points unlocks one of the four reward boxes.
	/// </summary>
	int giftPoint;

	public string timeURL = "http://open.baidu.com/special/time/";
	public List<Roleitem> Rolelist = new List<Roleitem>();
	public List<Petitem> Petlist = new List<Petitem>();
	public List<Mountitem> Mountlist = new List<Mountitem>();
	public List<PropItem> Proplist = new List<PropItem>();
	public List<RankData> Ranklist = new List<RankData>();
	public List<GiftData> Giftlist = new List<GiftData>();
	public List<GiftGotable> GiftGotlist = new List<GiftGotable>();
	/// <summary>
	/// Achievement ids waiting for the popup. GetAll fills it with ids saved in state 1, EnBuyRole
	/// adds 24 and 23, and Chulaizhadao adds 0.
	/// </summary>
	Queue myAchiveQueue = new Queue ();
	/// <summary>
	/// Ids whose saved achievement state is 3, gathered in GetAll.
	/// </summary>
	Queue myLoseAchiveQ = new Queue ();

	/// <summary>
	/// Pool of task indices not yet drawn and the indices drawn for today; both are rebuilt only on
	/// a new day in ShowGiftData.
	/// </summary>
	public List<int> GiftNum;
	public List<int> GiftIndex;
	/// <summary>
	/// Current selection of map, role, pet and mount; petId and mountId use -1 for none.
	/// </summary>
	TransData myData;
	public AudioClip[] myClips;
	public AudioSource myAudio;
	public AudioSource BackAudio;
	public List<GameObject> hides;
	public bool musicOn = true;
	public bool voiceOn = true;
	/// <summary>
	/// Set by ShowPetChoose when an owned pet is still below its max level; without one the hatch
	/// button stays disabled.
	/// </summary>
	private bool leftPet;
	int sharenum;
	/// <summary>
	/// Fourteen counters kept under save keys 0 to 13. Index 4 totals money spent on props, 5
	/// counts mounts bought, 6 pets bought, 7 hatches and 10 prop purchases.
	/// </summary>
	int[] achiveNums = new int[14];
	public static bool isHaveNet=false;

	/// <summary>
	/// Order matters. ReadTextData must come first because GetAll ends with ShowLastAchive, which
	/// reads AchiveArray. GetAll must precede the Show* calls, which index the item lists and
	/// myData that it builds.
	/// </summary>
	void Start () {
		ReadTextData ();
		GetAll ();
		ShowMain ();
		ShowMapChoose ();
		ShowProp ();
		ShowGiftData ();
		ShowRoleChoose ();
		ShowPetChoose ();
		ShowMountChoose ();
		// Three of these notification names match methods defined in this class: Chulaizhadao,
		// Buy60Diamond and GotDiamond.
		NotificationCenter.DefaultCenter().AddObserver(this, EventStr.USEDIAMOND);
		NotificationCenter.DefaultCenter().AddObserver(this, "Chulaizhadao");
		NotificationCenter.DefaultCenter().AddObserver(this, EventStr.SHAER);
		NotificationCenter.DefaultCenter().AddObserver(this, "Buy60Diamond");
		NotificationCenter.DefaultCenter().AddObserver(this, "GotDiamond");
		// The crash-reporting agent is initialised only when running on Android.
		if (Application.platform == RuntimePlatform.Android) {
			BuglyAgent.InitWithAppId ("YOUR_BUGLY_APP_ID");
		}
	}

	void ReadTextData()
	{
		RolesArray = ReadOneTxet ("RoleConfig");
		PetsArray = ReadOneTxet ("PetConfig");
		MountsArray = ReadOneTxet ("MountConfig");
		PropArray = ReadOneTxet ("BuyPropConfig");
		BoxArray = ReadOneTxet ("BoxConfig");
		TaskArray = ReadOneTxet ("TaskConfig");
		AchiveArray = ReadOneTxet ("AchiveConfig");
	}

	/// <summary>
	/// Splits the asset text on carriage returns, strips a leading line feed from each row so CRLF
	/// files give clean rows, then splits each row on tabs. The loop stops one short of the end, so
	/// the last slot stays null. For example, "a\tb\r\nc\td\r\n" splits into three pieces; rows 0
	/// and 1 become {a,b} and {c,d}, and row 2 is null.
	/// </summary>
	string[][] ReadOneTxet(string textName)
	{
		TextAsset myText = Resources.Load (textName, typeof(TextAsset)) as TextAsset;
		// "\r"[0] is simply the char '\r', which is what this Split overload takes.
		string[] rowArray = myText.text.Split ("\r" [0]); 		//行分割
		string[][] textArrayTemp = new string[rowArray.Length][];

		for (int i = 0; i < rowArray.Length-1; i++)
		{						
			string rowTemp = rowArray [i].TrimStart ("\n" [0]); //去除（行首）换行符
			textArrayTemp [i] = rowTemp.Split ("\t" [0]); //列分割
		}

		return textArrayTemp;
	}

	/// <summary>
	/// Runs when leaving the menu. It disables the pressed button and shows the loading panel,
	/// saves the voice and music flags as 1 or 0, saves the money and achievement counters, then
	/// loads the next scene.
	/// </summary>
	public void Go(Button togBtn)
	{
		togBtn.interactable = false;
		loading_g.SetActive (true);
		PlayBtnVoice ();
		if (voiceOn) {
			GameBaseDataManager.SetData ((int)WorldData.DATA_Voice, 1);
		} else {
			GameBaseDataManager.SetData ((int)WorldData.DATA_Voice, 0);
		}
		if (musicOn) {
			GameBaseDataManager.SetData ((int)WorldData.DATA_Music, 1);
		} else {
			GameBaseDataManager.SetData ((int)WorldData.DATA_Music, 0);
		}
		// A box trial id sits above the shop range, so the permanent selection is saved only when
		// all three ids are shop items. The one-run copy below is written in every case, so the
		// next scene still gets the trial.
		if(ChoiceInShop ())
		{
			GameBaseDataManager.SetData<TransData> ((int)WorldData.DATA_TransData, myData);
		}
		GameBaseDataManager.SetData<TransData> ((int)WorldData.DATA_OneceData, myData);
		print (myData.playerId+"       playerId"+myData.petId+"petid     "+myData.mountId+"mountid");

		GameBaseDataManager.SetData ((int)WorldData.DATA_Gold, gold_n);
		GameBaseDataManager.SetData ((int)WorldData.DATA_Diamond, diamond_n);
		SetAchiveData ();

		// Loads the scene one build index after the current one, so the gameplay scene must follow
		// this one in the build list.
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	// False while a box's trial (an id past the shop's) stands in the choice, which is then not kept.
	bool ChoiceInShop()
	{
		return myData.playerId <= Macro.PLAYERNUM - 1 && myData.petId <= Macro.PETNUM - 1 && myData.mountId <= Macro.MOUNTNUM -1;
	}

	/// <summary>
	/// Writes achiveNums[i] to save key i, the same 0 to 13 keys GetAll reads them from.
	/// </summary>
	void SetAchiveData()
	{
		for (int i = 0; i < 14; i++) {
			GameBaseDataManager.SetData (i , achiveNums[i]);
		}
	}

	/// <summary>
	/// Map 0 is unlocked on first run by creating its key. Each of the five map toggles is
	/// interactable only when its own key exists, and the toggle for the saved mapId is switched
	/// on.
	/// </summary>
	void ShowMapChoose()
	{
		if(!GameBaseDataManager.IsExistData ((int)MapType.MAP_m0))
		{
			GameBaseDataManager.SetData ((int)MapType.MAP_m0,0);
		}
		for (int i = 0; i < 5; i++) {
			Toggle mapTog = mapGrid_t.FindChild ("MapToggle_" + i).GetComponent<Toggle> ();
			mapTog.interactable = GameBaseDataManager.IsExistData ((int)MapType.MAP_m0 + i);	
			if (myData.mapId == i) {
				mapTog.isOn = true;
			}
		}
	}

	/// <summary>
	/// A role counts as owned when key PLAYER_p0+i exists; its level is under PLAYER_l0+i, and the
	/// stored values of the ownership keys are never read. Role 0 is granted on first run. Unowned
	/// roles show the buy button, locked icon, name and price. Owned roles show the toggle, upgrade
	/// button and an "Lv n" prefix.
	/// </summary>
	void ShowRoleChoose()
	{
		if(!GameBaseDataManager.IsExistData ((int)PlayerType.PLAYER_p0))
		{
			GameBaseDataManager.SetData ((int)PlayerType.PLAYER_p0,0);
		}
		for (int i = 0; i < Macro.PLAYERNUM; i++) {
			// A role with no level key is treated as level 1, so its upgrade button counts as
			// below max even though it is hidden.
			int roleLevel = 1;
			if (!GameBaseDataManager.IsExistData ((int)PlayerLevel.PLAYER_l0 + i)) {
				roleLevel = 1;
				if (i == 0) {
					GameBaseDataManager.SetData ((int)PlayerLevel.PLAYER_l0 + i, 1);
				}
			} else {
				roleLevel = int.Parse (GameBaseDataManager.GetData ((int)PlayerLevel.PLAYER_l0+i));
			}
			// Column 5 is the role's max level, and upgrading is allowed only below it.
			Rolelist [i].upgrideBtn_g.GetComponent<Button> ().interactable = roleLevel < int.Parse (RolesArray[i][5]);
			if (!GameBaseDataManager.IsExistData ((int)PlayerType.PLAYER_p0 + i)) {	
				Rolelist [i].buyBtn_g.SetActive (true);
				Rolelist [i].chooseToggle_g.SetActive (false);
				Rolelist [i].upgrideBtn_g.SetActive (false);
				Rolelist [i].icon_0.SetActive (false);
				Rolelist [i].icon_1.SetActive (true);
				Rolelist [i].describe_t.text = RolesArray [i] [1];
				// Role 1 is priced in gold and role 2 in diamonds; role 0 leaves both currency
				// icons as the scene set them.
				switch (i) {
				case 0:
					break;
				case 1:
					Rolelist [i].goldType_g.SetActive (true);
					Rolelist [i].diamond_g.SetActive (false);
					break;
				case 2:
					Rolelist [i].goldType_g.SetActive (false);
					Rolelist [i].diamond_g.SetActive (true);
					break;
				}
				Rolelist [i].price_t.text = RolesArray [i] [3];
			} else {
				Rolelist [i].buyBtn_g.SetActive (false);
				Rolelist [i].upgrideBtn_g.SetActive (true);
				Rolelist [i].chooseToggle_g.SetActive (true);
				Rolelist [i].icon_0.SetActive (true);
				Rolelist [i].icon_1.SetActive (false);
				Rolelist [i].describe_t.text = "Lv" + roleLevel + "    " + RolesArray [i] [1];
			}
			Rolelist [i].skill_t.text = RolesArray [i] [9];
		}
	}
	/// <summary>
	/// The role index is the last character of the clicked object's name, so button names must end
	/// in one digit. The Yes button is renamed "Yes"+index so EnBuyRole can read the same index
	/// back.
	/// </summary>
	public void BuyRole(GameObject tog)
	{
		PlayBtnVoice ();
		int roleIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		RoleYesOrNo_g.SetActive (true);
		Text textRole = RoleYesOrNo_g.transform.FindChild ("Text").GetComponent<Text> ();
		GameObject yes_g = RoleYesOrNo_g.transform.GetChild (0).gameObject;
		textRole.text = "是否购买" + RolesArray [roleIndex][1];
		price = int.Parse (RolesArray [roleIndex][3]);
		yes_g.name = "Yes" + roleIndex;
		// For role 0 neither case matches, so the Yes button keeps whatever interactable state it
		// had.
		switch(roleIndex)
		{
		case 1:
			yes_g.GetComponent<Button>().interactable = gold_n >= price;
			break;
		case 2:
			yes_g.GetComponent<Button>().interactable = diamond_n >= price;
			break;
		}
	}
	/// <summary>
	/// Charges the price stored by BuyRole in that role's currency, marks the role owned at level 1
	/// and redraws the list. For role 2, 24 is queued ahead of 23; ShowLastAchive shows only 24
	/// now, and 23 waits until PointAchive calls ShowLastAchive again.
	/// </summary>
	public void EnBuyRole(GameObject tog)
	{
		PlayBtnVoice ();
		int roleIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		switch(roleIndex)
		{
		case 1:
			UseMoney(WorldData.DATA_Gold, price);
			break;
		case 2:
			UseMoney(WorldData.DATA_Diamond, price);
			break;
		}
		// Only the existence of this key is checked elsewhere, so the stored 0 just means owned.
		GameBaseDataManager.SetData ((int)PlayerType.PLAYER_p0 + roleIndex, 0);	
		GameBaseDataManager.SetData ((int)PlayerLevel.PLAYER_l0+roleIndex, 1);
		RoleYesOrNo_g.SetActive (false);
		ShowRoleChoose ();
		if (roleIndex == 2) {
			myAchiveQueue.Enqueue(24);
		}
		myAchiveQueue.Enqueue (23);
		ShowLastAchive ();
	}

	public void DontBuyRole()
	{
		PlayBtnVoice ();
		RoleYesOrNo_g.SetActive (false);
	}

	/// <summary>
	/// Egg area: the buy button shows only with no eggs, and it is enabled only with strictly more
	/// gold than EGGPRICE. Pets unlock in order, so pet i+1's buy button works only once pet i is
	/// owned. Pets 0 and 1 cost gold and 2 to 4 cost diamonds. Hatching also needs an owned pet
	/// below its max level (column 4).
	/// </summary>
	void ShowPetChoose()
	{
		BuyEggBtn_g.SetActive (egg_n == 0);
		EggNum_t.gameObject.SetActive (egg_n > 0);
		EggNum_t.text = "数量 :  " + egg_n.ToString ();
		HatchBtn.interactable = egg_n > 0;
		BuyEggBtn_g.GetComponent<Button>().interactable = gold_n > Macro.EGGPRICE;
		leftPet = false;
		for (int i = 0; i < Macro.PETNUM; i++) {
			// Level 0 marks a pet that has no level key, so it cannot set leftPet below.
			int petLevel = 0;
			if (!GameBaseDataManager.IsExistData ((int)PetLevel.PET_L_p1 + i)) {
				petLevel = 0;
			} else {
				petLevel = int.Parse (GameBaseDataManager.GetData ((int)PetLevel.PET_L_p1+i));
			}
			if (!GameBaseDataManager.IsExistData ((int)PetType.PET_pet1 + i)) {	
				Petlist [i].buyBtn_g.SetActive (true);
				Petlist [i].icon_0.SetActive (false);
				Petlist [i].icon_1.SetActive (true);
				Petlist [i].chooseToggle_g.SetActive (false);
				Petlist [i].describe_t.text = PetsArray [i] [1];
				switch (i) {
				case 0:
				case 1:
					Petlist [i].goldtype_g.SetActive (true);
					Petlist [i].diamondType_g.SetActive (false);
					break;
				case 2:
				case 3:
				case 4:
					Petlist [i].goldtype_g.SetActive (false);
					Petlist [i].diamondType_g.SetActive (true);
					break;
				}
				Petlist [i].price_t.text = PetsArray [i] [3];
			} else {
				Petlist [i].icon_0.SetActive (true);
				Petlist [i].icon_1.SetActive (false);
				Petlist [i].buyBtn_g.SetActive (false);
				Petlist [i].chooseToggle_g.SetActive (true);
				Petlist [i].describe_t.text = "Lv" + petLevel + "    " + PetsArray [i] [1];
			}

			// Example: owning pets 0 and 1 enables the buy buttons of pets 1 and 2. Pet 0's buy
			// button is never touched here.
			if (i < Macro.PETNUM - 1) {
				Petlist [i + 1].buyBtn_b.interactable = GameBaseDataManager.IsExistData ((int)PetType.PET_pet1 + i);
			}
			Petlist [i].skill_t.text = PetsArray [i] [7];
			if (petLevel > 0 && petLevel < int.Parse (PetsArray [i] [4])) {
				leftPet = true;
			}
		}

		// Hatching needs both an egg (checked above) and a pet that can still level up.
		if (!leftPet || egg_n < 0) {
			HatchBtn.interactable = false;
		}
	}

	/// <summary>
	/// Same pattern as BuyRole: the pet index comes from the last name character, the price from
	/// column 3, and the Yes button is renamed for EnBuyPet.
	/// </summary>
	public void BuyPet(GameObject tog)
	{
		PlayBtnVoice ();
		
		PetYesOrNo_g.SetActive (true);
		int petIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		Text textPet = PetYesOrNo_g.transform.FindChild ("Text").GetComponent<Text> ();
		GameObject yes_g = PetYesOrNo_g.transform.GetChild (0).gameObject;
		textPet.text = "是否购买" + PetsArray [petIndex][1];
		price = int.Parse (PetsArray [petIndex][3]);
		yes_g.name = "Yes" + petIndex;
		switch(petIndex)
		{
		case 0:
		case 1:
			yes_g.GetComponent<Button> ().interactable = gold_n >= price;
			break;
		case 2:
		case 3:
		case 4:
			yes_g.GetComponent<Button> ().interactable = diamond_n >= price;
			break;
		}
	}
	/// <summary>
	/// Charges the stored price, marks the pet owned at level 1 and counts the purchase in
	/// achiveNums[6]. GetAchive rewrites the same popup on each call, so the popup ends on the last
	/// of 20, 19 and 18 that was not already marked. After the first purchase only 18 fires.
	/// </summary>
	public void EnBuyPet(GameObject tog)
	{
		PlayBtnVoice ();
		int petIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		switch(petIndex)
		{
		case 0:
		case 1:
			UseMoney(WorldData.DATA_Gold, price);
			break;
		case 2:
		case 3:
		case 4:
			UseMoney(WorldData.DATA_Diamond, price);
			break;
		}
		GameBaseDataManager.SetData ((int)PetType.PET_pet1 + petIndex, 0);	
		GameBaseDataManager.SetData ((int)PetLevel.PET_L_p1+petIndex, 1);
		PetYesOrNo_g.SetActive (false);
		achiveNums [6]++;
		if (achiveNums [6] >= 5) {
			GetAchive(20);
		}
		if (achiveNums [6] >= 3) {
			GetAchive(19);
		}
		GetAchive (18);
		ShowPetChoose ();
	}
	public void DontBuyPet()
	{
		PlayBtnVoice ();
		PetYesOrNo_g.SetActive (false);
	}



	/// <summary>
	/// Opens the hatch screen. The gegeda buy button shows only with none in stock and needs
	/// strictly more diamonds than GEGEDAPRICE. Start needs at least one gegeda.
	/// </summary>
	public void ShowPetHatch()
	{
		PlayBtnVoice ();
		HideAll ();
		PetHatchUI_g.SetActive (true);
		EggNum1_t.text = "数量 ：" + egg_n.ToString ();
		BuyGeGeDaBtn_g.SetActive (geGeDa_n == 0);
		GegedaNum_t.gameObject.SetActive (geGeDa_n > 0);
		GegedaNum_t.text = "数量 ：" + geGeDa_n.ToString ();
		BuyGeGeDaBtn_g.GetComponent<Button> ().interactable = diamond_n > Macro.GEGEDAPRICE;
		StartHatchBtn.interactable = geGeDa_n >0;
	}
	/// <summary>
	/// Needs pet 0 owned, otherwise it shows the cantHatch message. It picks a random pet that is
	/// not at max level, raises its level by one, shows only that pet's star and model, uses one
	/// gegeda and one egg, and marks the GIFT_g9 task done.
	/// </summary>
	public void StartHatch(GameObject cantHatch)
	{
		PlayBtnVoice ();
		if (!GameBaseDataManager.IsExistData ((int)PetType.PET_pet1)) {
			cantHatch.SetActive (true);
			return;
		}
		HideAll ();
		HatchSucceed_g.SetActive (true);
		// Highest owned pet index. Pets unlock in order, so 0..maxPet covers the owned ones; with
		// pets 0 to 2 owned, maxPet is 2 and ResetRange(3) draws from 0, 1 or 2.
		int maxPet = 0;
		for (int i = 0; i < Macro.PETNUM; i++) {
			if (GameBaseDataManager.IsExistData ((int)PetType.PET_pet1 + i)) {
				maxPet = i;
			}
		}

		int indexTemp = ResetRange(maxPet + 1);
		print (indexTemp + "id");
		achiveNums [7]++;
		if(achiveNums[7]>=10){GetAchive(22);}
		GetAchive (21);
		// The level key exists because purchase writes it at 1; the hatch adds one more level.
		int level_n = int.Parse (GameBaseDataManager.GetData ((int)PetLevel.PET_L_p1 + indexTemp));
		level_n++;
		GameBaseDataManager.SetData ((int)PetLevel.PET_L_p1 + indexTemp, level_n);
		Succeed_des_t.text = "Lv  " + level_n + "   " + PetsArray [indexTemp] [1];
		print (level_n + "   " + PetsArray [indexTemp] [1]);
		Succeed_skill_t.text = PetsArray [indexTemp] [7];
		for (int i = 0; i < Macro.PETNUM; i++) {
			HatchSucceed_g.transform.FindChild ("Pet_item").FindChild ("Star_" + i).gameObject.SetActive (i == indexTemp);
			HatchSucceed_g.transform.FindChild ("Pet_item").FindChild ("Pet_" + i).gameObject.SetActive (i == indexTemp);
		}
		geGeDa_n--;
		egg_n--;
		GameBaseDataManager.SetData ((int)WorldData.DATA_GeGeDa, geGeDa_n);
		GameBaseDataManager.SetData ((int)WorldData.DATA_EggNum, egg_n);
		GameBaseDataManager.SetData ((int)GiftType.GIFT_g9, 1);
	}

	/// <summary>
	/// Integer Random.Range excludes the upper bound. The method rerolls recursively until it draws
	/// a pet whose level differs from its column-4 max, so the caller needs at least one pet in
	/// range below max. ShowPetChoose's leftPet check gates this through the hatch button.
	/// </summary>
	int ResetRange(int _max)
	{
		int indexTemp = UnityEngine.Random.Range (0, _max);
		if(int.Parse (GameBaseDataManager.GetData ((int)PetLevel.PET_L_p1 + indexTemp)) == int.Parse (PetsArray [indexTemp] [4])) {
			indexTemp = ResetRange (_max);
		}
		return indexTemp;
	}

	/// <summary>
	/// Closes the "can't hatch" message and returns to the pet list.
	/// </summary>
	public void CantHatch(GameObject tog)
	{
		tog.SetActive (false);
		ShowPet ();
	}
		

	public void BuyEgg()
	{
		PlayBtnVoice ();
		YesOrNoegg_g.SetActive (true);
		price = Macro.EGGPRICE;
	}
	/// <summary>
	/// Charges the gold price set by BuyEgg, adds one saved egg, then redraws the pet screen so the
	/// egg count and hatch button update.
	/// </summary>
	public void EnBuyEgg()
	{
		PlayBtnVoice ();
		UseMoney(WorldData.DATA_Gold, price);	
		egg_n++;
		GameBaseDataManager.SetData ((int)WorldData.DATA_EggNum, egg_n);
		YesOrNoegg_g.SetActive (false);
		ShowPetChoose ();
	}
	public void DontBuyEgg()
	{
		PlayBtnVoice ();
		YesOrNoegg_g.SetActive (false);
	}

	public void BuyGegeda()
	{
		PlayBtnVoice ();
		YesOrNoGegeda_g.SetActive (true);
		price = Macro.GEGEDAPRICE;
	}
	/// <summary>
	/// Charges the diamond price set by BuyGegeda, then re-runs ShowPetHatch so the count and Start
	/// button reflect the new stock.
	/// </summary>
	public void EnBuyGegeda()
	{
		PlayBtnVoice ();
		UseMoney(WorldData.DATA_Diamond, price);	
		geGeDa_n++;
		GameBaseDataManager.SetData ((int)WorldData.DATA_GeGeDa, geGeDa_n);
		YesOrNoGegeda_g.SetActive (false);
		ShowPetHatch ();
	}
	public void DontBuyGegeda()
	{
		PlayBtnVoice ();
		YesOrNoGegeda_g.SetActive (false);
	}
	public void ShowSetting()
	{
		PlayBtnVoice ();
		Setting_g.SetActive(true);
	}

	public void EnsureSetting()
	{
		PlayBtnVoice ();
		Setting_g.SetActive(false);
	}
	/// <summary>
	/// Calls the Java method Exit on the current Unity Android activity, so it only works in
	/// Android builds whose activity defines Exit.
	/// </summary>
	public void QuitGame()
	{
		PlayBtnVoice ();

		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("Exit"); 
	}
	/// <summary>
	/// Same ownership-by-key display as roles, with no mount granted by default. Mount 0 costs gold
	/// and mounts 1 and 2 cost diamonds. Name and skill text are set whether or not the mount is
	/// owned.
	/// </summary>
	void ShowMountChoose()
	{
		for (int i = 0; i < Macro.MOUNTNUM; i++) {
			if (!GameBaseDataManager.IsExistData ((int)MountType.MOUNT_m0 + i)) {	
				Mountlist [i].buyBtn_g.SetActive (true);
				Mountlist [i].chooseToggle_g.SetActive (false);
				Mountlist [i].icon_0.SetActive (false);
				Mountlist [i].icon_1.SetActive (true);
				switch (i) {
				case 0:
					Mountlist [i].goldtype_g.SetActive (true);
					Mountlist [i].diamondType_g.SetActive (false);
					break;
				case 1:
				case 2:
					Mountlist [i].goldtype_g.SetActive (false);
					Mountlist [i].diamondType_g.SetActive (true);
					break;
				}
				Mountlist [i].price_t.text = MountsArray [i] [3];
			} else {
				Mountlist [i].buyBtn_g.SetActive (false);
				Mountlist [i].chooseToggle_g.SetActive (true);
				Mountlist [i].icon_0.SetActive (true);
				Mountlist [i].icon_1.SetActive (false);
			}
			Mountlist [i].describe_t.text = MountsArray [i] [1];
			Mountlist [i].skill_t.text = MountsArray [i] [4];
		}
	}

	/// <summary>
	/// Same pattern as BuyRole: the index comes from the last name character, the price from column
	/// 3, and the Yes button is renamed for EnBuyMount.
	/// </summary>
	public void BuyMount(GameObject tog)
	{
		PlayBtnVoice ();
		
		int mountIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		MountYesOrNo_g.SetActive (true);
		Text textRole = MountYesOrNo_g.transform.FindChild ("Text").GetComponent<Text> ();
		GameObject yes_g = MountYesOrNo_g.transform.GetChild (0).gameObject;
		textRole.text = "是否购买" + MountsArray [mountIndex][1];
		price = int.Parse (MountsArray [mountIndex][3]);
		yes_g.name = "Yes" + mountIndex;
		switch(mountIndex)
		{
		case 0:
			yes_g.GetComponent<Button>().interactable = gold_n >= price;
			break;
		case 1:
		case 2:
			yes_g.GetComponent<Button>().interactable = diamond_n >= price;
			break;
		}
	}
	/// <summary>
	/// Charges the stored price, marks the mount owned and counts the purchase in achiveNums[5].
	/// Achievements 17 (at 3), 16 (at 2) and 15 are tried in that order, so the popup ends on the
	/// last one not already marked.
	/// </summary>
	public void EnBuyMount(GameObject tog)
	{
		PlayBtnVoice ();

		int mountIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		switch(mountIndex)
		{
		case 0:
			UseMoney(WorldData.DATA_Gold, price);
			break;
		case 1:
		case 2:
			UseMoney(WorldData.DATA_Diamond, price);
			break;
		}
		GameBaseDataManager.SetData ((int)MountType.MOUNT_m0  + mountIndex, 0);		
		MountYesOrNo_g.SetActive (false);
		ShowMountChoose ();
		achiveNums [5]++;
		if (achiveNums [5] >= 3) {
			GetAchive(17);
		}
		if (achiveNums [5] >= 2) {
			GetAchive(16);
		}
		GetAchive (15);
	}
	public void DontBuyMount()
	{
		PlayBtnVoice ();
		MountYesOrNo_g.SetActive (false);
	}

	/// <summary>
	/// Opens the upgrade panel for one role. It renames the upgrade button "Upgrade_btn_"+index so
	/// RoleUpgrade knows the role. Bonuses are (base + (level-1) × perLevel) / 10 percent; with
	/// base 50, per level 20 and level 3, that is 5 + 4 = 9%, and the next level shows 11%.
	/// </summary>
	public void ShowRoleUpgrade(GameObject tog)
	{
		PlayBtnVoice ();
		int roleIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		roleUp_Btn.name = "Upgrade_btn_" + roleIndex.ToString ();
		int roleLevel = 1;
		HideAll ();
		RoleUp_g.SetActive (true);
		Button upgradeBtn = roleUp_Btn.GetComponent<Button> ();
		float c_Score = 0;
		float c_Goldadd = 0;
		float mScore = 0;
		float mGoldadd = 0;
		for (int i = 0; i < Macro.PLAYERNUM; i++) {
			GameObject role_g = RoleUp_g.transform.FindChild ("Role_item").FindChild ("Role_" + i).gameObject;

			if (roleIndex == i) {
				role_g.SetActive (true);
				// Reads the saved level directly, so the panel must only open for owned roles,
				// whose level key exists.
				roleLevel = int.Parse (GameBaseDataManager.GetData ((int)PlayerLevel.PLAYER_l0 + i));
				roledescribe_t.text = "Lv" + roleLevel + "    " + RolesArray [i] [1];
				roleskill_t.text = RolesArray [i] [9];
				RolelevelSlider.maxValue = int.Parse (RolesArray [i] [5]);
				RolelevelSlider.value = roleLevel;
				// Level as a fraction of max, copied to four extra sliders; level 3 of 10 gives
				// 0.3.
				float sliderValue = RolelevelSlider.value / RolelevelSlider.maxValue;
				for (int j = 0; j < 4; j++) {
					RoleUp_g.transform.FindChild ("back").FindChild ("Slider_"+j).GetComponent<Slider> ().value = sliderValue;
				}
				c_Score = int.Parse(RolesArray[i][10]);
				mScore = int.Parse(RolesArray[i][13]);
				c_Goldadd = int.Parse(RolesArray[i][11]);
				mGoldadd = int.Parse(RolesArray[i][14]);
				// The "0." format prints the value rounded to a whole number.
				curScoreAdd_t.text = "得分 +"+(c_Score/10+(roleLevel-1)*mScore/10).ToString("0.")+" %";
				curGoldAdd_t.text = "金币 +"+(c_Goldadd/10+(roleLevel-1)*mGoldadd/10).ToString("0.")+" %";
				nextGoldAdd_t.text = "金币 + "+(c_Goldadd/10+(roleLevel)*mGoldadd/10).ToString("0.")+" %";
				nextScoreAdd_t.text = "得分 +"+(c_Score/10+roleLevel*mScore/10).ToString("0.")+" %";
			} else {
				role_g.SetActive (false);
			}
		}
		// Upgrade price grows with the current level. Role 0: 1000 + (L-1)×300 gold, so level 3
		// costs 1600. Role 1: 2000 + (L-1)×800 gold. Role 2: 10 + (L-1)×7 diamonds. Each needs
		// strictly more than the price. Other indices leave price unchanged.
		switch (roleIndex) {
		case 0:
			gold_g.SetActive (true);
			diamond_g.SetActive (false);
			price = 1000 + (roleLevel - 1) * 300;
			upgradeBtn.interactable = gold_n > price;
			upGradeprice_t.text = price.ToString ();
			break;
		case 1:
			gold_g.SetActive (true);
			diamond_g.SetActive (false);
			price = 2000 + (roleLevel - 1) * 800;
			upgradeBtn.interactable = gold_n > price;
			upGradeprice_t.text = price.ToString ();
			break;
		case 2:
			gold_g.SetActive (false);
			diamond_g.SetActive (true);
			price = 10 + (roleLevel-1) * 7;
			upgradeBtn.interactable = diamond_n > price;
			upGradeprice_t.text = price.ToString ();
			break;
		}		
	}

	/// <summary>
	/// Reads the role index from the name ShowRoleUpgrade gave the button. Below max level it adds
	/// a level, charges the stored price, saves and redraws; the redraw recomputes the price for
	/// the next level. Achievement 25 fires on every upgrade, and 26 or 27 when role 0 or role 3 is
	/// at max.
	/// </summary>
	public void RoleUpgrade(GameObject tog)
	{
		PlayBtnVoice ();
		int roleIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		int roleLevel_n = int.Parse (GameBaseDataManager.GetData ((int)PlayerLevel.PLAYER_l0 + roleIndex));
		if (roleLevel_n < int.Parse (RolesArray [roleIndex] [5])) {
			roleLevel_n++;
			switch (roleIndex) {
			case 0:
			case 1:
				UseMoney(WorldData.DATA_Gold, price);
				break;
			case 2:
				UseMoney(WorldData.DATA_Diamond, price);
				break;
			}

			GameBaseDataManager.SetData ((int)PlayerLevel.PLAYER_l0 + roleIndex, roleLevel_n);
			tog.GetComponent<Button> ().interactable = roleLevel_n < int.Parse (RolesArray [roleIndex] [5]);
			ShowRoleUpgrade (tog);
			// Switching the effect off and on restarts it. Cancelling the pending hide first makes
			// the one-second timer count from this press, not an earlier one.
			roleUpteXiao_g.SetActive(false);
			CancelInvoke("HideRoleUpTexiao");
			roleUpteXiao_g.SetActive(true);
			Invoke("HideRoleUpTexiao",1.0f);
			GetAchive(25);
		}
		if(roleIndex == 3 && roleLevel_n >= int.Parse (RolesArray [roleIndex] [5]))
		{
			GetAchive(27);
		}
		if(roleIndex == 0 && roleLevel_n >= int.Parse (RolesArray [roleIndex] [5]))
		{
			GetAchive(26);
		}
	}

	void HideRoleUpTexiao()
	{
		roleUpteXiao_g.SetActive(false);
	}
	/// <summary>
	/// Shows marker i once the slider holds at least 25×(i+1) points. The value is a float, so 60
	/// gives 2.4: markers 0 and 1 show, 2 and 3 hide.
	/// </summary>
	public void OnGiftPointChange()
	{
		for (int i = 0; i < 4; i++)
		{
			if( GiftSlider.value/25 >= i + 1)
			{
				giftSlider_t.FindChild ("Getable_"+i).gameObject.SetActive (true);
			}else
			{
				giftSlider_t.FindChild ("Getable_"+i).gameObject.SetActive (false);
			}		
		}
	}

	/// <summary>
	/// The toggle index is the last name character. mapId changes only when a toggle turns on,
	/// while the Go button follows this toggle's current state.
	/// </summary>
	public void OnMapToggleChange(GameObject tog)
	{
		Toggle mapTog = tog.GetComponent<Toggle> ();
		int mapIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		if (mapTog.isOn) {
			myData.mapId = mapIndex;
		}
		Go_btn_b.interactable = mapTog.isOn;
	}

	public void OnPlayerToggleC(GameObject tog)
	{
		Toggle playerTog = tog.GetComponent<Toggle> ();
		int playerIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		if (playerTog.isOn) {
			myData.playerId = playerIndex;
		}
		EnsureRole_b.interactable = playerTog.isOn;
	}
	/// <summary>
	/// Turning the pet toggle off stores -1, which ShowMain and the start-up restore treat as no
	/// pet.
	/// </summary>
	public void OnPetToggleC(GameObject tog)
	{
		Toggle petTog = tog.GetComponent<Toggle> ();
		int petIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		if (petTog.isOn) {
			myData.petId = petIndex;
		} else {
			myData.petId = -1;
		}
		EnsurePet_b.interactable = petTog.isOn;
	}
	public void OnMountToggleC(GameObject tog)
	{
		Toggle mountTog = tog.GetComponent<Toggle> ();
		int mountIndex = int.Parse (tog.name.Substring (tog.name.Length - 1, 1));
		if (mountTog.isOn) {
			myData.mountId = mountIndex;
		} else {
			myData.mountId = -1;
		}
		EnsureMount_b.interactable = mountTog.isOn;
	}

	/// <summary>
	/// Also copies the flag to the static PlayerController field for the gameplay scene; Go saves
	/// it for the next launch.
	/// </summary>
	public void OnMusicToggle(Toggle tog)
	{
		musicOn = tog.isOn;
		PlayerController.musicOn = tog.isOn;
		if (!musicOn) {
			BackAudio.Pause();
		}else {
			
			BackAudio.Play();
		}
	}
	public void OnVoiceToggle(Toggle tog)
	{
		voiceOn = tog.isOn;
		PlayerController.voiceOn = tog.isOn;
	}

	/// <summary>
	/// Page indicator driven by the grid's world x position: right of -344 shows page 0, left shows
	/// page 1, and exactly -344 shows neither.
	/// </summary>
	public void OnPetScrollC()
	{
		petPage_g_0.SetActive ((petGrid_t.position.x > -344));
		petPage_g_1.SetActive ((petGrid_t.position.x < -344));
	}

	/// <summary>
	/// Each Show* panel method hides every panel, enables its own and redraws its contents from the
	/// saved data.
	/// </summary>
	public void ShowRole()
	{
		PlayBtnVoice ();
		HideAll ();
		RoleUI_g.SetActive (true);
		ShowRoleChoose ();
	}
	public void ShowPet()
	{
		PlayBtnVoice ();
		HideAll ();
		Pet_g.SetActive (true);
		ShowPetChoose ();
	}
	public void ShowMount()
	{
		PlayBtnVoice ();
		HideAll ();
		Mount_g.SetActive (true);
		ShowMountChoose ();

	}
	public void ShowGift()
	{
		PlayBtnVoice ();
		HideAll ();
		GiftUI_g.SetActive (true);
		ShowGiftData ();
	}

	/// <summary>
	/// Resets daily tasks when the date moves on. Dates are packed as year, month and day digits
	/// into one int, so any later day is larger. The first-run value 2000 from GetAll is smaller
	/// than any packed date, which forces a reset. The reset clears task progress and claim keys,
	/// draws today's tasks, and zeroes points and box flags.
	/// </summary>
	void ShowGiftData()
	{
		int yingXiao_int = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_Lastdate));
		DateTime now = DateTime.Now;
		int n_int = int.Parse (now.Year.ToString ("00") + now.Month.ToString ("00") + now.Day.ToString ("00"));
		TaskData nowTask = new TaskData ();
		// A difference of at least 1 means the stored day is earlier; the same day gives 0 and
		// keeps today's tasks.
		if (n_int - yingXiao_int >= 1) {
			GameBaseDataManager.SetData ((int)WorldData.DATA_Lastdate,n_int);
			GiftNum = new List<int> ();
			GiftIndex = new List<int> ();
			for (int i = 0; i < 13; i++) {
				GameBaseDataManager.SetData ((int)GiftType.GIFT_g0 + i , 0);
				GameBaseDataManager.SetData (1600 + i , 0);
			}
			for(int j = 0; j < Macro.TASKNUM; j++){
				GiftNum.Add (j);
			}
			// Draws without replacement from a shrinking pool. With pool {0,1,2,3,4}, drawing
			// position 2 takes task 2 and leaves {0,1,3,4}. Values are unique, so Remove drops
			// exactly the drawn one.
			for (int i = 0; i < Macro.SHOWTASKNUM; i++) {
				int indexTemp = UnityEngine.Random.Range (0, GiftNum.Count);
				GiftIndex.Add (GiftNum [indexTemp]);
				GiftNum.Remove (GiftNum [indexTemp]);
			}
			nowTask = new TaskData {
				_index_s = new List<int> ()
			};
			// Exactly six drawn indices are saved, so SHOWTASKNUM must be at least 6.
			for (int i = 0; i < 6; i++) {
				nowTask._index_s.Add (GiftIndex [i]);
			}
			GameBaseDataManager.SetData<TaskData> ((int)WorldData.DATA_Task, nowTask);
			giftPoint = 0;
			GiftSlider.value = 0;
			GameBaseDataManager.SetData ((int)WorldData.DATA_GiftPoint, giftPoint);
			for (int i = 0; i < 4; i++) {
				GameBaseDataManager.SetData ((int)WorldData.DATA_Gift_0+i, 0);
			}
		}
		nowTask = GameBaseDataManager.GetData<TaskData> ((int)WorldData.DATA_Task);

		giftPoint = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_GiftPoint));
		// Row 0 is the fixed share task. Its progress is the share counter GIFT_g11 and its
		// claimed flag is key 1611. Task columns: 1 points, 2 text, 3 target.
		Giftlist [0].content_t.text = TaskArray[Macro.TASKShare][2];
		Giftlist [0].point_t.text = TaskArray[Macro.TASKShare][1];
		Giftlist [0].giftSlider.maxValue = int.Parse (TaskArray[Macro.TASKShare][3]);
		Giftlist [0].giftSlider.value = int.Parse (GameBaseDataManager.GetData ((int)GiftType.GIFT_g11));
		Giftlist [0].getPoint.gameObject.SetActive (int.Parse (GameBaseDataManager.GetData (1611)) == 0);
		Giftlist [0].got_T.gameObject.SetActive (int.Parse (GameBaseDataManager.GetData (1611)) == 1);
		if (Giftlist [0].giftSlider.value >= Giftlist [0].giftSlider.maxValue) {
			Giftlist [0].getPoint.interactable = true;
		} else {
			Giftlist [0].getPoint.interactable = false;
		}
		
		// Rows 1 onward show today's drawn tasks. Progress is stored at GIFT_g0+taskIndex and the
		// claimed flag 100 keys above. The claim button is enabled once progress reaches the
		// target.
		for (int i = 1; i < Macro.SHOWTASKNUM + 1; i++) {
			int taskIndex = nowTask._index_s [i - 1];
			Giftlist [i].content_t.text = TaskArray [taskIndex] [2];
			Giftlist [i].point_t.text = TaskArray [taskIndex] [1];
			Giftlist [i].giftSlider.maxValue = int.Parse (TaskArray [taskIndex] [3]);
			if (GameBaseDataManager.GetData ((int)GiftType.GIFT_g0 + i) != null) {
				Giftlist [i].giftSlider.value = int.Parse (GameBaseDataManager.GetData ((int)GiftType.GIFT_g0 + taskIndex));
			}
			Giftlist [i].getPoint.gameObject.SetActive (int.Parse (GameBaseDataManager.GetData ((int)GiftType.GIFT_g0 + taskIndex + 100)) == 0);
			Giftlist [i].got_T.gameObject.SetActive (int.Parse (GameBaseDataManager.GetData ((int)GiftType.GIFT_g0 + taskIndex +100)) == 1);
			if (Giftlist [i].giftSlider.value >= Giftlist [i].giftSlider.maxValue) {
				Giftlist [i].getPoint.interactable = true;
			} else {
				Giftlist [i].getPoint.interactable = false;
			}
		}
		
		GiftSlider.value = giftPoint;
		// Box i can be opened once integer giftPoint/25 reaches i+1; 70 points gives 2, enabling
		// boxes 0 and 1. A saved box flag of 0 keeps it closed, anything else shows it open.
		for (int i = 0; i < 4; i++) {
			if(giftPoint/25 >= i+1){
				GiftGotlist [i].CloseBox_btn.interactable = true;
			}else{
				GiftGotlist [i].CloseBox_btn.interactable = false;
			}
			if(int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Gift_0+i)) == 0){
				GiftGotlist [i].CloseBox_btn.gameObject.SetActive (true);
				GiftGotlist [i].KaiBox.SetActive (false);
			}else{
				GiftGotlist [i].CloseBox_btn.gameObject.SetActive (false);
				GiftGotlist [i].KaiBox.SetActive (true);
			}
		}
	}

	/// <summary>
	/// The row index is the last character of the item's name; row 0 maps to the share task, other
	/// rows to today's list. It marks the task claimed, adds its column-1 points, sets its progress
	/// to the target, then redraws the task panel.
	/// </summary>
	public void GetGift(GameObject btn)
	{
		PlayBtnVoice ();
		TaskData nowTask = GameBaseDataManager.GetData<TaskData> ((int)WorldData.DATA_Task);
		Button btnTemp = btn.transform.FindChild ("Getpoint").GetComponent<Button> ();
		int index_n = int.Parse (btn.name.Substring (btn.name.Length - 1, 1));
		int taskIndex = Macro.TASKShare;
		if (index_n > 0) {
			taskIndex = nowTask._index_s [index_n - 1];
		}
		GameBaseDataManager.SetData((int)GiftType.GIFT_g0+taskIndex+100,1);
		btnTemp.interactable = false;
		giftPoint = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_GiftPoint));
		giftPoint += int.Parse (TaskArray[taskIndex][1]);
		Giftlist [index_n].got_T.gameObject.SetActive (true);
		Giftlist [index_n].getPoint.gameObject.SetActive (false);
		GiftSlider.value = giftPoint;
		GameBaseDataManager.SetData ((int)WorldData.DATA_GiftPoint,giftPoint);
		GameBaseDataManager.SetData ((int)GiftType.GIFT_g0 + taskIndex, int.Parse (TaskArray[taskIndex][3]));
		GameBaseDataManager.SetData ((int)GiftType.GIFT_g0 + taskIndex + 100, 1);
		ShowGiftData ();
	}
	/// <summary>
	/// Opens reward box n from the last name character and saves it as opened. Boxes 0 to 2 pay
	/// gold; box 3 pays 2000 gold plus 5 diamonds and follows the gold banner with a diamond
	/// banner. Unknown indices fall into box 0's reward.
	/// </summary>
	public void GetReward(GameObject btn)
	{
		PlayBtnVoice ();
		int index_n = int.Parse (btn.name.Substring (btn.name.Length - 1, 1));
		GiftGotlist [index_n].CloseBox_btn.gameObject.SetActive (false);
		GiftGotlist [index_n].KaiBox.SetActive (true);
		GameBaseDataManager.SetData ((int)WorldData.DATA_Gift_0+index_n, 1);
		// Cancelling pending timers and re-enabling the banner makes a second quick press restart
		// the two-second display.
		CancelInvoke("HideRewardGold");
		CancelInvoke("ShowRewardDiamond");
		rewardGold_g.SetActive (false);
		rewardDiamond_g.SetActive (false);
		rewardGold_g.SetActive (true);
		switch (index_n) {
		case 0:
		default:
			rewardGoldNum_t.text = " 获得300";
			// UseMoney subtracts its amount, so a negative amount adds: 1000 gold minus -300
			// leaves 1300.
			UseMoney(WorldData.DATA_Gold, -300);
			Invoke("HideRewardGold",2);
			break;
		case 1:
			rewardGoldNum_t.text = "获得500";
			UseMoney(WorldData.DATA_Gold, -500);
			Invoke("HideRewardGold",2);
			break;
		case 2:
			rewardGoldNum_t.text = "获得1000";
			UseMoney(WorldData.DATA_Gold, -1000);
			Invoke("HideRewardGold",2);
			break;
		case 3:
			rewardGoldNum_t.text = "获得2000";
			UseMoney(WorldData.DATA_Gold, -2000);
			UseMoney(WorldData.DATA_Diamond, -5);
			Invoke("ShowRewardDiamond",2);
			break;
		}
	}

	void HideRewardGold()
	{
		rewardGold_g.SetActive (false);
	}
	/// <summary>
	/// Banner chain for box 3: gold for 2 s, then diamonds for 2 s, then hidden.
	/// </summary>
	void ShowRewardDiamond()
	{
		rewardGold_g.SetActive (false);
		rewardDiamond_g.SetActive (true);
		Invoke("HideRewardDiamond",2);
	}
	void HideRewardDiamond()
	{
		rewardDiamond_g.SetActive (false);
	}
	/// <summary>
	/// Coroutine that downloads timeURL. Yielding the WWW resumes once it has finished, the text is
	/// then logged and split, and isDone ends the loop.
	/// </summary>
	IEnumerator GetTime()
	{
		Debug.Log("Start get web time");
		WWW www = new WWW(timeURL);
		while (!www.isDone)
		{
			Debug.Log("Getting web time");
			yield return www;
			Debug.Log("Finish getting web time and whole xml is :   " + www.text);
			SplitString (www);
		}
	}

	/// <summary>
	/// Splits the response on ';' and each part on '=', logging every piece; nothing is stored.
	/// </summary>
	public void SplitString(WWW www)
	{
		string[] st = www.text.Split (';');
		for (int i = 0; i < st.Length; i++) {
			string[] strTemp = st [i].Split ('=');
			foreach (string str in strTemp) {
				Debug.Log (str);
			}
			
		}
	}

	/// <summary>
	/// Fills the prop shop from PropArray (1 name, 2 currency flag "1" diamond or "0" gold, 3
	/// price, 4 description). Props 2 and 3 show their saved Fly counts. The last loop then resets
	/// every buy button by affordability: props 3 and 5 against diamonds, the rest against gold,
	/// needing strictly more than the price.
	/// </summary>
	void ShowProp()
	{
		for (int i = 0; i < Macro.PropNum; i++) {
			Proplist [i].name_t.text = PropArray [i] [1];
			Proplist [i].diamond_g.SetActive (PropArray [i] [2] == "1");
			Proplist [i].gold_g.SetActive (PropArray [i] [2] == "0");
			Proplist [i].price_t.text = PropArray [i] [3];
			Proplist [i].des_t.text = PropArray [i] [4];
			// Prop 0 has no count texts (GetAll leaves them unbound), prop 1 counts up to 3
			// shields, and the others count up to 1.
			if (i == 1) {
				Proplist [i].num_t.text = "0/3";
				Proplist [i].num1_t.text = "0";
			} else if (i != 0) {
				Proplist [i].num_t.text = "0/1";
				Proplist [i].num1_t.text = "0";
			}
		}

		if(!GameBaseDataManager.IsExistData ((int)WorldData.DATA_Fly_3))
		{
			Proplist [2].buyBtn.interactable = false;
			Proplist [2].num_t.text = "0/1";
			Proplist [2].num1_t.text = "0";
		}
		else
		{
			int propNum = int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Fly_3));
			Proplist [2].buyBtn.interactable = propNum == 1;
			Proplist [2].num_t.text = propNum+"/1";
			Proplist [2].num1_t.text = propNum.ToString();

		}

		if(!GameBaseDataManager.IsExistData ((int)WorldData.DATA_Fly_6))
		{						
			Proplist [3].buyBtn.interactable = false;
			Proplist [3].num_t.text = "0/1";
			Proplist [3].num1_t.text = "0";
		}
		else
		{
			int propNum = int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Fly_6));
			Proplist [3].buyBtn.interactable = propNum == 1;
			Proplist [3].num_t.text = propNum+"/1";
			Proplist [3].num1_t.text = propNum.ToString();
		}

		for (int i = 0; i < Macro.PropNum; i++) {
			if (i == 3 || i == 5) {
				Proplist [i].buyBtn.interactable = diamond_n > int.Parse (PropArray [i] [3]);
			} else {
				Proplist [i].buyBtn.interactable = gold_n > int.Parse (PropArray [i] [3]);
			}
		}

	}

	/// <summary>
	/// Needs strictly more gold than the box price (prop row 0). It charges and counts the spend,
	/// rolls one of 24 outcomes, and shows that BoxArray row's column-1 text for one second. Most
	/// outcomes set a static PlayerController bonus for the coming run.
	/// </summary>
	public void BuyBox()
	{
		PlayBtnVoice ();
		if (gold_n > int.Parse (PropArray [0] [3])) {
			UseMoney(WorldData.DATA_Gold, int.Parse (PropArray [0][3]));
			achiveNums [4] += int.Parse (PropArray [0][3]);
			BuyProp_A ();
			// Integer Random.Range excludes 24, giving 0 to 23, the case labels below; BoxArray
			// needs at least 24 rows.
			int boxIndex = UnityEngine.Random.Range (0, 24);
			addtext_t.gameObject.SetActive (true);
			CancelInvoke ("HideAddtext");
			Invoke ("HideAddtext", 1.0f);
			print (boxIndex + "id      " + BoxArray [boxIndex] [1]);
			addtext_t.text = BoxArray [boxIndex] [1];
			switch (boxIndex) {
			case 0:
				PlayerController.scoreAdd = 2;
				break;
			case 1:
				PlayerController.scoreAdd = 5;
				break;
			case 2:
				PlayerController.scoreAdd = 20;
				break;
			case 3:
				PlayerController.scoreAdd = 50;
				break;
			case 4:
				PlayerController.goldAdd = 2;
				break;
			case 5:
				PlayerController.goldAdd = 5;
				break;
			case 6:
				PlayerController.goldAdd = 20;
				break;
			case 7:
				PlayerController.scoreAdd = 50;
				break;
			case 8:
				PlayerController.flyTime = 4;
				PlayerController.luckFly = true;
				break;
			case 9:
				PlayerController.flyTime = 6;
				PlayerController.luckFly = true;
				break;
			case 10:
				PlayerController.diefly = 3;
				break;
			case 11:
				PlayerController.diefly = 6;
				break;
			case 12:
				PlayerController.bigStar= true;
				break;
			// Cases 13 to 22 swap in a trial id above the shop range, but only when the current
			// choice is below a threshold. In case 16, petId 0 becomes 6 and petId 3 stays. Such
			// ids make ChoiceInShop false, so Go passes them on only through the one-run copy.
			case 13:
				if(myData.playerId < 1)
				{
					myData.playerId = 5;
				}
				break;
			case 14:
				if(myData.playerId < 2)
				{
					myData.playerId = 6;
				}
				break;
			case 15:
				if(myData.petId < 0)
				{
					myData.petId = 5;
				}
				break;
			case 16:
				if(myData.petId < 1)
				{
					myData.petId = 6;
				}
				break;
			case 17:
				if(myData.petId < 2)
				{
					myData.petId = 7;
				}
				break;
			case 18:
				if(myData.petId < 3)
				{
					myData.petId = 8;
				}
				break;
			case 19:
				if(myData.petId < 4)
				{
					myData.petId = 9;
				}
				break;
			case 20:
				if(myData.mountId < 0)
				{
					myData.mountId = 3;
				}
				break;
			case 21:
				if(myData.mountId < 1)
				{
					myData.mountId = 4;
				}
				break;
			case 22:
				if(myData.mountId < 2)
				{
					myData.mountId = 5;
				}
				break;
			case 23:
				PlayerController.Rate_flystar = 1;
				break;

			}
			BuyProp_task ();
		}
	}

	void HideAddtext()
	{
		addtext_t.gameObject.SetActive (false);
	}
	/// <summary>
	/// Shield stock lives in the static PlayerController.shieldnum with a cap of 3. A purchase
	/// needs gold at least equal to the prop-1 price. Afterwards every prop button whose price
	/// exceeds the remaining gold is disabled, and this button stays enabled only below the cap.
	/// </summary>
	public void BuyShield(GameObject tog)
	{
		PlayBtnVoice ();
		if (PlayerController.shieldnum < 3 && gold_n >= int.Parse (PropArray [1] [3])) {
			PlayerController.shieldnum++;
			Proplist [1].num_t.text = PlayerController.shieldnum+"/3";
			Proplist [1].num1_t.text = PlayerController.shieldnum.ToString();
			int propPrice = int.Parse (PropArray [1] [3]);
			UseMoney(WorldData.DATA_Gold, propPrice);
			achiveNums [4] += propPrice;
			BuyProp_A ();
			BuyProp_task ();
		}
		for (int i = 0; i < Macro.PropNum; i++) {
			if (gold_n < int.Parse (PropArray [i] [3])) {
				Proplist [i].buyBtn.interactable = false;
			}
		}
		tog.GetComponent<Button>().interactable = PlayerController.shieldnum < 3;
	}

	/// <summary>
	/// Buys a 3-second lucky fly for the run. It disables this button and the 6-second fly (prop
	/// 3), so one fly prop is bought per visit, and shows 1/1.
	/// </summary>
	public void BuyFly3(GameObject tog)
	{
		PlayBtnVoice ();
		int propPrice = int.Parse (PropArray [2] [3]);
		if (gold_n >= propPrice) {
			UseMoney(WorldData.DATA_Gold, propPrice);
			achiveNums [4] += propPrice;
			BuyProp_A ();
			PlayerController.flyTime = 3;
			PlayerController.luckFly = true;
			HideButtun ();
			tog.GetComponent<Button> ().interactable = false;
			Proplist [3].buyBtn.interactable = false;
			Proplist [2].num_t.text = "1/1";
			Proplist [2].num1_t.text = "1";
			BuyProp_task ();
		}
	}
	/// <summary>
	/// Diamond version of BuyFly3 with a 6-second fly; it disables prop 2 and also marks the
	/// GIFT_g1 task.
	/// </summary>
	public void BuyFly6(GameObject tog)
	{
		PlayBtnVoice ();
		int propPrice = int.Parse (PropArray [3] [3]);
		if (diamond_n >= propPrice) {
			UseMoney(WorldData.DATA_Diamond, propPrice);	
			achiveNums [4] += propPrice;
			BuyProp_A ();
			PlayerController.flyTime = 6;
			PlayerController.luckFly = true;
			HideButtun ();
			tog.GetComponent<Button> ().interactable = false;
			Proplist [2].buyBtn.interactable = false;
			Proplist [3].num_t.text = "1/1";
			Proplist [3].num1_t.text = "1";
			BuyProp_task ();
			GameBaseDataManager.SetData ((int)GiftType.GIFT_g1, 1);
		}
	}
	/// <summary>
	/// Sets the static diefly value to 6 for the run and shows 1/1 on prop 4.
	/// </summary>
	public void BuyDiefly(GameObject tog)
	{
		PlayBtnVoice ();
		int propPrice = int.Parse (PropArray [4] [3]);
		if (gold_n >= propPrice) {
			UseMoney(WorldData.DATA_Gold, propPrice);
			achiveNums [4] += propPrice;
			BuyProp_A ();
			PlayerController.diefly = 6;
			HideButtun ();
			tog.GetComponent<Button> ().interactable = false;
			Proplist [4].num_t.text = "1/1";
			Proplist [4].num1_t.text = "1";
			BuyProp_task ();
		}
	}


	/// <summary>
	/// Spend milestones use else-if, so each call tries only the highest tier reached: 12000 spent
	/// tries 13, and a million tries 14. Purchase counts work the same way, 29 at 100 and 28 at 50.
	/// </summary>
	void BuyProp_A()
	{
		if(achiveNums [4] >= 1000000){
			GetAchive (14);
		}else if(achiveNums [4] >= 10000){
			GetAchive (13);
		}
		achiveNums [10]++;
		if(achiveNums[10]>= 100){
		   GetAchive (29);
		}else if(achiveNums[10] >= 50){
			GetAchive (28);
		}
	}

	/// <summary>
	/// Saved achievement state: 2 means already shown and 3 is the state UploadAchivementFaild
	/// writes; both are skipped. Otherwise it fills the popup from column 3 (text), 4 (currency
	/// flag) and 5 (amount), renames the button "Btn_"+id for PointAchive, and marks the id 2. The
	/// reward is paid only in PointAchive.
	/// </summary>
	void GetAchive(int _id)
	{
		int achiveI = int.Parse (GameBaseDataManager.GetData ((int)AchiveGot.ACHGOT_0 + _id));
		if (achiveI != 2 && achiveI != 3) {
			GotAchive_g.SetActive (true);
			achive_Btn.name = "Btn_" + _id.ToString ();
			achive_des.text = AchiveArray [_id] [3];
			if (AchiveArray [_id] [4] == "0") {
				achive_get.text = "获得" + AchiveArray [_id] [5] + "金币。";
			} else {
				achive_get.text = "获得" + AchiveArray [_id] [5] + "钻石。";
			}
			GameBaseDataManager.SetData ((int)AchiveGot.ACHGOT_0 + _id, 2);
		}
	}

	/// <summary>
	/// Reads the id after '_' in the "Btn_id" name set by GetAchive, pays the reward as a negative
	/// UseMoney charge, closes the popup and shows the next queued achievement.
	/// </summary>
	public void PointAchive(GameObject tog)
	{

		string[] splitTemp = tog.name.Split (new char[]{ '_' });
		int id = int.Parse (splitTemp [1]);
		if(AchiveArray[id][4] == "0")
		{
			UseMoney(WorldData.DATA_Gold,-int.Parse(AchiveArray[id][5]));
		}else
		{
			UseMoney(WorldData.DATA_Diamond,-int.Parse(AchiveArray[id][5]));
		}
		print ("tankuang上传" + AchiveArray [id] [0]+","+AchiveArray[id][8]);
		GotAchive_g.SetActive (false);
		ShowLastAchive ();

	}

	/// <summary>
	/// Expects a name of the form prefix_number and stores state 3 for number minus 2; "a_7" marks
	/// achievement 5.
	/// </summary>
	public void UploadAchivementFaild(string achiveID)
	{
		string[] split = achiveID.Split ('_');
		int index_n = int.Parse (split[1]) - 2;
		GameBaseDataManager.SetData ((int)AchiveGot.ACHGOT_0 + index_n, 3);

	}
	public void NoNetAchive()
	{
		
	}

	/// <summary>
	/// Marks the GIFT_g6 task progress as 1 after any prop purchase.
	/// </summary>
	void BuyProp_task()
	{
		GameBaseDataManager.SetData ((int)GiftType.GIFT_g6, 1);
	}

	/// <summary>
	/// Return shows the map chooser and Ensure shows the prop chooser. Both redraw the preview
	/// models.
	/// </summary>
	public void Return()
	{
		PlayBtnVoice ();

		HideAll ();
		Goto_g.SetActive (true);
		Map_g.SetActive (true);
		ShowMain ();
	}
	

	public void Ensure()
	{
		PlayBtnVoice ();

		HideAll ();
		Goto_g.SetActive (true);
		Prop_g.SetActive (true);
		ShowMain ();
		ShowPetChoose ();
	}

	/// <summary>
	/// Adds one to the share counter that row 0 of the task panel uses as progress; Taskshare below
	/// does the same without logging.
	/// </summary>
	public void Share()
	{
		sharenum = int.Parse (GameBaseDataManager.GetData ((int)GiftType.GIFT_g11));
		sharenum++;
		print (sharenum+"sharenum");
		GameBaseDataManager.SetData ((int)GiftType.GIFT_g11, sharenum);
	}
	/// <summary>
	/// Only disables prop buttons that are no longer affordable, with props 3 and 5 checked against
	/// diamonds; it never re-enables any.
	/// </summary>
	public void HideButtun()
	{
		for (int i = 0; i < Macro.PropNum; i++) {
			if (i == 3 || i == 5) {
				if (diamond_n < int.Parse (PropArray [i] [3])) {
					Proplist [i].buyBtn.interactable = false;
				}
			}else if(gold_n < int.Parse (PropArray [i] [3])) {
				Proplist [i].buyBtn.interactable = false;
			}
		}
	}

	/// <summary>
	/// Clears every PlayerPrefs key of the app; the fields of this component keep their values.
	/// </summary>
	public void DeleteAll()
	{
		PlayerPrefs.DeleteAll ();
	}

	void HideAll()
	{
		RoleUI_g.SetActive (false);
		Mount_g.SetActive (false);
		Pet_g.SetActive (false);
		Goto_g.SetActive (false);
		Prop_g.SetActive (false);
		Map_g.SetActive (false);
		RoleUp_g.SetActive (false);
		GiftUI_g.SetActive (false);
		PetHatchUI_g.SetActive (false);
		HatchSucceed_g.SetActive (false);
		rank_t.gameObject.SetActive (false);
	}
	/// <summary>
	/// The selection is saved on quit only when a saved entry already exists and all three ids are
	/// shop items. Money and achievement counters go through DeleteJudge.
	/// </summary>
	void OnApplicationQuit()
	{
		if(GameBaseDataManager.IsExistData((int)WorldData.DATA_TransData) && ChoiceInShop ())
		{
			GameBaseDataManager.SetData<TransData> ((int)WorldData.DATA_TransData, myData);
		}
		DeleteJudge ((int)WorldData.DATA_Gold, gold_n);
		DeleteJudge ((int)WorldData.DATA_Diamond, diamond_n);
		for (int i = 0; i < 14; i++) {
			DeleteJudge (i, achiveNums [i]);
		}

	}

	/// <summary>
	/// Writes only keys that already exist, so quitting never creates a save entry that is missing.
	/// </summary>
	void DeleteJudge(int _data, int _value)
	{
		if (GameBaseDataManager.IsExistData (_data)) {
			GameBaseDataManager.SetData (_data, _value);
		}
	}

	/// <summary>
	/// Subtracts num from the chosen balance, updates its label and saves it; a negative num adds.
	/// Any type other than diamond is treated as gold.
	/// </summary>
	void UseMoney(WorldData type,int num)
	{
		switch(type)
		{
		case WorldData.DATA_Gold:
		default:
			gold_n -= num;
			Gold_t.text = gold_n.ToString ();
			GameBaseDataManager.SetData ((int)WorldData.DATA_Gold, gold_n);	
			break;
		case WorldData.DATA_Diamond:
			diamond_n -= num;
			Diamond_t.text = diamond_n.ToString ();
			GameBaseDataManager.SetData ((int)WorldData.DATA_Diamond, diamond_n);
			break;

		}

	}

	/// <summary>
	/// Shows the saved high score, or "0" when none exists.
	/// </summary>
	public void ShowRank()
	{
		PlayBtnVoice ();
		HideAll ();
		rank_t.gameObject.SetActive (true);
		myRankScore_t.text = GameBaseDataManager.IsExistData ((int)WorldData.DATA_HighScore) ? GameBaseDataManager.GetData ((int)WorldData.DATA_HighScore) : "0";
	}

	void SetLoseAchive()
	{
		if (myLoseAchiveQ.Count > 0) {
			
		} else {
			return;
		}
		SetLoseAchive ();
	}
	/// <summary>
	/// Reloads gold from the save before subtracting the notification's int amount, then saves it;
	/// the on-screen label is not refreshed here.
	/// </summary>
	public void UseGold(Notification notication)
	{
		gold_n = int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Gold));
		gold_n -= (int)notication.data;
		GameBaseDataManager.SetData ((int)WorldData.DATA_Gold, gold_n);
	}
	/// <summary>
	/// Same as UseGold for diamonds.
	/// </summary>
	public void UseDiamond(Notification notication)
	{
		diamond_n = int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Diamond));
		diamond_n -= (int)notication.data;
		GameBaseDataManager.SetData ((int)WorldData.DATA_Diamond, diamond_n);
	}
	/// <summary>
	/// Adds 1000 diamonds and 100000 gold to the saved values; labels update only when something
	/// redraws them.
	/// </summary>
	public void AddDiamond()
	{
		diamond_n = int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Diamond));
		diamond_n += 1000;
		GameBaseDataManager.SetData ((int)WorldData.DATA_Diamond, diamond_n);
		gold_n = int.Parse(GameBaseDataManager.GetData((int)WorldData.DATA_Gold));
		gold_n += 100000;
		GameBaseDataManager.SetData ((int)WorldData.DATA_Gold, gold_n);
	}

	public void ShowAchivement()
	{
	}

	public void ShowAbout()
	{
		PlayBtnVoice ();
		AboutWind_g.SetActive(true);
	}

	public void HideAbout()
	{
		PlayBtnVoice ();
		AboutWind_g.SetActive(false);
	}
	/// <summary>
	/// Hides every preview model, then shows the selected mount with one rider if that mount is
	/// owned, otherwise the role on its own. The pet is shown when one is selected. The modulo maps
	/// trial ids back onto a base model, so playerId 5 shows role 1 and petId 7 shows pet 2.
	/// </summary>
	void ShowMain()
	{
		foreach (Roleitem ri in Rolelist) {
			ri.show.SetActive (false);
		}
		foreach (Mountitem mi in Mountlist) {
			mi.show.SetActive (false);
		}
		foreach (Petitem pi in Petlist) {
			pi.show.SetActive (false);
		}
		if (myData.mountId >= 0 && GameBaseDataManager.IsExistData ((int)MountType.MOUNT_m0 + myData.mountId)) {
			Mountlist [myData.mountId].show.SetActive (true);
			for (int i = 0; i < 3; i++) {
				Mountlist [myData.mountId].roles [i].SetActive (false);
			}
			Mountlist [myData.mountId%3].roles [myData.playerId % 4].SetActive (true);
		} else {
			Rolelist [myData.playerId % 4].show.SetActive (true);
		}
		if (myData.petId >= 0) {
			Petlist [myData.petId % 5].show.SetActive (true);
		}
	}

	public void CalAchiveData()
	{
	}

	public void ToStoreBuy_G()
	{
		PlayBtnVoice ();
		Store_W_g.SetActive (true);
		Store_G_g.SetActive (true);
		Store_D_g.SetActive (false);
	}
	public void ToStoreBuy_D()
	{
		Store_W_g.SetActive (true);
		Store_G_g.SetActive (false);
		Store_D_g.SetActive (true);
	}
	public void CloseStore()
	{
		PlayBtnVoice ();
		Store_W_g.SetActive (false);
	}
	/// <summary>
	/// The button clip is assigned even when sound is off; only playback depends on voiceOn.
	/// </summary>
	public void PlayBtnVoice()
	{
		myAudio.clip = myClips [0];
		if (voiceOn) {
			myAudio.Play ();
		}
	}
	/// <summary>
	/// Assigns the second clip and plays it only when musicOn is set.
	/// </summary>
	public void PlayUpVoice()
	{
		myAudio.clip = myClips [1];
		if (musicOn) {
			myAudio.Play ();
		}
	}

	/// <summary>
	/// Opens the gold-purchase prompt for a diamond price. Child 0 must be the Yes button and child
	/// 3 the text. The Yes button is renamed "Yes_"+price so EnBuyGold can map it back; an unlisted
	/// price leaves the text unchanged.
	/// </summary>
	public void BuyGold(int _diamond)
	{
		PlayBtnVoice ();
		YesOrNoGold.SetActive (true);
		Transform yes_g = YesOrNoGold.transform.GetChild(0);
		Text text_t = YesOrNoGold.transform.GetChild (3).GetComponent<Text> ();
		switch(_diamond)
		{
		case 20:
			text_t.text = "是否购买2500金币？";
			break;
		case 40:
			text_t.text = "是否购买5200金币？";
			break;
		case 80:
			text_t.text = "是否购买11000金币？";
			break;
		case 160:
			text_t.text = "是否购买25000金币？";
			break;
		case 320:
			text_t.text = "是否购买36000金币？";
			break;
		case 640:
			text_t.text = "是否购买50000金币？";
			break;
		}
		yes_g.name = "Yes_" + _diamond.ToString ();
	}

	public void DongtBuyGold()
	{
		PlayBtnVoice ();
		YesOrNoGold.SetActive (false);
		Store_W_g.SetActive (false);
	}
	/// <summary>
	/// Parses the diamond price after '_' in the Yes button's name and looks up its gold amount: 40
	/// diamonds buys 5200 gold.
	/// </summary>
	public void EnBuyGold(GameObject tog)
	{
		PlayBtnVoice ();
		YesOrNoGold.SetActive (false);
		Store_W_g.SetActive (true);
		string name = tog.name;
		string[] splitTemp = name.Split (new char[]{ '_' });
		int _diamond = int.Parse (splitTemp [1]);
		switch(_diamond)
		{
		case 20:
			EnEnBuyGold (20,2500);
			break;
		case 40:
			EnEnBuyGold (40,5200);
			break;
		case 80:
			EnEnBuyGold (80,11000);
			break;
		case 160:
			EnEnBuyGold (160,25000);
			break;
		case 320:
			EnEnBuyGold (320,36000);
			break;
		case 640:
			EnEnBuyGold (640,50000);
			break;
		}
	}
	/// <summary>
	/// With enough diamonds (at least the price) it adds gold through a negative charge, deducts
	/// the diamonds and returns to the gold page. Otherwise it switches to the diamond page.
	/// </summary>
	void EnEnBuyGold(int _diamond, int _Gold)
	{
		if (diamond_n >= _diamond) {
			UseMoney(WorldData.DATA_Gold, 0-_Gold);
			UseMoney(WorldData.DATA_Diamond, _diamond);
			YesOrNoGold.SetActive (false);
			ToStoreBuy_G ();		
		} else {
			ToStoreBuy_D ();
		}
	}

	/// <summary>
	/// Adds the given number of diamonds; the string must parse as an int or int.Parse throws.
	/// </summary>
	public void BuyDiamond(string _diamond)
	{
		UseMoney (WorldData.DATA_Diamond,int.Parse(_diamond)*-1);
	}

	public void Buy60Diamond()
	{
		UseMoney (WorldData.DATA_Diamond, -60);
	}
	/// <summary>
	/// Binds UI objects by fixed hierarchy paths, so renaming scene objects breaks these lookups.
	/// Item lists are built in index order, so a list position, a config row and an object's digit
	/// suffix all refer to the same item. It then seeds first-run defaults, restores the selection,
	/// settings and achievement data, and shows the first queued achievement.
	/// </summary>
	void GetAll()
	{
		mainUItrans = MainLogin.FindChild ("MainUI");
		rank_t = MainLogin.FindChild ("RankUI");
		rankGrid_t = rank_t.FindChild ("RankGridBack").FindChild ("RankUIGrid");
		mapGrid_t = mainUItrans.FindChild ("Goto").FindChild ("ChooseMap").FindChild ("MapGridBack").FindChild ("MapUIGrid");
		roleGrid_t = MainLogin.FindChild ("RoleUI").FindChild ("RoleGridBack").FindChild ("RoleUIGrid");
		petGrid_t = MainLogin.FindChild ("PetUI").FindChild ("PetGridBack").FindChild ("PetUIGrid");
		mountGrid_t = MainLogin.FindChild ("MountUI").FindChild ("MountGridBack").FindChild ("MountUIGrid");

		Gold_t = mainUItrans.FindChild ("goldAndDia").FindChild("Goldtext").GetComponent<Text>();
		Diamond_t = mainUItrans.FindChild ("goldAndDia").FindChild("Diamondtext").GetComponent<Text>();

		RoleUI_g = MainLogin.FindChild ("RoleUI").gameObject;
		Mount_g = MainLogin.FindChild ("MountUI").gameObject;
		Pet_g = MainLogin.FindChild ("PetUI").gameObject;
		Goto_g = mainUItrans.FindChild ("Goto").gameObject;
		Map_g = Goto_g.transform.FindChild ("ChooseMap").gameObject;
		Prop_g = Goto_g.transform.FindChild ("ChooseProp").gameObject;
		RoleUp_g = MainLogin.FindChild ("RoleUpgrade").gameObject;
		GiftUI_g = MainLogin.FindChild ("GiftUI").gameObject;
		PetHatchUI_g = MainLogin.FindChild ("Pethatch").gameObject;

		giftSlider_t = GiftUI_g.transform.FindChild ("giftSlider");
		GiftSlider = giftSlider_t.GetComponent<Slider> ();
		giftGrid_t = GiftUI_g.transform.FindChild ("GiftGridBack").FindChild ("GiftUIGrid");

		RoleYesOrNo_g = RoleUI_g.transform.FindChild ("YesOrNo").gameObject;
		PetYesOrNo_g = Pet_g.transform.FindChild ("YesOrNo").gameObject;
		MountYesOrNo_g = Mount_g.transform.FindChild ("YesOrNo").gameObject;
		Setting_g = MainLogin.FindChild ("Setting").gameObject;

		addtext_t = mainUItrans.FindChild ("Add_t").GetComponent<Text> ();	
		Store_W_g = MainLogin.FindChild("Store").gameObject;
		Store_G_g = MainLogin.FindChild("Store").FindChild("Gold_w").gameObject;
		Store_D_g = MainLogin.FindChild("Store").FindChild("Diamond_w").gameObject;

		loading_g=MainLogin.FindChild("Loading").gameObject;
		AboutWind_g = MainLogin.FindChild("AboutWind").gameObject;

		BuyEggBtn_g = petGrid_t.FindChild ("Pet_egg").FindChild ("BuyeggBtn").gameObject;
		EggNum_t = petGrid_t.FindChild ("Pet_egg").FindChild ("eggNum").GetComponent<Text> ();

		EggNum1_t = PetHatchUI_g.transform.FindChild ("Pet_eggs").FindChild ("Num").GetComponent<Text> ();
		BuyGeGeDaBtn_g = PetHatchUI_g.transform.FindChild ("Gegeda").FindChild ("BuyBtn").gameObject;
		GegedaNum_t = PetHatchUI_g.transform.FindChild ("Gegeda").FindChild ("GegedaNum").GetComponent<Text> ();
		HatchBtn = petGrid_t.FindChild ("Pet_egg").FindChild ("Hatch").GetComponent<Button> ();
		StartHatchBtn = PetHatchUI_g.transform.FindChild ("Start_btn").GetComponent<Button> ();

		roleskill_t = RoleUp_g.transform.FindChild ("Role_item").FindChild ("Skill").GetComponent<Text>();
		roledescribe_t = RoleUp_g.transform.FindChild ("Role_item").FindChild ("describe").GetComponent<Text>();
		upGradeprice_t = RoleUp_g.transform.FindChild ("Upgrade_btn_").FindChild ("price").GetComponent<Text> ();
		gold_g = RoleUp_g.transform.FindChild ("Upgrade_btn_").FindChild ("gold").gameObject;
		diamond_g = RoleUp_g.transform.FindChild ("Upgrade_btn_").FindChild ("diamond").gameObject;

		HatchSucceed_g = MainLogin.FindChild ("hatchSucceed").gameObject;
		RolelevelSlider = RoleUp_g.transform.FindChild ("LevelSlider").GetComponent<Slider> ();
		curGoldAdd_t = RoleUp_g.transform.FindChild ("score").FindChild ("goldAdd").GetComponent<Text> ();
		curScoreAdd_t = RoleUp_g.transform.FindChild ("score").FindChild ("scoreAdd").GetComponent<Text> ();
		nextGoldAdd_t = RoleUp_g.transform.FindChild ("back").FindChild ("next_score").GetComponent<Text> ();
		nextScoreAdd_t = RoleUp_g.transform.FindChild ("back").FindChild ("next_gold").GetComponent<Text> ();
		Succeed_skill_t = HatchSucceed_g.transform.FindChild ("Pet_item").FindChild ("Skill").GetComponent<Text> ();
		Succeed_des_t = HatchSucceed_g.transform.FindChild ("Pet_item").FindChild ("describe").GetComponent<Text> ();
		YesOrNoegg_g = Pet_g.transform.FindChild ("YesOrNoegg").gameObject;
		YesOrNoGegeda_g = PetHatchUI_g.transform.FindChild ("YesOrNoGegeda").gameObject;
		propGrid_t = mainUItrans.FindChild ("Goto").transform.FindChild ("ChooseProp").FindChild ("PropGridBack").FindChild ("PropUIGrid");
		petPage_g_0 = Pet_g.transform.FindChild ("Page_0").gameObject;
		petPage_g_1 = Pet_g.transform.FindChild ("Page_1").gameObject;
		roleUp_Btn = RoleUp_g.transform.FindChild ("Upgrade_btn_").gameObject;
		Go_btn_b = mainUItrans.FindChild ("Goto").transform.FindChild("ChooseMap").FindChild("Next").GetComponent<Button> ();
		EnsureRole_b = RoleUI_g.transform.FindChild ("Ensure_btn").GetComponent<Button> ();
		EnsurePet_b = Pet_g.transform.FindChild("Ensure_btn").GetComponent<Button> ();
		EnsureMount_b = Mount_g.transform.FindChild("Ensure_btn").GetComponent<Button> ();
		myRankName_t = rank_t.FindChild ("Rank_item_Me").FindChild ("nameText").GetComponent<Text> ();
		myRankScore_t = rank_t.FindChild ("Rank_item_Me").FindChild ("scoreText").GetComponent<Text> ();
		myRanknum_t = rank_t.FindChild ("Rank_item_Me").FindChild ("Rank_t").GetComponent<Text> ();

		GotAchive_g = MainLogin.FindChild ("GotAchive").gameObject;
		achive_des = GotAchive_g.transform.FindChild ("des").GetComponent<Text> ();
		achive_get = GotAchive_g.transform.FindChild ("get").GetComponent<Text> ();
		achive_Btn = GotAchive_g.transform.FindChild ("Btn").gameObject;
		roleUpteXiao_g = RoleUp_g.transform.FindChild ("roleup").gameObject;
		voice_To = Setting_g.transform.FindChild("set").FindChild("Toggle_voice").GetComponent<Toggle>();
		music_To = Setting_g.transform.FindChild ("set").FindChild ("Toggle_music").GetComponent<Toggle> ();
		YesOrNoGold = MainLogin.FindChild ("YesOrNoGold").gameObject;
		myAudio = GetComponent<AudioSource> ();
		BackAudio = MainLogin.GetComponent<AudioSource> ();
		for (int i = 0; i < Macro.PLAYERNUM; i++) {
			Roleitem ri = new Roleitem ();
			ri.upgrideBtn_g = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("UpgradeBtn_" + i).gameObject;
			ri.buyBtn_g = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("BuyBtn_" + i).gameObject;
			ri.chooseToggle_g = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("Toggle_" + i).gameObject;
			ri.goldType_g = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("BuyBtn_" + i).FindChild("goldtype").gameObject;
			ri.diamond_g = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("BuyBtn_" + i).FindChild("diamondtype").gameObject;
			ri.icon_0 = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("Role_0").gameObject;
			ri.icon_1 = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("Role_1").gameObject;
			ri.show = Goto_g.transform.FindChild ("Role_" + i).gameObject;
			ri.roleToggle = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("Toggle_" + i).GetComponent<Toggle> ();
			ri.price_t = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("BuyBtn_" + i).FindChild("price").GetComponent<Text> ();
			ri.skill_t = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("Skill").GetComponent<Text>();
			ri.describe_t = roleGrid_t.FindChild ("Role_item_" + i).FindChild ("describe").GetComponent<Text>();
			Rolelist.Add (ri);
		}
		for (int i = 0; i < Macro.PETNUM; i++) {
			Petitem pi = new Petitem ();
			pi.buyBtn_g = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("BuyBtn_" + i).gameObject;
			pi.chooseToggle_g = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("Toggle_" + i).gameObject;
			pi.goldtype_g = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("BuyBtn_" + i).FindChild("goldtype").gameObject;
			pi.diamondType_g = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("BuyBtn_" + i).FindChild ("diamondtype").gameObject;
			pi.price_t = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("BuyBtn_" + i).FindChild ("price").GetComponent<Text> ();
			pi.describe_t = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("describe").GetComponent<Text> ();
			pi.skill_t = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("Skill").GetComponent<Text> ();
			pi.buyBtn_b = pi.buyBtn_g.GetComponent<Button> ();
			pi.petToggle = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("Toggle_" + i).GetComponent<Toggle> ();
			pi.icon_0 = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("icon_0").gameObject;
			pi.icon_1 = petGrid_t.FindChild ("Pet_item_" + i).FindChild ("icon_1").gameObject;
			pi.show = Goto_g.transform.FindChild ("Pet_" + i).gameObject;
			Petlist.Add (pi);
		}
		for (int i = 0; i < Macro.MOUNTNUM; i++) {
			Mountitem mi = new Mountitem ();
			mi.buyBtn_g = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("BuyBtn_" + i).gameObject;
			mi.chooseToggle_g = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("Toggle_" + i).gameObject;
			mi.describe_t = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("describe").GetComponent<Text> ();
			mi.skill_t = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("Skill").GetComponent<Text>();
			mi.goldtype_g = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("BuyBtn_" + i).FindChild ("goldtype").gameObject;
			mi.diamondType_g = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("BuyBtn_" + i).FindChild ("diamondtype").gameObject;
			mi.icon_0 = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("Mount_0").gameObject;
			mi.icon_1 = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("Mount_1").gameObject;
			mi.show = Goto_g.transform.FindChild ("Mount_" + i).gameObject;
			mi.mountToggle = mountGrid_t.FindChild ("Mount_item_" + i).FindChild ("Toggle_" + i).GetComponent<Toggle> ();
			mi.price_t = mountGrid_t.FindChild ("Mount_item_" + i).FindChild("BuyBtn_"+i).FindChild ("price").GetComponent<Text> ();
			mi.roles = new List<GameObject> ();
			// Each mount preview gets one rider object per role slot, Role_0 onward, under
			// Mount_i.
			for (int j = 0; j < Macro.MOUNTNUM; j++) {
				mi.roles.Add (Goto_g.transform.FindChild ("Mount_"+i).FindChild("Role_"+j).gameObject);
			}
			Mountlist.Add (mi);
		}
		for (int i = 0; i < Macro.PropNum; i++) {
			PropItem prop = new PropItem ();
			// Prop 0 has no count texts, which is why ShowProp skips it for them.
			if (i != 0) {
				prop.num_t = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("Num").FindChild ("Num_Text").GetComponent<Text> ();
				prop.num1_t = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("Image").FindChild ("Text").GetComponent<Text> ();
			}
			prop.price_t = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("price").FindChild ("Text").GetComponent<Text> ();
			prop.des_t = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("Describe").GetComponent<Text> ();
			prop.diamond_g = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("price").FindChild ("Diamond").gameObject;
			prop.gold_g = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("price").FindChild ("Gold").gameObject;
			prop.name_t = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("Prop_name").GetComponent<Text> ();
			prop.buyBtn = propGrid_t.FindChild ("Prop_item_" + i).FindChild ("BuyBtn").GetComponent<Button> ();
			prop.buyBtn.interactable = true;
			Proplist.Add (prop);
		}
		for (int i = 0; i < Macro.RANKNUM; i++) {
			RankData rankTemp = new RankData ();
			rankTemp.name_t = rankGrid_t.FindChild ("Rank_item_" + i).FindChild ("nameText").GetComponent<Text> ();
			rankTemp.score_t = rankGrid_t.FindChild ("Rank_item_" + i).FindChild ("scoreText").GetComponent<Text> ();
			Ranklist.Add (rankTemp);
		}
		for (int i = 0; i < Macro.SHOWTASKNUM+1; i++) {
			GiftData giftTemp = new GiftData ();
			giftTemp.content_t = giftGrid_t.FindChild ("Gift_item_" + i).FindChild ("contentText").GetComponent<Text> ();
			giftTemp.getPoint = giftGrid_t.FindChild ("Gift_item_" + i).FindChild ("Getpoint").GetComponent<Button> ();
			giftTemp.giftSlider = giftGrid_t.FindChild ("Gift_item_" + i).FindChild ("giftSlider").GetComponent<Slider> ();
			giftTemp.point_t = giftGrid_t.FindChild ("Gift_item_" + i).FindChild ("Pointtext").GetComponent<Text> ();
			giftTemp.got_T = giftGrid_t.FindChild ("Gift_item_" + i).FindChild ("got");
			Giftlist.Add (giftTemp);
		}
		for (int i = 0; i < 4; i++) {
			GiftGotable giftGotTemp = new GiftGotable ();
			giftGotTemp.CloseBox_btn = giftSlider_t.FindChild ("Gotable_" + i).GetComponent<Button> ();
			giftGotTemp.KaiBox = giftSlider_t.FindChild ("Kaibox_" + i).gameObject;
			GiftGotlist.Add (giftGotTemp);
		}
		rewardGold_g = GiftUI_g.transform.FindChild ("GetRewardGold").gameObject;
		rewardDiamond_g = GiftUI_g.transform.FindChild ("GetRewardDiamond").gameObject;
		rewardGoldNum_t = GiftUI_g.transform.FindChild ("GetRewardGold").FindChild ("Num").GetComponent<Text> ();
		// A stored date of 2000 is smaller than any packed year-month-day value, so the first
		// ShowGiftData resets the tasks.
		if (!GameBaseDataManager.IsExistData ((int)WorldData.DATA_Lastdate)) {
			GameBaseDataManager.SetData ((int)WorldData.DATA_Lastdate, 2000);
		}
		if (GameBaseDataManager.IsExistData ((int)WorldData.DATA_Gold)) {
			gold_n = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_Gold));
		} else {
			// First-run balances are 3000 gold and 50 diamonds.
			gold_n = 3000;
			GameBaseDataManager.SetData ((int)WorldData.DATA_Gold, gold_n);
		}
		if (GameBaseDataManager.IsExistData ((int)WorldData.DATA_Diamond)) {
			diamond_n = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_Diamond));
		} else {
			diamond_n = 50;
			GameBaseDataManager.SetData ((int)WorldData.DATA_Diamond, diamond_n);
		}

		Gold_t.text = gold_n.ToString ();
		Diamond_t.text = diamond_n.ToString ();
		if (GameBaseDataManager.IsExistData ((int)WorldData.DATA_EggNum)) {
			egg_n = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_EggNum));
		} else {
			egg_n = 0;
		}
		if (GameBaseDataManager.IsExistData ((int)WorldData.DATA_GeGeDa)) {
			geGeDa_n = int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_GeGeDa));
		} else {
			geGeDa_n = 0;
		}

		// First-run selection: role 0, map 0, no pet and no mount.
		if (!GameBaseDataManager.IsExistData ((int)WorldData.DATA_TransData)) {
			print ("muyou");
			myData = new TransData ();
			myData.playerId = 0;
			myData.mapId = 0;
			myData.petId = -1;
			myData.mountId = -1;
			GameBaseDataManager.SetData<TransData> ((int)WorldData.DATA_TransData, myData);
		}
		myData = GameBaseDataManager.GetData<TransData>((int)WorldData.DATA_TransData);

		print (myData.playerId+"playerId"+ myData.mapId +"  "+myData.petId+" "+ myData.mountId);
		
		// In C# the remainder keeps the dividend's sign, so -1 % 4 is -1 and an empty pet or mount
		// selection switches on no toggle. Trial ids wrap onto a base toggle.
		Rolelist[myData.playerId % 4].roleToggle.isOn = true;
		if (myData.petId % 4 > -1) {
			Petlist [myData.petId % 5].petToggle.isOn = true;
		}
		if (myData.mountId % 3 > -1) {
			Mountlist [myData.mountId % 3].mountToggle.isOn = true;
		}
		for (int i = 0; i < 14; i++) {
			if (GameBaseDataManager.IsExistData (i)) {
				achiveNums [i] = int.Parse (GameBaseDataManager.GetData (i)) ;
			}else{
				achiveNums [i] = 0;
				GameBaseDataManager.SetData (i, 0);
			}
		}
			

		// All 34 achievement states start at 0 when missing.
		for (int i = 0; i < 34; i++) {
			if(!GameBaseDataManager.IsExistData ((int)AchiveGot.ACHGOT_0 + i))
			{
				GameBaseDataManager.SetData ((int)AchiveGot.ACHGOT_0 + i, 0);
			}
		}
			
		// Ids saved in state 1 are queued for the popup and ids in state 3 go to the second queue.
		for (int i = 0; i < 34; i++) {
			if(int.Parse(GameBaseDataManager.GetData ((int)AchiveGot.ACHGOT_0 + i))== 1){
				myAchiveQueue.Enqueue (i);
			}else if(int.Parse(GameBaseDataManager.GetData ((int)AchiveGot.ACHGOT_0 + i))== 3){
				myLoseAchiveQ.Enqueue (i);
			}
		}

		// Without the first-in flag the whole menu root starts hidden.
		if (!GameBaseDataManager.IsExistData ((int)WorldData.DATA_FirstIn)) {
			MainLogin.gameObject.SetActive (false);
		}
		// Voice is off only when a saved value exists and is 0; a missing value counts as on.
		// Music follows the same rule below.
		if (GameBaseDataManager.IsExistData ((int)WorldData.DATA_Voice) && int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_Voice)) == 0) {
			voice_To.isOn = false; 
			voiceOn = false;
			PlayerController.voiceOn = false;
		} else {
			voice_To.isOn = true; 
			voiceOn = true;
			PlayerController.voiceOn = true;
		}
		if (GameBaseDataManager.IsExistData ((int)WorldData.DATA_Music) && int.Parse (GameBaseDataManager.GetData ((int)WorldData.DATA_Music)) == 0) {
			music_To.isOn = false; 
			musicOn = false;
			PlayerController.musicOn = false;
		} else {
			music_To.isOn = true; 
			musicOn = true;
			PlayerController.musicOn = true;
		}

		ShowLastAchive ();
	}

	/// <summary>
	/// Shows at most one queued achievement per call. GetAchive skips ids already in state 2 or 3,
	/// so a dequeued id may show nothing.
	/// </summary>
	public void ShowLastAchive()
	{
			
		if (myAchiveQueue.Count > 0) {
			GetAchive ((int)myAchiveQueue.Dequeue ());
		}else{
			print ("no");
		}
	
}	


	/// <summary>
	/// Queues achievement 0 and shows it half a second later through Invoke.
	/// </summary>
	public void Chulaizhadao()
	{
		myAchiveQueue.Enqueue (0);
		Invoke ("ShowLastAchive", 0.5f);
	}

	public void Taskshare()
	{
		sharenum = int.Parse (GameBaseDataManager.GetData ((int)GiftType.GIFT_g11));
		sharenum++;
		GameBaseDataManager.SetData ((int)GiftType.GIFT_g11, sharenum);
	}

	/// <summary>
	/// Calls the Java method button1, button2 or button3 on the current Android activity; an
	/// unknown index falls back to button1.
	/// </summary>
	public void BuyItem(int _item)
	{
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jc = jo.GetStatic<AndroidJavaObject>("currentActivity");
		switch(_item)
		{
		case 0:
		default:
			jc.Call("button1");
			break;
		case 1:
			jc.Call ("button2");
			break;
		case 2:
			jc.Call ("button3");
			break;
		}
	}

	/// <summary>
	/// Calls MoreGame on the current Android activity.
	/// </summary>
	public void MoreGame()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call ("MoreGame");
	}

	/// <summary>
	/// The notification carries a diamond count as a string, which is parsed and added through a
	/// negative charge.
	/// </summary>
	public void GotDiamond(Notification noti)
	{
		string value = (string)noti.data;
		print ("得钱了");
		UseMoney(WorldData.DATA_Diamond, int.Parse(value)*-1);

	}

	public void IAPObsever()
	{
	}
}
