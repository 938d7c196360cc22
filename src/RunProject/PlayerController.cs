//unity 引擎应用类  提供unity引擎特有的功能应用

using System;
using System.Collections.Generic;

using UnityEngine;

using Random = UnityEngine.Random;

//玩家控制器类
public class PlayerController : MonoBehaviour {
    //单例
    public static PlayerController Instance;

    /// <summary>
    /// Chosen in LoadScenes, either from the Player_&lt;id&gt; child of the chosen mount or from
    /// the bare player object. Update, the prop handlers and the state classes all act on it, so
    /// LoadScenes must have run before any of them.
    /// </summary>
    public RunProject.Player myPlayer;

    public Pet myPet;

    /// <summary>
    /// Static copy of myData.mapId, set in LoadScenes.
    /// </summary>
    public static int scene;

    /// <summary>
    /// Filled in Awake in child order. LoadScenes indexes it by myData.playerId, so the order of
    /// the children fixes which object an id selects.
    /// </summary>
    private List<GameObject> MyPlayers = new List<GameObject>();

    /// <summary>
    /// Children of this object in order. The index is the map id for LoadScenes, PlayBackMusic and
    /// Start, and index 4 must hold the water plane.
    /// </summary>
    private List<GameObject> MyScenes = new List<GameObject>();

    /// <summary>
    /// Filled by looking up pet_0, pet_1 and so on, so the list index equals the pet id; a gap in
    /// that numbering throws in Awake.
    /// </summary>
    private List<GameObject> MyPets = new List<GameObject>();

    /// <summary>
    /// Filled by the names Mount_0 upward, so the index equals the mount id, as with the pets.
    /// </summary>
    private List<GameObject> MyMounts = new List<GameObject>();

    private Transform players;

    /// <summary>
    /// CreatBarrier picks from this array by map: entry 0 for map 0, and entry 2 for maps 1 and 3.
    /// </summary>
    public GameObject[] barriers;

    /// <summary>
    /// Warning prefab. CreatBarrier also takes this prefab's own x position as the start x of the
    /// barrier it spawns.
    /// </summary>
    public GameObject barrierUI;

    /// <summary>
    /// Assigned only when mount 2 is in use; FlyState.Enter plays its flip animation only for that
    /// mount.
    /// </summary>
    public Animator horseAnim;

    //当前距离
    public static float meter = 0;

    //当前分数
    public static float score = 0;

    //盾牌数量
    public static int shieldnum = 0;

    //飞行时间
    public static float flyTime = 0;

    //免死飞行次数
    public static int diefly = 0;

    //是否是幸运星  大明星
    public static bool bigStar;

    //幸运飞行
    public static bool luckFly;

    //准备加速变量
    public static bool Quike = false;

    //是否幸运星加分
    public static int scoreAdd;

    //是否幸运星加金币
    public static int goldAdd;

    //是否幸运星加速
    public static int quikejinDu;

    //飞行星几率
    public static int Rate_flystar;

    //等级
    public static int playerLevel = 1;

    public static int petLevel = 1;

    //音乐
    public static bool musicOn = true;

    public static bool voiceOn = true;

    //场景帷幕
    public Animator sceneAnim;

    //复活次数
    private int rivive = 0;

    //和成就相关的数据
    //任务完成次数
    List<int> gotnums = new List<int>();

    /// <summary>
    /// Entries 0 to 11 are loaded from save slots 0 to 11 in LoadScenes, and entries 12 and 13
    /// restart at zero each run. SetAchiveData writes all 14 back. Entry 1 accumulates the distance
    /// values from JieSuan_P, entry 2 gold, and entry 3 the count from IntoQuilk_A.
    /// </summary>
    public int[] achiveNums = new int[14];

    /// <summary>
    /// Per-run count for the slot 1711 check; it is an instance field, so it restarts with each
    /// loaded level.
    /// </summary>
    private int quilkNum = 0;

    /// <summary>
    /// Per-run count of props collected, compared against 20 in GetProp_A.
    /// </summary>
    private int gotPropNum = 0;

    /// <summary>
    /// Start picks one of these once per level as the repeat period, in seconds, of PlaySceneAnim.
    /// </summary>
    public int[] Anim_Cd = { 16, 20, 28 };

    //增加分数的bool
    private bool Double_ = false;

    //场景中的飞行星
    public List<GameObject> flyStars;

    //加密后的数据结构
    public RunProject.TransData myData;

    //场景中的星星   特征用来确定是任务结算用的
    public int flyStar = 0;

    //完成分享任务的参数
    public int shareWin = 0;

    //碰壁弹出的参数
    public int dieBarrier = 0;

    //极速模式的参数
    public int jiSuMode = 0;

