/*
 * Fills one achievement row from its Achieve config: localized name and description, fixed labels,
 * and the name of the card it awards. The icon gets a black material when the achievement is not
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class AchieveRecordItem : BaseUIItem
    {
        public Image Icon;
        public Text Name;
        public Text Des;
        public Text FilishText;
        public Text LockText;
        public Text LockName;
        public Transform FilishImage;

        public void C_ShowAchieveItem(int id,bool filish)
        {
            Cfg_Achieve data = Game.C_CfgData.DataCfg_Achieve[id];
            
            Game.C_Localization.BulitText(Name,data.Name);
            Game.C_Localization.BulitText(Des,data.Des);
            Game.C_Localization.BulitText(FilishText,153);
            Game.C_Localization.BulitText(LockName,Game.C_CfgData.DataCfg_Card[data.CardAward].Name);
            Game.C_Localization.BulitText(LockText,21100);

            // The sprite is taken from the SpriteRenderer of a Resources prefab named
            // IconSprite/Card_ plus the config's Icon value.
            Icon.sprite = Resources.Load<GameObject>("IconSprite/Card_" + data.Icon).GetComponent<SpriteRenderer>().sprite;

            if (!filish)
            {
                Icon.material = Resources.Load<Material>("Material/UI/BlackColor");
            }

            if (filish)
            {
                FilishImage.gameObject.SetActive(true);
            }
            else
            {
                FilishImage.gameObject.SetActive(false);
            }
        }
        
    }
}
