/*
 * Runs the UI of the run scene. It covers the loading screen whose slider fills itself, the in-run
 * score and meter display, pause, the revive countdown, the end-of-run results and a lucky draw
 * after a map is first won. Start finds child objects by name, loads the tab-separated config
 * tables from Resources and registers for NotificationCenter events. Handlers such as CalMeter,
 * CalScore and GetProp read the data of the Notification they receive. Saved values such as coins,
 * diamonds, the high score, levels and achievement flags go through GameBaseDataManager under the
 * integer keys below. The flags winGame, hadJiesuan and Isjiesuan decide whether the revive
 * window, the results screen or the animated counters may run.
 */
using UnityEngine;
using System;
using RunProject;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIController : MonoBehaviour 
{
    /// <summary>
    /// Each constant is a GameBaseDataManager key. Coin and diamond values are parsed with
    /// int.Parse, so they must hold numbers when read.
    /// </summary>
    private const int COIN_KEY = 1000;
    private const int DIAMOND_KEY = 1002;
    private const int LUCK_ITEM4_COUNT_KEY = 1003;
    private const int LUCK_ITEM5_COUNT_KEY = 1004;
    private const int DEFAULT_PLAY_DATA_KEY = 1005;
    private const int HIGH_SCORE_KEY = 1006;
    private const int LUCK_ITEM2_COUNT_KEY = 1007;
    private const int LUCK_ITEM3_COUNT_KEY = 1008;
    private const int PLAY_DATA_KEY = 1009;
    private const int RAINBOW_DATA_KEY = 1017;
    private const int PLAYER_LEVEL_KEY = 300;
    /// <summary>
    /// Achievement keys are set to 1 when earned, but only if they do not already hold 2.
    /// </summary>
    private const int ACH_QUIKE_ONCE_KEY = 1710;
    private const int ACH_QUIKE_TWENTY_KEY = 1711;
    private const int ACH_FIRST_MAP_KEY = 1730;
    private const int ACH_RAINBOW_KEY = 1731;

    public List<GameObject> petImage;
    public List<GameObject> mapImage;

    public Slider mainSlider;
    public Slider scoreSlider;
    public Slider riviveSlider;

    /// <summary>
    /// True on the first entry into the scene. OnSliderChange adds its 3-second boost only while it
    /// is true, and ChangeUI then just hides the login panel. RetrunLogin sets it to false, so the
    /// next completed loading bar loads the previous scene instead.
    /// </summary>
    private bool IsStart = true;
    /// <summary>
    /// The start position of the loading slider handle, restored by RetrunLogin before the handle
    /// is tweened across again.
    /// </summary>
    private Vector3 pet_Pos = Vector3.zero;

    public Slider QuikeSlider; 

    public GameObject login;
    public GameObject pet_g;
    public GameObject pause_g;
    public GameObject jieSuan_g;
    public GameObject RecordNew;
    public GameObject recordStar;
    public GameObject Piao_g;
    public Transform luck_0;
    public Transform luck_1;
    public Transform luck_2;
    public Transform luck_page;

    public Text tip;
    public Text score_t;
    public Text meter_t;
    public Text JiesuanScore_t;
    public Text JiesuanCoin_t;
    public Text highScore_t;
    public Transform Rivive_t;
    
    /// <summary>
    /// Each row holds the tab-separated cells of one config line. ShowMian reads cell 1 of a random
    /// row.
    /// </summary>
    private string[][] tipsArray;

    private int score;
    private int addCoin;
    private int highScore;
    private int coin;
    /// <summary>
    /// The score and coin values shown on the results screen. Update raises them each frame toward
    /// score and addCoin.
    /// </summary>
    private int _score;
    private int _addCoin;

    /// <summary>
    /// Replaced in JieSuan by the saved level of the chosen role, which defaults to 1 when no level
    /// is stored.
    /// </summary>
    private int playerlevel = 1;
    private int petlevel;

    /// <summary>
    /// Neutral bonus defaults: the role factors start at 1 and the pet bonuses at 0 until JieSuan
    /// fills them in.
    /// </summary>
    private float rolescoreAdd = 1;
    private float petscoreAdd = 0;
    private float rolegoldAdd = 1;
    private float petgoldAdd = 0;

    /// <summary>
    /// Set only by JieSuan. From then on Update animates the result counters every frame.
    /// </summary>
    private bool Isjiesuan = false;
    /// <summary>
    /// Cooldown flag for Chongci, cleared by Chongciable 1.5 s after each sprint.
    /// </summary>
    private bool chongCi_b;
    /// <summary>
    /// True while the lucky draw after a won map is on screen. ShowRivive does nothing while it is
    /// set.
    /// </summary>
    private bool winGame = false;
    /// <summary>
    /// Set once and never cleared in this class, so the Piao banner appears at most once while this
    /// component lives.
    /// </summary>
    private bool piao_b;

    private TransData myData;

    private string[][] RolesArray;
    private string[][] PetsArray;
    private string[][] MountsArray;
    private string[][] TaskArray;
    private string[][] GiftArray;
    private string[][] PropArray;

    public Transform[] prop_pos;

    private Vector3 pos = Vector3.zero;
    public GameObject[] Btns_g;

    /// <summary>
    /// The prize (0 to 7) drawn by Pointluck, so that ShowLuck can show the same item on the result
    /// page.
    /// </summary>
    private int luck_index;

    private float curtime;
    public AudioSource myAudio;
    public bool hadJiesuan = false;

	// Use this for initialization
	void Start () 
    {
        // Every lookup depends on the exact child names in the hierarchy. A missing child makes
        // FindChild return null, and the next call on it throws.
        mainSlider = transform.FindChild("Login").FindChild("Slider").GetComponent<Slider>();
        scoreSlider = transform.FindChild("Jiesuan").FindChild("Slider").GetComponent<Slider>();
        QuikeSlider = transform.FindChild("main").FindChild("QuikeSlider").GetComponent<Slider>();

        pet_g = mainSlider.transform.FindChild("Handle").gameObject;
        pet_Pos = pet_g.transform.position;

        login = transform.FindChild("Login").gameObject;

        tip = transform.FindChild("Login").FindChild("Tips").GetComponent<Text>();

        score_t = transform.FindChild("main").FindChild("score_t").GetComponent<Text>();
        meter_t = transform.FindChild("main").FindChild("meter_t").GetComponent<Text>();

        pause_g = transform.FindChild("Pause").gameObject;
        jieSuan_g = transform.FindChild("Jiesuan").gameObject;

        Piao_g = transform.FindChild("Piao").gameObject;

        JiesuanScore_t = transform.FindChild("Jiesuan").FindChild("score_t").GetComponent<Text>();
        JiesuanCoin_t = transform.FindChild("Jiesuan").FindChild("coin_t").GetComponent<Text>();
        highScore_t = transform.FindChild("Jiesuan").FindChild("highscore_t").GetComponent<Text>();
        RecordNew = jieSuan_g.transform.FindChild("NewRecord").gameObject;
        recordStar = RecordNew.transform.FindChild("jiesuantexiao").gameObject;

        Rivive_t = transform.FindChild("Rivive");
        riviveSlider = Rivive_t.FindChild("RiviveSlider").GetComponent<Slider>();

        luck_0 = transform.FindChild("Luck_0");
        luck_1 = transform.FindChild("Luck_1");
        luck_2 = transform.FindChild("Luck_2");
        luck_page = luck_2.FindChild("page");

        login.SetActive(true);

        // Must run before ShowMian, because ShowMian reads a random row of tipsArray.
        ReadTextData();
        ShowMian();

        // Calls Addvalue every 0.3 s after 0.1 s, raising the loading slider until OnSliderChange
        // sees 100.
        InvokeRepeating("Addvalue", 0.1f, 0.3f);

        // When all three saved ids are below their Macro counts, the record under
        // DEFAULT_PLAY_DATA_KEY is loaded in place of the saved one.
        myData = GameBaseDataManager.GetData<TransData>(PLAY_DATA_KEY);
        print(myData.playerId + "       playerId" + myData.petId + "petid     " + myData.mountId + "mountid");
        if (myData.playerId < Macro.PLAYERNUM && myData.petId < Macro.PETNUM && myData.mountId < Macro.MOUNTNUM)
        {
            myData = GameBaseDataManager.GetData<TransData>(DEFAULT_PLAY_DATA_KEY);
        }
        // Wraps the ids into 0–3, 0–4 and 0–2, so playerId 6 becomes 2. C# % keeps the sign, so a
        // petId of -1 stays -1, and JieSuan treats that as no pet.
        myData.playerId %= 4;
        myData.petId %= 5;
        myData.mountId %= 3;

        // Slides the slider handle to 90% of the screen width over 3 s at constant speed.
        iTween.MoveTo(pet_g, iTween.Hash("x", Screen.width * 0.9f, "time", 3.0f, "easetype", iTween.EaseType.linear));
        
        QuikeSlider.gameObject.SetActive(true);
        
        // 600 matches the threshold in TobeQuike, so the bar is full exactly when the fast run
        // starts.
        QuikeSlider.maxValue = 600;
        QuikeSlider.value = 0;

        NotificationCenter.DefaultCenter().AddObserver(this, EventStr.CALSCORE);
        NotificationCenter.DefaultCenter().AddObserver(this, EventStr.CALMETER);
        NotificationCenter.DefaultCenter().AddObserver(this, EventStr.GETPROP);
        NotificationCenter.DefaultCenter().AddObserver(this, EventStr.SHOWRIVIVE);
        NotificationCenter.DefaultCenter().AddObserver(this, EventStr.TOBEQUIKE);
        NotificationCenter.DefaultCenter().AddObserver(this, "PlayVoice");

        myAudio = GetComponent<AudioSource>();

	}
	
	// Update is called once per frame
	void Update () 
    {
        if (Isjiesuan)
        {
            // Counts up in steps of score/7 (at least 1), so it takes about 7 frames.
            if (_score <score)
	        {
                _score += Mathf.Max(score / 7, 1);
                JiesuanScore_t.text = _score.ToString();
            }
            else
            {
                // The last step can overshoot. For a score of 100 the step is 14, so the count
                // goes from 98 to 112, and the next frame sets the text back to the exact score.
                JiesuanScore_t.text = score.ToString();
            }

            if (_addCoin < addCoin)
            {
                // Counts up in steps of addCoin/5 (at least 1).
                _addCoin += Mathf.Max(addCoin / 5, 1);
                JiesuanCoin_t.text = "+" + _addCoin.ToString();
                // Because each step is at least 1, the count always reaches the else branch. For
                // an addCoin of 3 the label reads "+ 10" for counts 1 to 3, then "+3".
                if (_addCoin < 10)
                {
                    JiesuanCoin_t.text = "+ 10";
                }
            }
            else
            {
                JiesuanCoin_t.text = "+" + addCoin.ToString();
            }
        }

        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();
        }


	}

    void FixedUpdate()
    {
        pos = Input.mousePosition;
    }

    /// <summary>
    /// The sound plays only when PlayerController.voiceOn is set.
    /// </summary>
    public void PlayVoice()
    {
        if (PlayerController.voiceOn)
        {
            myAudio.Play();
        }
    }

    /// <summary>
    /// Each config file is split on '\r', a leading '\n' is trimmed from every line, and each line
    /// is split on tabs into cells.
    /// </summary>
    private void ReadTextData()
    {
        //读取角色数据
        TextAsset roleAsset = Resources.Load("RoleConfig", typeof(TextAsset)) as TextAsset;
        string[] roleLines = roleAsset.text.Split("\r"[0]);
        RolesArray = new string[roleLines.Length][];
        // Stops one short of the last piece, so the row after the last line break stays null. A
        // file must end with a line break for its last data row to load. For example,
        // "a\tb\r\nc\td\r\n" fills rows 0 and 1 and leaves row 2 null.
        for (int i = 0; i < roleLines.Length - 1; i++)
        {
            string str = roleLines[i].TrimStart('\n');//读时能去掉换行符
            RolesArray[i] = str.Split("\t"[0]);
        }
        TextAsset petAsset = Resources.Load("PetConfig", typeof(TextAsset)) as TextAsset;
        string[] petLines = petAsset.text.Split("\r"[0]);
        PetsArray = new string[petLines.Length][];
        for (int i = 0; i < petLines.Length - 1; i++)
        {
            string str = petLines[i].TrimStart('\n');//读时能去掉换行符
            PetsArray[i] = str.Split("\t"[0]);


            
        }
        TextAsset mountAsset = Resources.Load("MountConfig", typeof(TextAsset)) as TextAsset;
        string[] mountLines = mountAsset.text.Split("\r"[0]);
        print(mountLines);
        MountsArray = new string[mountLines.Length][];
        for (int i = 0; i < mountLines.Length - 1; i++)
        {
            string str = mountLines[i].TrimStart('\n');
            MountsArray[i] = str.Split("\t"[0]);
            
        }

        TextAsset taskAsset = Resources.Load("TaskConfig", typeof(TextAsset)) as TextAsset;
        string[] taskLines = taskAsset.text.Split("\r"[0]);
        TaskArray = new string[taskLines.Length][];
        for (int i = 0; i < taskLines.Length - 1; i++)
        {
            string str = taskLines[i].TrimStart('\n');
            TaskArray[i] = str.Split("\t"[0]);

        }

        TextAsset propAsset = Resources.Load("BuyPropConfig", typeof(TextAsset)) as TextAsset;
        string[] propLines = propAsset.text.Split("\r"[0]);
        PropArray = new string[propLines.Length][];
        for (int i = 0; i < propLines.Length - 1; i++)
        {
            string str = propLines[i].TrimStart('\n');
            PropArray[i] = str.Split("\t"[0]);

        }

        TextAsset tipAsset = Resources.Load("TipConfig", typeof(TextAsset)) as TextAsset;
        string[] tipLines = tipAsset.text.Split("\r"[0]);
        print(tipLines);
        tipsArray = new string[tipLines.Length][];
        for (int i = 0; i < tipLines.Length - 1; i++)
        {
            string str = tipLines[i].TrimStart('\n');
            tipsArray[i] = str.Split("\t"[0]);

        }
    }

    /// <summary>
    /// Hides every pet and map picture, then shows one random picture of each plus a random tip.
    /// </summary>
    public void ShowMian()
    {
        foreach (var item in petImage)
        {
            item.SetActive(false);
        }

        foreach (var item in mapImage)
        {
            item.SetActive(false);
        }

        mainSlider.gameObject.SetActive(true);
        mainSlider.value = 0;
        // Random.Range with ints excludes the upper bound, so indexes 0 to 4 are drawn. Each list
        // needs at least five entries, and TipConfig needs 15 parsed rows with a second cell.
        petImage[UnityEngine.Random.Range(0, 5)].SetActive(true);

        mapImage[UnityEngine.Random.Range(0, 5)].SetActive(true);

        tip.text = tipsArray[UnityEngine.Random.Range(0, 15)][1];
    }

    /// <summary>
    /// Each call adds one to the shared progress in PlayerController. On the 600th call the fast
    /// run starts, achievements are checked and the progress starts over.
    /// </summary>
    public void TobeQuike()
    {
        PlayerController.quikejinDu++;
        QuikeSlider.value = PlayerController.quikejinDu;
        if (PlayerController.quikejinDu >= 600)
        {
            PlayerController.Quike = true;

            //成就 玩家完成一次极速奔跑
            if (int.Parse(GameBaseDataManager.GetData(ACH_QUIKE_ONCE_KEY)) != 2)
            {
                GameBaseDataManager.SetData(ACH_QUIKE_ONCE_KEY, 1);
            }
            //成就 累计进行20次极速奔跑
            PlayerController.Instance.achiveNums[3]++;
            // achiveNums[3] counts fast runs, and the flag is set once the count reaches 20.
            if (PlayerController.Instance.achiveNums[3] >= 20 &&
                int.Parse(GameBaseDataManager.GetData(ACH_QUIKE_TWENTY_KEY)) != 2)
            {
                GameBaseDataManager.SetData(ACH_QUIKE_TWENTY_KEY, 1);
            }


            PlayerController.quikejinDu = 0;
            QuikeSlider.value = 0;
        }
    }

    /// <summary>
    /// Posts TOSPRINT at most once every 1.5 s. Calls made during the cooldown are dropped.
    /// </summary>
    public void Chongci()
    {
        if (chongCi_b)
        {
            return;
        }
        chongCi_b = true;
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.TOSPRINT);
        Invoke("Chongciable", 1.5f);
    }

    void Chongciable()
    {
        chongCi_b = false;
    }

    public void Jump()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.PLAYERJUMP);
    }

    /// <summary>
    /// Adds 3 to 16 per call, because the int Random.Range excludes 17.
    /// </summary>
    void Addvalue()
    {
        int value = UnityEngine.Random.Range(3, 17);
        mainSlider.value += value;
    }

    /// <summary>
    /// After 3 s since the level loaded, and only on first entry, each change adds 100, which
    /// pushes the bar to completion. Every change at or above 100 schedules IntoGame 0.5 s later.
    /// </summary>
    public void OnSliderChange()
    {
        if (Time.timeSinceLevelLoad >= 3f && IsStart)
        {

            mainSlider.value += 100;
        }

        if (mainSlider.value >= 100)
        {
            Invoke("IntoGame", 0.5f);
        }
    }

    /// <summary>
    /// The notification data must be a boxed float, because the cast throws for any other type.
    /// </summary>
    public void CalMeter(Notification notication)
    {
        float meter = (float)notication.data;
        
        meter_t.text = ((int)meter).ToString() + "m";

        //飘
        if (!piao_b && PlayerController.Instance.MapMeters[myData.mapId] - meter < 200)
        {
            // Reached once within 200 m of the map's goal. With a 1000 m goal this happens at 801
            // m, because 199 < 200. The banner is hidden 5 s later.
            Piao_g.SetActive(true);
            piao_b = true;
            Invoke("HidePiao", 5);
        }

        //赢得奖励
        if (meter >= PlayerController.Instance.MapMeters[myData.mapId])
        {
            // Only the first win on a map stores its key and starts the lucky draw. Later meter
            // updates and later runs on that map find the key and skip it.
            if (!GameBaseDataManager.IsExistData((int)MapType.MAP_m1 + myData.mapId))
            {
                WinTheGame();
                
                GameBaseDataManager.SetData((int)MapType.MAP_m1 + myData.mapId, 0);
               
            }

            //成就 赛跑第一集
            if (myData.mapId == 0 && int.Parse(GameBaseDataManager.GetData(ACH_FIRST_MAP_KEY)) != 2)
            {
                // The first-map achievement covers mapId 0. The rainbow achievement below needs
                // mapId 3 and no record under RAINBOW_DATA_KEY.
                GameBaseDataManager.SetData(ACH_FIRST_MAP_KEY, 1);
            }

            //成就 彩虹
            if (!GameBaseDataManager.IsExistData(RAINBOW_DATA_KEY) 
                && myData.mapId == 3 &&
                int.Parse(GameBaseDataManager.GetData(ACH_RAINBOW_KEY)) != 2)
            {
                GameBaseDataManager.SetData(ACH_RAINBOW_KEY, 1);
            }

        }
    }

    void HidePiao()
    {
        Piao_g.SetActive(false);
    }

    public void CalScore(Notification notication)
    {
        float Sco = (float)notication.data;
        score_t.text = ((int)Sco).ToString();
    }

    void IntoGame()
    {
        ChangeUI(IsStart);
    }

    /// <summary>
    /// With true, it only hides the login panel. With false, it loads the scene whose build index
    /// is one below the current one.
    /// </summary>
    public void ChangeUI(bool _start)
    {
        if (_start)
        {
            login.SetActive(false);
        }
        else
        {
            print("tanguanggao……………………");
            Application.LoadLevel(Application.loadedLevel - 1);
        }
    }

    /// <summary>
    /// A time scale of 0 also freezes Invoke timers and physics until Continue sets it back to 1.
    /// </summary>
    public void Pause()
    {
        Time.timeScale = 0;
        pause_g.SetActive(true);
    }

    public void Continue()
    {
        Time.timeScale = 1;
        pause_g.SetActive(false);
    }

    /// <summary>
    /// Posts the three data notifications first and then reloads the current scene, which recreates
    /// this component with fresh fields.
    /// </summary>
    public void ReStart()
    {
        Time.timeScale = 1;

        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.SETTASKDATA);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.CLEARONCEDATA);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.SETACHIVEDATA);

        Application.LoadLevel(Application.loadedLevel);
    }

    public void Die()
    {
        PlayerController.Instance.PlayerDie();
    }

    /// <summary>
    /// Stops the player and starts the draw sequence: luck_0 for 2 s, then luck_1 for 1 s, then
    /// luck_2, where Pointluck waits for a tap.
    /// </summary>
    public void WinTheGame()
    {
        winGame = true;
        PlayerController.Instance.myPlayer.speed = 0.0f;
        luck_0.gameObject.SetActive(true);
        Invoke("Page_0Event", 2.0f);
    }

    public void Page_0Event()
    {
        luck_0.gameObject.SetActive(false);
        luck_1.gameObject.SetActive(true);
        Invoke("LuckEvent", 1.0f);
    }

    public void LuckEvent()
    {
        luck_1.gameObject.SetActive(false);
        luck_2.gameObject.SetActive(true);
    }

    /// <summary>
    /// Draws 0–999. The prize shares are: item 0 2%, item 1 18%, item 2 20%, items 3 and 4 12.5%
    /// each, item 5 7%, item 6 16% and item 7 12%.
    /// </summary>
    public void Pointluck(Animator a)
    {
        Transform item = a.transform.FindChild("Image_0");
        foreach (Transform child in item)
        {
            child.gameObject.SetActive(false);
        }

        int index = UnityEngine.Random.Range(0, 1000);
        if (index < 20)
        {
            item.FindChild("item_" + 0).gameObject.SetActive(true);
            luck_index = 0;

            // UseDiamond subtracts its argument, so -20 adds 20 diamonds. In the same way, the
            // UseGold calls below add 5000 or 20000 coins.
            UseDiamond(-20);
        }
        else if (index >= 20 && index < 200)
        {
            item.FindChild("item_" + 1).gameObject.SetActive(true);
            luck_index = 1;
        }
        else if (index >= 200 && index < 400)
        {
            item.FindChild("item_" + 2).gameObject.SetActive(true);
            luck_index = 2;

            // A stored count for this item is raised by one, and a missing key starts at 0.
            int itemCount = int.Parse(GameBaseDataManager.GetData(LUCK_ITEM2_COUNT_KEY) ?? "0");
            itemCount++;
            GameBaseDataManager.SetData(LUCK_ITEM2_COUNT_KEY, itemCount);
        }
        else if (index >= 400 && index < 525)
        {
            item.FindChild("item_" + 3).gameObject.SetActive(true);
            luck_index = 3;

            int itemCount = int.Parse(GameBaseDataManager.GetData(LUCK_ITEM3_COUNT_KEY) ?? "0");
            itemCount++;
            GameBaseDataManager.SetData(LUCK_ITEM3_COUNT_KEY, itemCount);
        }
        else if (index >= 525 && index < 650)
        {
            item.FindChild("item_" + 4).gameObject.SetActive(true);
            luck_index = 4;
            int itemCount = int.Parse(GameBaseDataManager.GetData(LUCK_ITEM4_COUNT_KEY) ?? "0");
            itemCount++;
            GameBaseDataManager.SetData(LUCK_ITEM4_COUNT_KEY, itemCount);
        }
        else if (index >= 650 && index < 720)
        {
            item.FindChild("item_" + 5).gameObject.SetActive(true);
            luck_index = 5;
            int itemCount = int.Parse(GameBaseDataManager.GetData(LUCK_ITEM5_COUNT_KEY) ?? "0");
            itemCount++;
            GameBaseDataManager.SetData(LUCK_ITEM5_COUNT_KEY, itemCount);
        }
        else if (index >= 720 && index < 880)
        {
            item.FindChild("item_" + 6).gameObject.SetActive(true);
            luck_index = 6;
            UseGold(-5000);
        }
        else if (index >= 880)
        {
            item.FindChild("item_" + 7).gameObject.SetActive(true);
            luck_index = 7;

            UseGold(-20000);
        }

        a.Play("GoodLuck");

        // The result page opens 1.5 s later so the GoodLuck animation can play first.
        Invoke("ShowLuck", 1.5f);
    }

    void ShowLuck()
    {
        luck_page.gameObject.SetActive(true);
        Transform item = luck_2.FindChild("page").FindChild("Image_0");
        foreach (Transform child in item)
        {
            child.gameObject.SetActive(false);
        }
        item.FindChild("item_" + luck_index).gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the draw and clears winGame before the revive check. If the player is still dead,
    /// ShowRivive can open the revive window, which it skipped during the draw.
    /// </summary>
    public void Eusureluck()
    {
        luck_2.gameObject.SetActive(false);
        luck_page.gameObject.SetActive(false);
        winGame = false;

        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.PLAYERRIVIVE);

        if (PlayerController.Instance.myPlayer.MyStateName == StateName.DIE)
        {
            ShowRivive();
        }
    }

    /// <summary>
    /// DIAMOND_KEY must already hold a number, because int.Parse throws on null.
    /// </summary>
    public void CommentAddDiamond()
    {
        Debug.Log("comment enter reward 20 diamond");
        int diamond = int.Parse(GameBaseDataManager.GetData(DIAMOND_KEY));
        diamond += Macro.COMMENTDIAMOND;
        GameBaseDataManager.SetData(DIAMOND_KEY, diamond);
    }

    /// <summary>
    /// hadJiesuan makes the results run once, even though it is reached from the countdown, from
    /// the diamond check and from the delayed Invoke.
    /// </summary>
    public void JieSuan()
    {
        if (hadJiesuan)
        {
            return;
        }

        hadJiesuan = true;

        PlayerController.Instance.myPlayer.speed = 0.0f;
        QuikeSlider.gameObject.SetActive(false);
        Rivive_t.gameObject.SetActive(false);
        
        //计算角色加成
        playerlevel = int.Parse(GameBaseDataManager.GetData(PLAYER_LEVEL_KEY + myData.playerId) ?? "1");
        // The config values are per mille: 500 adds 0.5, and 13 at level 3 adds 0.039.
        rolescoreAdd = 1 + int.Parse(RolesArray[myData.playerId][10]) / 1000f + int.Parse(RolesArray[myData.playerId][13]) * playerlevel / 1000f;
        // Gold uses role columns 11 and 14 in the same per-mille way. The level comes from key
        // PLAYER_LEVEL_KEY + playerId, so role 2 reads key 302.
        rolegoldAdd = 1 + int.Parse(RolesArray[myData.playerId][11]) / 1000f + int.Parse(RolesArray[myData.playerId][14]) * playerlevel / 1000f;

        //计算宠物加成
        if (myData.petId > -1)
        {
            // The pet level is read from key PET_L_p1 + petId and defaults to 0, so a level-0 pet
            // adds only its base columns 8 and 9.
            petlevel = int.Parse(GameBaseDataManager.GetData((int)PetLevel.PET_L_p1 + myData.petId) ?? "0");
            // Per mille, as for the role bonus: a pet column of 800 adds 0.8.
            petscoreAdd = ((int.Parse(PetsArray[myData.petId][8])) / 1000f + (int.Parse(PetsArray[myData.petId][10]) * petlevel / 1000f));
            print(PetsArray[myData.petId][9]);
            print(PetsArray[myData.petId][11]);
            petgoldAdd = ((int.Parse(PetsArray[myData.petId][9])) / 1000f + (int.Parse(PetsArray[myData.petId][11]) * petlevel/ 1000f));
        }

        // Resets the time scale in case the run ended while paused, so the Invokes in Update and
        // HideRecordStar run.
        Time.timeScale = 1;

        
        pause_g.SetActive(false);
        jieSuan_g.gameObject.SetActive(true);

        Isjiesuan = true;

        // Final score is the run score times the summed multipliers, plus 10 points per meter.
        // scoreAdd is a percent. For example, a score of 1000 with
        // multiplier 1 and 250 m gives 1000 + 2500 = 3500.
        score = (int)(PlayerController.score * (rolescoreAdd + petscoreAdd + PlayerController.scoreAdd/100f) + PlayerController.meter * 10f);
        // Coins are one percent of the final score times the gold multipliers; goldAdd is a percent.
        // For example, a score of 3500 with a multiplier of 1 gives 35 coins.
        addCoin = (int)( score * (rolegoldAdd + petgoldAdd + PlayerController.goldAdd/100f) / 100f );

        // A missing high score, or a strictly higher score, counts as a new record. A score equal
        // to the record does not.
        if (!GameBaseDataManager.IsExistData(HIGH_SCORE_KEY) || score > int.Parse(GameBaseDataManager.GetData(HIGH_SCORE_KEY)))
        {
            highScore = score;
            GameBaseDataManager.SetData(HIGH_SCORE_KEY, highScore);

            RecordNew.SetActive(true);
            Invoke("HideRecordStar", 1f);
        }
        else
        {
            highScore = int.Parse(GameBaseDataManager.GetData(HIGH_SCORE_KEY));
            RecordNew.SetActive(false);
        }

        // Without a stored coin value, the coin field keeps its current value, which is 0 on first
        // use, before the reward is added.
        if (GameBaseDataManager.IsExistData(COIN_KEY))
        {
            coin = int.Parse(GameBaseDataManager.GetData(COIN_KEY));
        }
        coin += addCoin;
        GameBaseDataManager.SetData(COIN_KEY, coin);
        
        highScore_t.text = "最高纪录:" + highScore.ToString();
        
        _score = 0;
        JiesuanScore_t.text = _score.ToString();
        _addCoin = 0;
        JiesuanCoin_t.text = _addCoin.ToString();

        //进度条
        scoreSlider.maxValue = highScore;
        // The maximum is the high score, so a new record fills the bar. For example, 3500 against
        // a record of 7000 shows half.
        scoreSlider.value = score;

        // Tells other listeners the coins earned and the whole meters run, then asks them to save
        // task, one-run and achievement data.
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.GETGOLD_A, addCoin);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.JIESUAN, (int)PlayerController.meter);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.SETTASKDATA);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.CLEARONCEDATA);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.SETACHIVEDATA);
    }

    void HideRecordStar()
    {
        recordStar.SetActive(false);
    }

    //judge the map is or not useable
    public void JudgeMapable(int mapId, int _meter)
    {
        // Stores the map's key once the given meters reach that map's goal in
        // PlayerController.MapMeters.
        if (_meter >= PlayerController.Instance.MapMeters[mapId])
        {
            GameBaseDataManager.SetData((int)MapType.MAP_m0 + mapId, 0);
        }
    }

    /// <summary>
    /// Stops the countdown before it can reach zero and trigger the results. It then pays 10
    /// diamonds and revives the player.
    /// </summary>
    public void DiamondRivive()
    {
        CancelInvoke("TimeLose");

        Rivive_t.gameObject.SetActive(false);

        UseDiamond(10);

        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.PLAYERRIVIVE);

    }

    /// <summary>
    /// Saves the diamond count minus _num, so a negative argument adds diamonds.
    /// </summary>
    public void UseDiamond(int _num)
    {
        int diamond = int.Parse(GameBaseDataManager.GetData(DIAMOND_KEY));
        diamond -= _num;
        GameBaseDataManager.SetData(DIAMOND_KEY, diamond);
    }

    public void UseGold(int _num)
    {
        int gold = int.Parse(GameBaseDataManager.GetData(COIN_KEY));
        gold -= _num;
        GameBaseDataManager.SetData(COIN_KEY, gold);
    }

    /// <summary>
    /// Skipped during the lucky draw. Eusureluck calls it again once the draw is closed.
    /// </summary>
    public void ShowRivive()
    {
        if (winGame)
        {
            return;
        }
        ShowRiviveWind();
    }

    /// <summary>
    /// Does nothing while the results or login panel is shown. With fewer than 10 diamonds, which
    /// is the revive price, it goes straight to the results.
    /// </summary>
    void ShowRiviveWind()
    {
        if (jieSuan_g.activeSelf || login.activeSelf )
        {
            return;
        }

        if (int.Parse(GameBaseDataManager.GetData(DIAMOND_KEY)) < 10)
        {
            JieSuan();
            return;
        }

        Rivive_t.gameObject.SetActive(true);
        riviveSlider.value = 100;
        Time.timeScale = 1;
        // The slider starts at 100 and loses 2.5 every 0.1 s, so it reaches 0 after 40 ticks,
        // about 4 s. The time scale is set to 1 so these ticks run.
        InvokeRepeating("TimeLose", 0f, 0.1f);
    }

    void TimeLose()
    {
        riviveSlider.value -= 2.5f;
        // 100 minus steps of 2.5 hits 0 exactly, because these floats are exact.
        if (riviveSlider.value == 0)
        {
            Rivive_t.gameObject.SetActive(false);
            CancelInvoke("TimeLose");
            
            // With a diefly delay, DIEFLY is posted and the results wait that many seconds.
            // Otherwise they open at once.
            if (PlayerController.diefly > 0)
            {
                NotificationCenter.DefaultCenter().PostNotification(this, EventStr.DIEFLY);
                Invoke("JieSuan", PlayerController.diefly);
            }
            else
            {
                JieSuan();
            }
        }
    }

    /// <summary>
    /// Puts the handle back at its start and tweens it over 2 s. IsStart is set to false, so
    /// finishing the loading bar again leads ChangeUI to load the previous scene. Addvalue is
    /// invoked again to refill the bar.
    /// </summary>
    public void RetrunLogin()
    {
        Rivive_t.gameObject.SetActive(false);

        Time.timeScale = 1;
        pet_g.transform.position = pet_Pos;

        iTween.MoveTo(pet_g, iTween.Hash("x", Screen.width * 0.9f, "time", 2.0f, "easetype", iTween.EaseType.linear));
				
				login.SetActive(true);
        
        IsStart = false;

        ShowMian();

        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.SETTASKDATA);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.CLEARONCEDATA);
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.SETACHIVEDATA);

        InvokeRepeating("Addvalue", 0.1f, 0.3f);

    }

    /// <summary>
    /// The pause menu's version of RetrunLogin, which also closes the pause panel.
    /// </summary>
    public void RetrnLogin_p()
    {
        pause_g.SetActive(false);

        RetrunLogin();
    }

   
    //得到道具
    public void GetProp(Notification notication)
    {
        // GETPROP_A is posted for every pickup before the prop type is checked.
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.GETPROP_A);

        PropData _data = (PropData)notication.data;

        // Shield, magnet and huge props enable buttons 0, 1 and 2 so they can be used later.
        // Cloud, fly, big star and double are used at once, and low speed does nothing here.
        switch (_data.ePropType)
        {
            case PropType.PROP_Shield:
                Btns_g[0].SetActive(true);
                break;
            case PropType.PROP_Cloud:
                NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
                break;
            case PropType.PROP_Magnet:
                Btns_g[1].SetActive(true);
                break;
            case PropType.PROP_Huge:
                Btns_g[2].SetActive(true);
                break;
            case PropType.PROP_Fly:
                NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
                break;
            case PropType.PROP_LowSpeed:
                break;
            case PropType.PROP_BigStar:
                NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
                break;
            case PropType.PROP_Double:
                NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
                break;
            default:
                
                break;
        }
    }

    /// <summary>
    /// Posts USEPROP for a shield with no ColdTime set, then hides the button that was passed in.
    /// </summary>
    public void UseShield(GameObject tog)
    {
        PropData _data = new PropData();
        _data.ePropType = PropType.PROP_Shield;
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
        tog.SetActive(false);
    }

    /// <summary>
    /// The magnet and huge props carry a ColdTime of 5 s.
    /// </summary>
    public void UseMagnet(GameObject tog)
    {
        PropData _data = new PropData();
        _data.ePropType = PropType.PROP_Magnet;
        _data.ColdTime = 5f;
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
        tog.SetActive(false);
    }

    public void UseHuge(GameObject tog)
    {
        PropData _data = new PropData();
        _data.ePropType = PropType.PROP_Huge;
        _data.ColdTime = 5f;
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
        tog.SetActive(false);
    }

    /// <summary>
    /// Unlike the other Use methods, this one hides no button.
    /// </summary>
    public void UseLowSpeed()
    {
        PropData _data = new PropData();
        _data.ePropType = PropType.PROP_LowSpeed;
        _data.ColdTime = 5f;
        NotificationCenter.DefaultCenter().PostNotification(this, EventStr.USEPROP, _data);
    }
}
