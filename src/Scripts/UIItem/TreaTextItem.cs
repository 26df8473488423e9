/*
 * Shows a treasure icon loaded from a Resources prefab named IconSprite/Treasure_ plus the id. The
 * count label appears only when the count exceeds one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    public class TreaTextItem : BaseUIItem
    {

        public Image CardImgae;
        public Text Num;
        
        void Awake()
        {
        }

        public void C_ShowTreaItem(int id,int num)
        {
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + id).GetComponent<SpriteRenderer>().sprite;

            if (num > 1)
            {
                Num.gameObject.SetActive(true);
                Num.text = num.ToString();
            }
            else
            {
                Num.gameObject.SetActive(false);
            }
        }
        
    }
}
