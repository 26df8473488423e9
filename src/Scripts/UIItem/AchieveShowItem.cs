/*
 * UI item that shows one achievement's icon and localized name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class AchieveShowItem : BaseUIItem
    {
        public Image CardImgae;
        public Text Name;
  
        public AchieveShowItem()
        {

        }

        /// <summary>
        /// Takes the sprite from the SpriteRenderer of the Resources prefab IconSprite/Card_
        /// followed by the icon number.
        /// </summary>
        public void C_ShowAchieveItem(int id)
        {
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Card_" + Game.C_CfgData.DataCfg_Achieve[id].Icon).GetComponent<SpriteRenderer>().sprite;
            Game.C_Localization.BulitText(Name, Game.C_CfgData.DataCfg_Achieve[id].Name);
        }

    }
}
