/*
 * Declares shared data types with no methods: enums for prop kinds, states, star scores and
 * numbered world-data keys, and serializable structs. Most structs group UI Text, Button or
 * GameObject references for a ranking row or prop shop item. TaskData wraps an int list, and
 * PropData pairs a PropType with a float ColdTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



namespace RunProject
{
	/// <summary>
	/// Members take implicit values from 0 in order, so PROP_Fly_3 is 6. Inserting or reordering
	/// members shifts every later value wherever they are cast to int.
	/// </summary>
	public enum PropType 			//道具类型
	{
		PROP_Magnet,
		PROP_Shield,
		PROP_Huge,
		PROP_Cloud,
		PROP_Fly,
		PROP_LowSpeed,
        PROP_Fly_3,
        PROP_Fly_6,
		PROP_BigStar,
		PROP_Double,
		
	}
	
	public enum StateName			//状态类型
	{
        JUMP1,
        JUMP2,
        FLIP,        
		RUN,
		DIE,
		FLY,
		HUGE,
		MAGNET,
		WIN
	}

	public enum StarScore
	{
		STARS_0,
		STARS_1,
		STARS_2,
		STARS_3,
		STARS_4,
		STARS_5,
		STARS_6,
		STARS_7,

    }
    public enum WorldData
    {
        /// <summary>
        /// Explicit codes run 1000 to 1023 without gaps. New keys need unused codes, since a
        /// repeated value would make two names equal.
        /// </summary>
        DATA_Gold = 1000,       //金币
        DATA_Meter = 1001,       //距离最远
        DATA_Diamond = 1002,     //钻石
        DATA_EggNum = 1003,      //收集几个奖励
        DATA_GeGeDa = 1004,      //奖励次数
        DATA_TransData = 1005,   //选择模型
        DATA_HighScore = 1006,   //最高分
        DATA_Fly_3 = 1007,       //飞行道具3个
        DATA_Fly_6 = 1008,       //飞行道具6个
        DATA_OneceData = 1009,   //是否完成新手引导
        DATA_Shield = 1010,      //护盾道具
        DATA_Task = 1011,        //收集任务
        DATA_GiftPoint = 1012,   //宠物点数
        DATA_Gift_0 = 1013,      //宠物1预赠送个数
        DATA_Gift_1 = 1014,      //宠物2预赠送个数
        DATA_Gift_2 = 1015,      //宠物3预赠送个数
        DATA_Gift_3 = 1016,      //宠物4预赠送个数
        DATA_BuyMap = 1017,      //地图购买价格
        DATA_PetNum = 1018,      //宠物个数
        DATA_MountNum = 1019,    //坐骑个数
        DATA_FirstIn = 1020,     //首次加载场景
        DATA_Lastdate = 1021,
        DATA_Voice = 1022,
        DATA_Music = 1023,
    }
    [Serializable]
    public struct RankData
    {
        public Text name_t;
        public Text score_t;
    }

    [Serializable]
    public struct TaskData{
        /// <summary>
        /// Copying the struct copies only the list reference, so both copies share one list.
        /// </summary>
        public List<int> _index_s;
    }

    [Serializable]
    public struct PropItem      //道具详情
    {
        public Text num_t;
        public Text num1_t;
        public Text price_t;
        public Text name_t;
        public Text des_t;
        public GameObject diamond_g;
        public GameObject gold_g;
        public Button buyBtn;
    }

    [Serializable]
    public struct PropData
    {
        public PropType ePropType;
        public float ColdTime;
    }

}
