/*
 * Declares player id and level codes and Roleitem, a serializable group of UI references for one
 * role entry.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace RunProject
{
    public enum PlayerType          //角色Id  
    {
        /// <summary>
        /// PLAYER_p1 and PLAYER_p2 follow implicitly as 201 and 202. The levels below likewise run
        /// 300 to 302.
        /// </summary>
        PLAYER_p0 = 200,
        PLAYER_p1,
        PLAYER_p2,
    }

    [Serializable]
    public struct Roleitem
    {
        public GameObject upgrideBtn_g;
        public GameObject buyBtn_g;
        public GameObject chooseToggle_g;
        public GameObject goldType_g;
        public GameObject diamond_g;
        public GameObject icon_0;
        public GameObject icon_1;
        public GameObject show;
        public Toggle      roleToggle;
        public Text        price_t;
        public Text        describe_t;
        public Text        skill_t;
    }

    public enum PlayerLevel
    {
        PLAYER_l0 = 300,
        PLAYER_l1,
        PLAYER_l2,
    }
}