    //使用盾牌
    public int useShield = 0;

    //使用磁铁
    public int useMagnet = 0;

    //cd增加
    public float cdAdd = 1;

    //双倍增加的时间系数
    public float add_doubleTime;

    //磁铁增加的时间系数
    public float add_magTime;

    //云彩增加的时间系数
    public float add_cloudTime;

    //巨大增加的时间系数
    public float add_hugeTime;

    //飞行增加的时间系数
    public float add_flyTime;

    //场景的里程 这些里程是地图上终点的位置
    public int[] MapMeters;

    //播放音乐需要用到的东西
    public AudioClip[] myClips;

    public AudioSource myAudio;

    //星星的分数 设定
    public int[] starScore;

    /// <summary>
    /// Random height times ten, shared by Warnning and the delayed CreatBarrier so the barrier
    /// appears at the height of its warning.
    /// </summary>
    private float barrierPosY;

    public Animator waterAnimator;

    /// <summary>
    /// Ensures the water trigger on map 4 fires only once per level.
    /// </summary>
    private bool water;

    /// <summary>
    /// Tab-split rows of RoleConfig indexed by player id; LoadScenes reads columns 12 and 15.
    /// </summary>
    private string[][] RolesArray;

    //预定义函数
    void Awake() {
        // Set in Awake so that the Start methods of the state classes and stars can reach it
        // through Instance.
        Instance = this;
        // Statics outlive a scene load, so the acceleration flag is cleared for each new level.
        Quike = false;
        //找到player和场景父对象
        players = GameObject.Find("Players").transform;
        myAudio = GetComponent<AudioSource>();
        //获取子物体
        for (int i = 0; i < transform.childCount; i++) {
            MyScenes.Add(transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < players.childCount; i++) {
            MyPlayers.Add(players.GetChild(i).gameObject);
        }

        for (int i = 0; i < GameObject.Find("Pets").transform.childCount; i++) {
            MyPets.Add(GameObject.Find("Pets").transform.FindChild("pet_" + i).gameObject);
        }

        for (int i = 0; i < GameObject.Find("Mounts").transform.childCount; i++) {
            MyMounts.Add(GameObject.Find("Mounts").transform.FindChild("Mount_" + i).gameObject);
        }

        // Assumes scene 4 has a child called Plane with an Animator; Update triggers it once when
        // that map is played.
        waterAnimator = MyScenes[4].transform.FindChild("Plane").GetComponent<Animator>();
    }
    //预定义函数
    // Use this for initialization
    void Start() {
        // Static totals carry over from the previous level, so they are zeroed here. cdAdd must be
        // reset before LoadScenes adds the role, mount and pet bonuses to it.
        meter = 0;
        score = 0;
        cdAdd = 1;
        // Must come before LoadScenes, which reads RolesArray for the cooldown bonus.
        ReadTextData();
        //场景加载
        LoadScenes();
        //设定速度增加量 为0
        quikejinDu = 0;
        //获取当前场景的动画
        sceneAnim = MyScenes[myData.mapId].transform.GetChild(0).GetComponent<Animator>();
        //监听消息
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.USEPROP);
        // Each registration passes Instance, which Awake has already set to this object.
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.PLAYERRIVIVE);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.GETFLYSTAR);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.JIESUAN);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.DIEBARRIER);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.USESHIELD);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.USEMAGNET);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.SETTASKDATA);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.SETACHIVEDATA);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.CLEARONCEDATA);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.JISUMODE);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.GETPROP_A);

        //成就监听
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.GETGOLD_A);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.WARNNING);
        NotificationCenter.DefaultCenter().AddObserver(Instance, RunProject.EventStr.SHAER);

        //音乐
        Invoke("PlayBackMusic", RunProject.Macro.STARTTIME - 2);

        //播放随机动画
        int i = Random.Range(0, 3);
        // Random.Range with ints excludes 3, so i is 0, 1 or 2. The first scene animation plays
        // after 15 s and then repeats every 16, 20 or 28 s for the rest of the level.
        InvokeRepeating("PlaySceneAnim", 15f, Anim_Cd[i]);
    }

    void ReadTextData() {
        RolesArray = ReadOneTxet("RoleConfig");
    }

    //有关文本加载
    string[][] ReadOneTxet(string textName) {
        //读取文件
        TextAsset textAsset = Resources.Load(textName, typeof(TextAsset)) as TextAsset;
        // Rows are split on carriage returns, and the newline that follows each one is trimmed off
        // the start of the next row.
        string[] rows = textAsset.text.Split("\r"[0]);
        string[][] vls = new string[rows.Length][];
        // The piece after the last carriage return is not parsed, so the final slot of vls stays
        // null.
        for (int i = 0; i < rows.Length - 1; i++) {
            string s = rows[i].TrimStart("\n"[0]);//删除每一行的换行
            vls[i] = s.Split("\t"[0]);
        }
        return vls;
    }
    //预定义函数
    void Update() {
        // Distance and score accrue only once the start delay has passed.
        if (Time.timeSinceLevelLoad > RunProject.Macro.STARTTIME) {
            CalculateMeter();
            CalculateScore();
        }
        // On map 4 the water animation fires once, 0.2 s before the run starts.
        if (myData.mapId == 4) {
            if (!water) {
                if (Time.timeSinceLevelLoad >= RunProject.Macro.STARTTIME - 0.2f) {
                    waterAnimator.SetTrigger("playwater");
                    water = true;
                }
            }
        }

        //幸运飞行
        if (luckFly) {
            // The lucky flight set by pet 2 begins 0.2 s before the start and lasts flyTime
            // seconds. Clearing luckFly stops it from firing again on later frames.
            if (Time.timeSinceLevelLoad > RunProject.Macro.STARTTIME - 0.2f) {
                myPlayer.ChangeToFly();
                Invoke("LoseFlying", flyTime);
                luckFly = false;
            }
        }

        // Ten seconds after the start, speed ramps by ACC per second while below 12. One frame can
        // push it slightly past 12, and a flight's speed of 25 is never raised further.
        if (Time.timeSinceLevelLoad > RunProject.Macro.STARTTIME + 10) {
            if (myPlayer.speed < 12) {
                myPlayer.speed += Time.deltaTime * RunProject.Macro.ACC;
            }
        }
    }
    //播放场景动画
    void PlaySceneAnim() {
        // Reactivates the curtain object before triggering it, in case it was left inactive.
        sceneAnim.gameObject.SetActive(true);
        sceneAnim.SetTrigger("Play");
    }
    //预定义函数 程序结束调用
    void OnApplicationQuit() {
        // Saves task counters and resets the statics through CleaeOnceData, then writes the
        // achievement counters.
        CleaeOnceData();
        SetAchiveData();
    }

    public void CleaeOnceData() {
        // Writes a one-run record with player, pet and mount ids of 0. All of these are below
        // their limits, so the next LoadScenes falls through to the regular TransData record.
        RunProject.TransData _myData = new RunProject.TransData();
        //下场景数据没被清除时会调用这个 所以加载数据的时候一定要判断  不满足条件就加载商店里的数据
        _myData.playerId = 0;
        _myData.petId = 0;
        _myData.mountId = 0;
        // Saves gotnums 0 to 11 and clears the static bonus flags before the one-run record is
        // overwritten.
        SetTaskData();
        GameBaseDataManager.SetData<RunProject.TransData>((int)RunProject.WorldData.DATA_OneceData, _myData);
    }

    //音乐背景
    void PlayBackMusic() {
        // The clip is indexed by map id and assigned even when music is off.
        myAudio.clip = myClips[myData.mapId];
        if (musicOn) {
            if (!myAudio.isPlaying) {
                myAudio.Play();
            }
        }
    }

    //玩家死亡时候产生的效果
    public void PlayerDie() {
        myPlayer.Shock();
    }
    //玩家复活
    public void PlayerRivive() {
        myPlayer.Rivive();
        rivive++;
        // From the third revive on, every revive re-checks achievement 32, and JudgeAchive leaves
        // a state of 2 or 3 untouched.
        if (rivive >= 3) {
            print("成了，要弹框了");
            JudgeAchive(32);
        }
    }

    //收到消息 使用道具
    public void UseProp(Notification notication) {
        // The notification data must be a PropData, or the cast throws.
        RunProject.PropData pData = (RunProject.PropData)notication.data;
        switch (pData.ePropType) {
            case RunProject.PropType.PROP_Shield:
                // The shield object is shown on every pickup, but the count stops at 3.
                myPlayer.shield.SetActive(true);
                if (myPlayer.shieldNum < 3) {
                    myPlayer.shieldNum++;
                    myPlayer.SetShield(myPlayer.shieldNum);
                }
                break;
            case RunProject.PropType.PROP_Cloud:
                //将角色的状态设定为云中
                myPlayer.HaveCloud = true;
                //获得场景中所有的云
                GameObject[] clouds = GameObject.FindGameObjectsWithTag("yun");
                // For each object tagged yun, its first child is shown and every Clouditem under
                // it has its BoxCollider2D turned off.
                foreach (GameObject item in clouds) {
                    GameObject hidecloud = item.transform.GetChild(0).gameObject;
                    hidecloud.SetActive(true);
                    foreach (Transform cloud in hidecloud.transform) {
                        Clouditem cloudcs = cloud.GetComponent<Clouditem>();
                        cloudcs.GetComponent<BoxCollider2D>().enabled = false;
                    }
                }
                //取消上次的无敌时间
                CancelInvoke("LoseCloud");
                //倒计时 设定倒计时的时间
                Invoke("LoseCloud", pData.ColdTime + cdAdd + add_cloudTime);
                break;
            case RunProject.PropType.PROP_Magnet:
                //开启磁铁功能
                myPlayer.IsMagnet = true;
                myPlayer.net = true;
                //显示磁铁对象
                myPlayer.magnet_g.SetActive(true);
                //下次倒计时的解算
                CancelInvoke("LoseMagnet");
                // Each timed prop cancels its pending end call first, so a second pickup restarts
                // the timer rather than stacking a second one. The duration is ColdTime + cdAdd +
                // pet bonus; for example ColdTime 5, cdAdd 2.1 and add_magTime 1 give 8.1 s.
                Invoke("LoseMagnet", pData.ColdTime + cdAdd + add_magTime);
                // This controller observes USEMAGNET itself, so the magnet task count rises
                // through UseMagnet.
                NotificationCenter.DefaultCenter().PostNotification(this, RunProject.EventStr.USEMAGNET);
                break;
            case RunProject.PropType.PROP_Huge:
                //巨大化
                myPlayer.ToBeHuge();
                //添加烟雾对象
                GameObject go = Instantiate(Resources.Load<GameObject>("bianda"), myPlayer.transform.position, Quaternion.identity) as GameObject;
                // The smoke effect removes itself after 0.6 s.
                Destroy(go, 0.6f);
                CancelInvoke("LoseHuge");
                Invoke("LoseHuge", pData.ColdTime + cdAdd + add_hugeTime);
                break;
            case RunProject.PropType.PROP_Fly:
                myPlayer.ChangeToFly();
                myPlayer.feitian_g.SetActive(true);
                CancelInvoke("LoseFlying");
                print("pData.ColdTime *cdAdd" + pData.ColdTime + cdAdd);
                // Flying ends in LoseFlying, which returns the player to the second jump state.
                Invoke("LoseFlying", pData.ColdTime + cdAdd + add_flyTime);
                break;
            case RunProject.PropType.PROP_LowSpeed:
                break;
            case RunProject.PropType.PROP_BigStar:
                GameObject bingStar = Instantiate(Resources.Load("Bigstar")) as GameObject;
                // The spawned big star slides to x = -20 over 3 s at constant speed.
                iTween.MoveTo(bingStar, iTween.Hash("x", -20, "time", 3, "easetype", iTween.EaseType.linear));
                break;
            case RunProject.PropType.PROP_Double:
                CancelInvoke("LoseDouble");
                Invoke("LoseDouble", pData.ColdTime + cdAdd + add_doubleTime);
                // While Double_ is set, CalculateScore adds each frame's gain twice.
                Double_ = true;
                break;
        }
    }
    //读取场景  读取选择的配置
    public void LoadScenes() {
        // The one-run record is kept only when at least one of its ids reaches its limit;
        // otherwise the regular TransData record replaces it.
        myData = GameBaseDataManager.GetData<RunProject.TransData>((int)RunProject.WorldData.DATA_OneceData);
        print(myData.playerId + "       playerId" + myData.petId + "petid     " + myData.mountId + "mountid");
        if (myData.playerId < RunProject.Macro.PLAYERNUM && myData.petId < RunProject.Macro.PETNUM && myData.mountId < RunProject.Macro.MOUNTNUM) {
            myData = GameBaseDataManager.GetData<RunProject.TransData>((int)RunProject.WorldData.DATA_TransData);
        }
        // Wraps large ids into range, so playerId 5 becomes 1. A C# remainder keeps -1 as -1,
        // which is why -1 still means no pet or no mount below.
        myData.playerId %= 4;
        myData.petId %= 5;
        myData.mountId %= 3;
        print(myData.playerId + "       playerId" + myData.mapId + "_scene" + myData.petId + "petid     " + myData.mountId + "mountid");
        // Player level is read from slot 300 plus the player id; a role never bought (a box's
        // trial) has none and reads as level 1, as the shop shows it.
        playerLevel = int.Parse(GameBaseDataManager.GetData((int)RunProject.PlayerLevel.PLAYER_l0 + myData.playerId) ?? "1");
        // For example, column 15 = 10 and level 4 give 10 * 4 = 40, then 40 / 10 = 4, and the
        // square root is 2.
        float upNum = Mathf.Sqrt(int.Parse(RolesArray[myData.playerId][15]) * playerLevel / 10f);
        // Column 12 divided by 10 is integer division, so 15 adds 1. With the example above, cdAdd
        // becomes 1 + 1 + 2 = 4.
        cdAdd += int.Parse(RolesArray[myData.playerId][12]) / 10 + upNum;
        switch (myData.mountId) {
            //增加cd持续时间
            case -1:
                break;
            case 0:
                // Runs before the pet switch, so the 15% applies only to flyTime left over in the
                // static field, not to the 3 s that pet 2 adds afterward.
                if (flyTime > 0) {
                    flyTime *= 1.15f;
                }
                break;
            case 1:
                cdAdd += 0.1f;
                break;
            case 2:
                cdAdd += 0.1f;
                diefly += 3;
                break;
        }

        switch (myData.petId) {
            //增加cd持续时间 养精蓄锐
            case -1:
                break;
            case 0:
                add_doubleTime = 1;
                break;
            case 1:
                add_magTime = 1;
                break;
            case 2:
                // Pet 2 schedules the lucky start flight that Update triggers, and adds 3 s to its
                // duration.
                luckFly = true;
                flyTime += 3;
                break;
            case 3:
                add_doubleTime = 1;
                add_magTime = 1;
                add_cloudTime = 1;
                add_hugeTime = 1;
                add_flyTime = 1;
                break;
            case 4:
                add_doubleTime = 1.5f;
                add_magTime = 1.5f;
                add_cloudTime = 1.5f;
                add_hugeTime = 1.5f;
                add_flyTime = 1.5f;
                break;
        }

        // All scenes, players, pets and mounts are hidden first, then only the chosen ones are
        // shown.
        scene = myData.mapId;
        foreach (var item in MyScenes) {
            item.SetActive(false);
        }
        foreach (var item in MyPlayers) {
            item.SetActive(false);
        }
        foreach (var item in MyPets) {
            item.SetActive(false);
        }
        foreach (var item in MyMounts) {
            item.SetActive(false);
        }

        if (myData.petId > -1) {
            MyPets[myData.petId].SetActive(true);
            myPet = MyPets[myData.petId].GetComponent<Pet>();
        }
        MyScenes[myData.mapId].SetActive(true);
        if (myData.mountId > -1) {
            MyMounts[myData.mountId].SetActive(true);
            // A mount holds one rider child per player; all are hidden and then only
            // Player_<playerId> is shown and used as myPlayer.
            foreach (Transform item in MyMounts[myData.mountId].transform) {
                item.gameObject.SetActive(false);
            }
            MyMounts[myData.mountId].transform.FindChild("Player_" + myData.playerId).gameObject.SetActive(true);
            myPlayer = MyMounts[myData.mountId].transform.FindChild("Player_" + myData.playerId).GetComponent<RunProject.Player>();
            if (myData.mountId == 2) {
                horseAnim = MyMounts[2].transform.FindChild("Player_" + myData.playerId).FindChild("h").GetComponent<Animator>();
            }
        } else {
            MyPlayers[myData.playerId].SetActive(true);
            myPlayer = MyPlayers[myData.playerId].GetComponent<RunProject.Player>();
        }

        //角色状态
        myPlayer.myJump = new RunProject.JumpState(myPlayer);
        myPlayer.myJump2 = new RunProject.JumpState2(myPlayer);
        myPlayer.myFlip = new RunProject.FlipState(myPlayer);
        myPlayer.myFly = new RunProject.FlyState(myPlayer);
        myPlayer.myDeath = new RunProject.DeathState(myPlayer);
        myPlayer.myRun = new RunProject.RunState(myPlayer);
        myPlayer.myRigidbody = myPlayer.GetComponent<Rigidbody2D>();
        myPlayer.myAnim = myPlayer.GetComponent<Animator>();
        myPlayer.myMachine = new StateMachine();
        //初始化成就次数  任务次数同理 有些任务次数要累加的
        for (int i = 0; i < 13; i++) {
            // Loads 13 task counters from the gift slots; the Macro.TASK constants index into this
            // list.
            gotnums.Add(int.Parse(GameBaseDataManager.GetData((int)RunProject.GiftType.GIFT_g0 + i)));
        }
        for (int i = 0; i < 12; i++) {
            // Slots 0 to 11 hold the saved achievement totals and must parse as integers.
            achiveNums[i] = int.Parse(GameBaseDataManager.GetData(i));
        }
        //单局里程
        achiveNums[12] = 0;
        //打败玩家
        achiveNums[13] = 0;
    }
    //处理道具的结束方法
    void LoseDouble() {
        Double_ = false;
    }

    void LoseMagnet() {
        myPlayer.IsMagnet = false;
        myPlayer.magnet_g.SetActive(false);
        // Magnet pull stays on while flying, because FlyState also sets net.
        myPlayer.net = myPlayer.IsFlying;
    }

    void LoseHuge() {
        myPlayer.LoseHuge();
    }

    void LoseFlying() {
        myPlayer.feitian_g.SetActive(false);
        // Switching to the second jump state also hides the flight effect in JumpState2.Enter.
        myPlayer.ChangeToJump2();
    }

    void LoseCloud() {
        myPlayer.HaveCloud = false;
    }
    //增加飞行星
    public void AddFlyStar() {
        AddScore(RunProject.Macro.FLYSTARSCORE);
        // The fly-star task counter is bumped after the score bonus is added.
        gotnums[RunProject.Macro.TASKGetFly]++;
    }
    //完成分享
    public void Share() {
        gotnums[RunProject.Macro.TASKShare]++;
    }
    //获得道具的成就
    public void GetProp_A() {
        gotPropNum++;
        // Each state check has the same shape: a slot holding 2 or 3 is left as is, and any other
        // value becomes 1 once the count condition holds.
        int achiveState = int.Parse(GameBaseDataManager.GetData(1733));
        if (achiveState != 2 && achiveState != 3) {
            // Counts only props from this run, since gotPropNum restarts each level.
            if (gotPropNum >= 20)
                GameBaseDataManager.SetData(1733, 1);
        }
    }

    public void JieSuan_P(Notification notication) {
        // The notification data must be a boxed int. It replaces the single-run task value and is
        // added to the running totals.
        int data = (int)notication.data;
        gotnums[RunProject.Macro.TASKOneRun] = data;
        gotnums[RunProject.Macro.TASKRun] += data;
        achiveNums[1] += data;
        // Independent checks, so a total of 5200 marks achievements 3, 2 and 1 in one call.
        if (achiveNums[1] >= 10000) {
            JudgeAchive(4);
        }
        if (achiveNums[1] >= 5000) {
            JudgeAchive(3);
        }
        if (achiveNums[1] >= 3000) {
            JudgeAchive(2);
        }
        if (achiveNums[1] >= 1000) {
            JudgeAchive(1);
        }
        if (myData.mountId > -1) {
            // Credited only when a mount was ridden this run.
            gotnums[RunProject.Macro.TASKUseMount] = data;
        }
    }
    //里程成就解算  和任务差不多
    void JudgeAchive(int _id) {
        // Achievement states sit at ACHGOT_0 plus the id. A state of 2 or 3 is left alone;
        // anything else is set to 1.
        int achiveState = int.Parse(GameBaseDataManager.GetData((int)RunProject.AchiveGot.ACHGOT_0 + _id));
        if (achiveState != 2 && achiveState != 3) {
            GameBaseDataManager.SetData((int)RunProject.AchiveGot.ACHGOT_0 + _id, 1);
        }
    }
    //任务增加
    public void DieBarrier() {
        gotnums[RunProject.Macro.TASKDieBarrier]++;
    }

    public void JisuMode() {
        gotnums[RunProject.Macro.TASKJisuMode]++;
    }

    public void UseShield() {
        gotnums[RunProject.Macro.TASKUseShield]++;
        print("gotnums[Macro.TASKUseShield]++;");
    }

    public void UseMagnet() {
        gotnums[RunProject.Macro.TASKMagnet]++;
    }
    //初始化任务
    public void SetTaskData() {
        // Writes back only counters 0 to 11, then clears the static bonuses so the next level
        // starts without them.
        for (int i = 0; i < 12; i++) {
            GameBaseDataManager.SetData((int)RunProject.GiftType.GIFT_g0 + i, gotnums[i]);
        }
        shieldnum = 0;
        flyTime = 0;
        diefly = 0;
        bigStar = false;
        luckFly = false;
        scoreAdd = 0;
        goldAdd = 0;
        Rate_flystar = 0;
    }
    //初始化成就数据
    public void SetAchiveData() {
        // Saves all 14 achievement counters, including the two per-run ones.
        for (int i = 0; i < 14; i++) {
            GameBaseDataManager.SetData(i, achiveNums[i]);
        }
    }
    //金币成就
    public void GetGold_A(Notification notication) {
        int data = (int)notication.data;
        achiveNums[2] += data;
        // An else-if chain, so a total of 12000 checks only achievement 7 in this call. Lower
        // tiers are marked only on earlier calls that reached them.
        if (achiveNums[2] >= 1000000) {
            JudgeAchive(9);
        } else if (achiveNums[2] >= 100000) {
            JudgeAchive(8);
        } else if (achiveNums[2] >= 10000) {
            JudgeAchive(7);
        } else if (achiveNums[2] >= 5000) {
            JudgeAchive(6);
        } else if (achiveNums[2] >= 1000) {
            JudgeAchive(5);
        }
    }
    //极速成就
    public void IntoQuilk_A() {
        achiveNums[3]++;
        quilkNum++;
        // Slot 1711 needs three quick modes in one run. Slot 1712 uses the lifetime total and
        // needs more than 20, so the 21st counts.
        int threeRunsState = int.Parse(GameBaseDataManager.GetData(1711));
        if (threeRunsState != 2 && threeRunsState != 3) {
            if (quilkNum >= 3)
                GameBaseDataManager.SetData(1711, 1);
        }
        int twentyRunsState = int.Parse(GameBaseDataManager.GetData(1712));
        if (twentyRunsState != 2 && twentyRunsState != 3) {
            if (achiveNums[3] > 20)
                GameBaseDataManager.SetData(1712, 1);
        }
        JudgeAchive(10);
    }
    //警告框
    public void Warnning() {
        // The int overload returns 6 to 39, so y runs from 0.6 to 3.9. The warning stays for 2 s,
        // and then CreatBarrier spawns at the same height.
        barrierPosY = Random.Range(6, 40);
        GameObject go = Instantiate(barrierUI, new Vector3(8, barrierPosY / 10, 0), Quaternion.identity) as GameObject;
        Invoke("CreatBarrier", 2f);
        Destroy(go, 2);
    }
    //创建障碍
    void CreatBarrier() {
        GameObject barrierobj = null;
        // Maps other than 0, 1 and 3 spawn nothing, which is why barrierobj is null-checked.
        if (myData.mapId == 0) {
            barrierobj = Instantiate(barriers[0], new Vector3(barrierUI.transform.position.x, barrierPosY / 10, 0), Quaternion.identity) as GameObject;
        } else if (myData.mapId == 1 || myData.mapId == 3)
            barrierobj = Instantiate(barriers[2], new Vector3(barrierUI.transform.position.x, barrierPosY / 10, 0), Quaternion.identity) as GameObject;
        if (barrierobj != null) {
            // The barrier crosses to x = -10 in 1 s and is destroyed at the same moment.
            iTween.MoveTo(barrierobj, iTween.Hash("x", -10, "time", 1, "easetype", iTween.EaseType.linear));
            Destroy(barrierobj, 1);
        }
    }
    //里程
    public void CalculateMeter() {
        // Distance stops at death or win, while score below stops only at death.
        if (myPlayer.MyStateName == RunProject.StateName.DIE || myPlayer.MyStateName == RunProject.StateName.WIN)
            return;
        // For example, speed 10 and a 0.02 s frame add 0.2.
        meter += myPlayer.speed * Time.deltaTime;
        NotificationCenter.DefaultCenter().PostNotification(this, RunProject.EventStr.CALMETER, meter);
    }

    //分数
    public void CalculateScore() {
        if (myPlayer.MyStateName == RunProject.StateName.DIE)
            return;
        score += myPlayer.speed * Time.deltaTime;
        // With double active the same frame adds 0.4 to score.
        if (Double_) {
            score += (myPlayer.speed * Time.deltaTime);
        }
        NotificationCenter.DefaultCenter().PostNotification(this, RunProject.EventStr.CALSCORE, score);
    }

    /// <summary>
    /// Used for star and fly-star bonuses. It posts the new total at once, so displays need not
    /// wait for the next Update.
    /// </summary>
    public void AddScore(int _score) {
        score += _score;
        NotificationCenter.DefaultCenter().PostNotification(this, RunProject.EventStr.CALSCORE, score);
    }
}
//角色状态类 共6种状态
namespace RunProject {
    /// <summary>
    /// Entering uses one jump and sets the velocity to the player's preset jump velocity; the
    /// animation plays only when no mount is ridden.
    /// </summary>
    public class JumpState : State {
        private Player pPlayer;

