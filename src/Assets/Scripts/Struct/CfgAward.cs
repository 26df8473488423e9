/*
 * Data holders for award table rows, achievements and award items. Award_item.ShowItem builds one
 * item icon from an item's id and count and puts it under a UI parent.
 */
using UnityEngine;
using System.Collections.Generic;


namespace WELRINOR
{
    //奖励
    public class Awarddata
    {
        public int id;
        public int icon;
        public string tile;
        public string type;
        public List<Award_item> List_Award_Item = new List<Award_item>();
    }
    
    //成就
    public class Achievedata
    {
        public int id;
        public int type;
        public int level;
        public int target;
        public int num;
    }

    public class Award_item
    {
        //同时极为一个数据集
        public int rand;
        public int item_id;
        public int num;

        public int icon;
        public string name;

        public void ShowItem(Award_item item, Transform parent)
        {
            GameObject itemObj = null;
            // LoadAsset is called again until it returns an object.
            while (itemObj == null)
            {
                itemObj = Game.C_Resource.LoadAsset("Item", false);
            }

            // The icon is derived as item_id + 10; for example, item 3 loads the sprite from
            // Atlas/Item/Item_13.
            item.icon = item.item_id + 10;
            if (!string.IsNullOrEmpty(item.name))
            {
                itemObj.name = item.name;
            }

            Sprite sprite = Resources.Load<GameObject>("Atlas/Item/Item_" + item.icon).GetComponent<SpriteRenderer>().sprite;
            itemObj.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
            // A count of 0 shows no number instead of "0".
            if (item.num == 0)
            {
                itemObj.transform.Find("num").GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            }
            else
            {
                itemObj.transform.Find("num").GetComponent<UnityEngine.UI.Text>().text = item.num.ToString();
            }
            // worldPositionStays is false, so the item keeps its local layout under the new
            // parent.
            itemObj.transform.SetParent(parent, false);
        }
    }

    

}
