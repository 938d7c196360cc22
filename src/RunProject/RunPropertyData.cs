/*
 * Declares star and pet enums and Petitem, a serializable group of UI objects, toggle, texts and
 * buy button for one pet.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace RunProject
{
    public enum StarType                 //星星类型        
    {
        STAR_0,
        STAR_Big,
        STAR_,
    }

    public enum PetType
    {
        /// <summary>
        /// The later pets follow implicitly, one apart, so PET_pet5 is 504.
        /// </summary>
        PET_pet1 = 500,
        PET_pet2,
        PET_pet3,
        PET_pet4,
        PET_pet5,
    }

    [Serializable]
    public struct Petitem
    {
        public GameObject buyBtn_g;
        public GameObject chooseToggle_g;
        public GameObject goldtype_g;
        public GameObject diamondType_g;
        public GameObject icon_0;
        public GameObject icon_1;
        public GameObject show;
        public Toggle petToggle;
        public Text price_t;
        public Text describe_t;
        public Text skill_t;
        public Button buyBtn_b;
    }
}