        public JumpState(Player _pPlayer) {
            pPlayer = _pPlayer;
        }

        public override void Enter() {
            pPlayer.myRigidbody.velocity = pPlayer.myVelocity;
            pPlayer.MyJumpNum--;
            if (PlayerController.Instance.myData.mountId == -1) {
                pPlayer.myAnim.Play("jump1");
            }
        }

        public override void Exit() {
        }

        public override void Execute() {
        }
    }

    /// <summary>
    /// Same as a jump, but it always plays the flip animation, with or without a mount.
    /// </summary>
    public class FlipState : State {

        private Player pPlayer;
        public FlipState(Player _pPlayer) {
            pPlayer = _pPlayer;
        }

        public override void Enter() {
            pPlayer.myRigidbody.velocity = pPlayer.myVelocity;
            pPlayer.myAnim.Play("flip");
            pPlayer.MyJumpNum--;
        }

        public override void Exit() {

        }

        public override void Execute() {

        }
    }

    /// <summary>
    /// Marks the second jump state and hides the flight effect; LoseFlying reaches here at the end
    /// of a flight.
    /// </summary>
    public class JumpState2 : State {

        private Player pPlayer;
        public JumpState2(Player _pPlayer) {
            pPlayer = _pPlayer;
        }

        public override void Enter() {
            if (PlayerController.Instance.myData.mountId == -1) {
                pPlayer.myAnim.Play("jump2");
            }

            pPlayer.MyStateName = StateName.JUMP2;
            pPlayer.feitian_g.SetActive(false);
        }

