/*
 * Defines the shared data types for the run game: pet bonuses, map and mount entries, the list of
 * achievements, and the UI references for gift rows. The numeric enums start at fixed values
 * because UIController adds an index to some of them to build GameBaseDataManager keys. For
 * example, it adds a pet id to PetLevel and a map id to MapType. Structs marked Serializable can
 * be filled in through Unity inspector fields.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using RunProject;

#region 最开始的数据类型所对应的枚举类型

/// <summary>
/// Declared outside the RunProject namespace, so code refers to it without that namespace.
/// </summary>
public enum JumpType
{
    type_1,
    type_2,
    type_3,
    type_4,
    type_5,
    type_6
}

#endregion

namespace RunProject
{
    #region 角色成长信息

    [Serializable]
    public struct PetData
    {
        public float scoreAdd;
        public float goldAdd;
        public bool had;
        public PetType myType;
    }

    /// <summary>
    /// UIController reads a pet's level from key PET_L_p1 + petId, so pet 2 is stored under key 402
    /// and a missing key counts as level 0.
    /// </summary>
    public enum PetLevel
    {
        PET_L_p1 = 400,
        PET_L_p2,
        PET_L_p3,
        PET_L_p4,
        PET_L_p5
    }

    #endregion

    #region 场景

    /// <summary>
    /// CalMeter records a first win under MAP_m1 + mapId, and JudgeMapable stores a reached map
    /// under MAP_m0 + mapId. For mapId 1 these keys are 102 and 101.
    /// </summary>
    public enum MapType
    {
        MAP_m0 = 100,
        MAP_m1,
    }

    [Serializable]
    public struct Mapitem
    {
        public bool useable;
        public int mapId;
        public bool choosed;
    }

    #endregion

    #region 坐骑信息
    
    public enum MountType
    {
        MOUNT_m0 = 600,
        MOUNT_m1,
        MOUNT_m2
    }

    /// <summary>
    /// Holds the scene objects for one mount row: buttons, price type icons, description texts and
    /// role models.
    /// </summary>
    [Serializable]
    public struct Mountitem
    {
        public UnityEngine.GameObject buyBtn_g;
        public UnityEngine.GameObject chooseToggle_g;
        public UnityEngine.GameObject goldtype_g;
        public UnityEngine.GameObject diamondType_g;
        public UnityEngine.GameObject icon_0;
        public UnityEngine.GameObject icon_1;
        public UnityEngine.GameObject show;
        public UnityEngine.UI.Toggle mountToggle;
        public UnityEngine.UI.Text price_t;
        public UnityEngine.UI.Text describe_t;
        public UnityEngine.UI.Text skill_t;
        public List<UnityEngine.GameObject> roles;
    }
#endregion

    #region 成就
    /// <summary>
    /// 14种成就
    /// </summary>
    public enum Achive
    {
        ACH_Newbie,
        ACH_Meter,
        ACH_GetGold,
        ACH_Quilk,
        ACH_UseGold,
        ACH_BuyM,
        ACH_BuyP,
        ACH_HatchPet,
        ACH_NewRole,
        ACH_UpRole,
        ACH_BuyProp,
        ACH_GetMap,
        ACH_Rivive,
        ACH_GetProp,
    }

    public enum AchiveGot
    {
        ACHGOT_0 = 1700,
        ACHGOT_1
    }

#endregion

    #region 礼包
    public enum GiftType
    {
        GIFT_g0 = 1500,
        GIFT_g1,
        GIFT_g2,
        GIFT_g3,
        GIFT_g4,
        GIFT_g5,
        GIFT_g6,
        GIFT_g7,
        GIFT_g8,
        GIFT_g9,
        GIFT_g10,
        GIFT_g11
    }

    [Serializable]
    public struct GiftData
    {
        public UnityEngine.UI.Text content_t;
        public UnityEngine.UI.Text point_t;
        public UnityEngine.UI.Slider giftSlider;

        /// <summary>
        /// 领取按钮
        /// </summary>
        public UnityEngine.UI.Button getPoint;

        /// <summary>
        /// 领取标志
        /// </summary>
        public UnityEngine.Transform got_T;
    }

    [Serializable]
    public struct GiftGotable
    {
        public UnityEngine.GameObject KaiBox;
        public UnityEngine.UI.Button CloseBox_btn;
    }

    #endregion

}