        public override void Exit() {
        }

        public override void Execute() {
        }
    }

    /// <summary>
    /// While flying, gravity is off, speed is 25, magnet pull and invulnerability are on, and the
    /// player bobs between heights 4 and 5.
    /// </summary>
    public class FlyState : State {
        private Player pPlayer;
        public FlyState(Player _pPlayer) {
            pPlayer = _pPlayer;
        }

        public override void Enter() {
            if (PlayerController.Instance.myData.mountId == -1) {
                pPlayer.myAnim.Play("fly");
            }
            if (PlayerController.Instance.myData.mountId == 2) {
                PlayerController.Instance.horseAnim.Play("flip");
            }
            pPlayer.myRigidbody.gravityScale = 0f;
            pPlayer.myRigidbody.velocity = Vector2.zero;
            pPlayer.IsFlying = true;
            //飞行可以吸磁铁，解决飞行可以不加磁铁的弊端
            pPlayer.net = true;
            //飞行的时候状态可以改变为无敌状态
            pPlayer.IsunBeatable = true;
            pPlayer.speed = 25f;
            pPlayer.MyStateName = StateName.FLY;
        }

        public override void Exit() {
            // Speed is recomputed from elapsed time, matching the ramp in PlayerController.Update,
            // with its cap of 12.
            if (Time.timeSinceLevelLoad < Macro.STARTTIME + 10) {
                // For example, if ACC were 0.05, twenty seconds past the ramp start would give 10
                // + 1 = 11.
                pPlayer.speed = 10;
            } else {
                pPlayer.speed = Mathf.Min(10 + (Time.timeSinceLevelLoad - (Macro.STARTTIME + 10)) * Macro.ACC, 12);
            }

            // Every star is moved back to the local position it recorded in Awake.
            Stars[] s = GameObject.FindObjectsOfType<Stars>();

            foreach (var item in s) {
                item.transform.localPosition = item.startPos;
            }

            pPlayer.ShowCloud();
            pPlayer.IsFlying = false;
            pPlayer.net = pPlayer.IsMagnet;
            // Pull and invulnerability fall back to what magnet and huge still grant, so an active
            // huge state stays invulnerable.
            pPlayer.IsunBeatable = pPlayer.IsHuge;
            // Allows one more jump, and gravity returns at scale 5.
            pPlayer.MyJumpNum = 1;
            pPlayer.myRigidbody.gravityScale = 5f;
        }

        public override void Execute() {
            // Hysteresis: below 4 the player heads up, above 5 down, and between the two it keeps
            // its current direction at 3 units per second.
            if (pPlayer.transform.localPosition.y < 4) {
                pPlayer.upfly = true;
            } else if (pPlayer.transform.localPosition.y > 5) {
                pPlayer.upfly = false;
            }

            if (pPlayer.IsFlying) {
                if (pPlayer.upfly) {
                    pPlayer.transform.Translate(Vector3.up * Time.deltaTime * 3);
                } else {
                    pPlayer.transform.Translate(Vector3.down * Time.deltaTime * 3);
                }
            }
        }
    }

    /// <summary>
    /// Disables the player's collider so no further triggers fire, and marks the state so that
    /// distance and score stop.
    /// </summary>
    public class DeathState : State {
        private Player pPlayer;
        public DeathState(Player _pPlayer) {
            pPlayer = _pPlayer;
        }

        public override void Enter() {
            if (PlayerController.Instance.myData.mountId == -1) {
                pPlayer.myAnim.Play("jump2");
            }
            pPlayer.GetComponent<Collider2D>().enabled = false;
            pPlayer.MyStateName = StateName.DIE;
        }

        public override void Exit() {

        }

        public override void Execute() {

        }
    }
    /// <summary>
    /// Only sets the state name; running movement comes from speed elsewhere.
    /// </summary>
    public class RunState : State {
        private Player pPlayer;
        public RunState(Player _pPlayer) {
            pPlayer = _pPlayer;
        }

        public override void Enter() {
            pPlayer.MyStateName = StateName.RUN;
        }

        public override void Exit() {

        }

        public override void Execute() {

        }
    }
}
